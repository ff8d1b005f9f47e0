/*
 * Fetches front-page data over a ClientLeaf connection and converts the protocol result messages
 * into client-side info objects. This covers banners, publicity, exams and their scores, agent
 * exam videos, lecture contests with scoring and leave messages, and class-linked exam and score
 * records. Each public method takes a pooled request from MessagePool, fills its fields, awaits
 * _clientLeaf.SendAsync, runs the matching static Convert on the response, and maps the result
 * through private converters. Initialize must run before any request because it sets the account
 * id and connection the requests depend on, and Dispose clears both. Most public methods catch
 * exceptions, log them, and return a fallback (null, an empty object or list, false, or Failed).
 * LoadAgentExamsVideoAsync and LoadReviewExamScoreInfo let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.FrontPage;
using Alsaren.vCloud.Protocol.Messages.Client.FrontPage.ExamScore;
using VideoMessage = Alsaren.vCloud.Protocol.Messages.Client.FrontPage.ExamScore.VideoMessage;
using Alsaren.vCloud.Protocol.Messages.Client.FrontPage.LectureContest;
using Alsaren.vCloud.Protocol.Messages.Client.Training.Video;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Keeps only the account id and connection between calls. Every request and its converted
    /// result are local to one call, so separate calls share nothing else.
    /// </summary>
    public class FrontPage : IFrontPage
    {
        #region Variables

        /// <summary>
        /// Set by Initialize. It is sent as AccountId or UserId in exam submission, score and
        /// review requests, and copied into ExamResultInfo.UserId. Dispose resets it to an empty
        /// string.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// The connection every public request method sends through. It is null until Initialize
        /// and again after Dispose. A call made in that state throws NullReferenceException, which
        /// the catching methods log and turn into their fallback value.
        /// </summary>
        private ClientLeaf _clientLeaf;

        #endregion Variables

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            // Both values are stored without checks. No method validates them later, so passing
            // null here only shows up when a request is sent.
            _accountId = accountId;
            _clientLeaf = clientLeaf;
        }

        public async Task<IList<BannerInfo>> GetAllBannersAsync()
        {
            try
            {
                // The pooled request is disposed when the using block ends, which is after the
                // awaited response has been converted, so it stays alive for the whole round trip.
                // Every public method below follows this pattern.
                using (var request = MessagePool.GetMessage<FindBannersRequest>())
                {
                    var response = await _clientLeaf.SendAsync(request);

                    // There are three outcomes. A null response (or an exception) gives null. A
                    // response that does not convert to FindBannersResult gives an empty list.
                    // Otherwise the list holds the converted banners.
                    if (response != null)
                    {
                        var bannerInfos = new List<BannerInfo>();
                        var resultMessage = FindBannersResult.Convert(response);
                        if (resultMessage != null)
                            bannerInfos.AddRange(ConvertToBannerInfoList(resultMessage));
                        return bannerInfos;
                    }
                    else
                    {
                        // The response is always null in this branch. The ?. operator keeps the
                        // log call from throwing, and the interpolated tag and response come out
                        // empty.
                        Logger.WriteLineError($"GetAllBannersAsync error:{response?.Tag},{response}");
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get All Banners Async error {e1}");
            }
            // Reached after the null-response log or after a caught exception, so callers must
            // handle a null list.
            return null;
        }

        /// <summary>
        /// 将FindBannersResult转换为BannerInfo
        /// </summary>
        /// <param name="resultMessage"></param>
        /// <returns></returns>
        private IEnumerable<BannerInfo> ConvertToBannerInfoList(FindBannersResult resultMessage)
        {
            // Order follows the server's Banners list. ImageToken maps to Token and OperationType
            // maps to Type; the other fields keep their names. An empty Banners list gives an
            // empty result.
            var infos = new List<BannerInfo>();
            if (resultMessage != null)
                foreach (var item in resultMessage.Banners)
                {
                    infos.Add(new BannerInfo
                    {
                        Id = item.Id,
                        CreateTime = item.CreateTime,
                        Name = item.Name,
                        Token = item.ImageToken,
                        Type = item.OperationType,
                        BindingId = item.BindingId,
                        Sort = item.Sort
                    });
                }
            return infos;
        }

        /// <summary>
        /// Loads one exam paper by id, including subjects, options, images and videos through
        /// ConvertToExamInfo. It never returns null: failure paths and a result without ExamPaper
        /// both yield an empty ExamInfo.
        /// </summary>
        public async Task<ExamInfo> LoadExamAsync(string id)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindExamPaperByIdRequest2>())
                {
                    request.Id = id;
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var resultMessage = FindExamPaperByIdResult2.Convert(response);
                        if (resultMessage != null)
                        {
                            return ConvertToExamInfo(resultMessage);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get Exam Async error {e1}");
            }
            // The fallback is a fresh ExamInfo with no fields set, not null.
            return new ExamInfo();
        }

        /// <summary>
        /// Submits answers for the current account and returns the server's status. A null
        /// response, a response that does not convert, or any exception all give
        /// ExamSubmitResultStatus.Failed.
        /// </summary>
        public async Task<ExamSubmitResultStatus> CommitExamAsync(string examId, List<AnswerInfo> answerInfos)
        {
            try
            {
                using (var request = MessagePool.GetMessage<NewCreateExamScoreClientRequest>())
                {
                    request.ExamPaperId = examId;
                    request.AccountId = _accountId;
                    // The answers are converted inside the try. A null answerInfos list therefore
                    // throws inside the try and ends as Failed instead of escaping to the caller.
                    request.AnswerInfoes = ConvertToAnswerInfoes(answerInfos);
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var resultMessage = NewCreateExamScoreClientResult.Convert(response);
                        if (resultMessage != null)
                        {
                            return resultMessage.ExamSubmitResultStatus;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Commit Exam Async error {e1}");
            }
            return ExamSubmitResultStatus.Failed;
        }

        /// <summary>
        /// Produces one message per AnswerInfo in the same order. Indexs is copied with ToList, so
        /// the message holds its own list rather than the caller's collection.
        /// </summary>
        private List<SubjectAnswerInfoMessage> ConvertToAnswerInfoes(List<AnswerInfo> answerInfos)
        {
            var messages = new List<SubjectAnswerInfoMessage>();
            foreach (var item in answerInfos)
            {
                messages.Add(new SubjectAnswerInfoMessage
                {
                    SubjectId = item.SubjectId,
                    Indexes = item.Indexs.ToList()
                });
            }
            return messages;
        }

        /// <summary>
        /// Sends the login source as Platform. On success it returns a new info object with the
        /// image token and both texts; on any failure it returns null.
        /// </summary>
        public async Task<HomepagePublicityInfo> GetPublicityAsync(LoginSource source)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindHomePagePublicityInfoRequest>())
                {
                    request.Platform = source;
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var resultMessage = HomePagePublicityInfoMessage.Convert(response);
                        if (resultMessage != null)
                        {
                            return new HomepagePublicityInfo
                            {
                                ImageToken = resultMessage.ImageToken,
                                Text1 = resultMessage.Text1,
                                Text2 = resultMessage.Text2
                            };
                        }
                        else
                        {
                            // Reached when a response arrived but did not convert to
                            // HomePagePublicityInfoMessage. The tag and raw response are logged to
                            // help tell what came back.
                            Logger.WriteLineError($"GetPublicityAsync error:{response?.Tag},{response}");
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get Publicity Info Error:{e1}");
            }
            return null;
        }

        /// <summary>
        /// 获取考试分数详细信息
        /// </summary>
        /// <param name="examPaperId"></param>
        /// <param name="isNeedRankInfo">是否需要排名信息</param>
        /// <returns></returns>
        public async Task<ExamResultInfo> GetExamScoreInfoAsync(string examPaperId, bool isNeedRankInfo = true)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindExamScoreRequest2>())
                {
                    // The score is requested for the current account. NeedRank controls whether
                    // the server includes ranking data, and ConvertToExamResultInfo maps whatever
                    // RankInfoes list comes back.
                    request.AccountId = _accountId;
                    request.ExamPaperId = examPaperId;
                    request.NeedRank = isNeedRankInfo;
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var resultMessage = FindExamScoreResult2.Convert(response);
                        if (resultMessage != null)
                        {
                            return ConvertToExamResultInfo(examPaperId, resultMessage);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get ExamScore Info Async error {e1}");
            }
            // An empty ExamResultInfo, not null, is returned on a null or unconvertible response
            // and on exceptions.
            return new ExamResultInfo();
        }

        /// <summary>
        /// 获取讲师考试视频列表
        /// </summary>
        /// <param name="agentUserId">讲师ID</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="pageSize">页数</param>
        /// <param name="keyword">关键字</param>
        public async Task<IList<ExamVideoInfo>> LoadAgentVideosAsync(string agentUserId, int pageIndex, int pageSize, string keyword)
        {
            // The list is created before the try, so every path returns a list, including null
            // responses and exceptions. Callers never receive null from this method.
            var examVideoInfos = new List<ExamVideoInfo>();
            try
            {
                using (var request = MessagePool.GetMessage<FindAgentExamVideosRequest>())
                {
                    request.AgentUserId = agentUserId;
                    request.Keyword = keyword;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    var response = await _clientLeaf.SendAsync(request);

                    if (response != null)
                    {
                        var resultMessage = FindAgentExamVideosResult.Convert(response);
                        if (resultMessage != null)
                            examVideoInfos.AddRange(ConvertToExamVideoInfoList(resultMessage));
                        // A response that does not convert returns the list still empty.
                        return examVideoInfos;
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get agent exam videos error {e1}");
            }
            return examVideoInfos;
        }

        /// <summary>
        /// 将FindAgentExamVideosResult转换为ExamVideoInfo
        /// </summary>
        /// <param name="resultMessage"></param>
        /// <returns></returns>
        private IEnumerable<ExamVideoInfo> ConvertToExamVideoInfoList(FindAgentExamVideosResult resultMessage)
        {
            // Fields are copied one to one in server order, and an empty ExamVideoInfos list gives
            // an empty result.
            List<ExamVideoInfo> examInfos = new List<ExamVideoInfo>();
            foreach (var item in resultMessage.ExamVideoInfos)
            {
                examInfos.Add(new ExamVideoInfo
                {
                    VideoId = item.VideoId,
                    VideoName = item.VideoName,
                    CreateTime = item.CreateTime,
                    LearningMinutes = item.LearningMinutes,
                    Duration = item.Duration,
                    Url = item.Url,
                    Description = item.Description,
                    PosterToken = item.PosterToken
                });
            }
            return examInfos;
        }

        /// <summary>
        /// 获取讲师考试列表(OLD)
        /// </summary>
        /// <param name="agentUserId">讲师ID</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="pageSize">页数</param>
        /// <param name="keyword">关键字</param>
        /// <returns></returns>
        public async Task<IList<ExamInfo>> LoadAgentExamsAsync(string agentUserId, int pageIndex, int pageSize, string keyword)
        {
            // As with LoadAgentVideosAsync, the list exists before the try, so failure yields an
            // empty list, never null.
            var examInfos = new List<ExamInfo>();
            try
            {
                using (var request = MessagePool.GetMessage<FindAgentExamsRequest2>())
                {
                    request.AgentUserId = agentUserId;
                    request.Keyword = keyword;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    var response = await _clientLeaf.SendAsync(request);

                    if (response != null)
                    {
                        var resultMessage = FindAgentExamsResult2.Convert(response);
                        if (resultMessage != null)
                            examInfos.AddRange(ConvertToExamInfoList(resultMessage));
                        return examInfos;
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get agent exam papers Async error {e1}");
            }
            return examInfos;
        }

        /// <summary>
        /// Pairs each of an agent's exam papers with its first video. Unlike the sibling methods,
        /// the catch rethrows, so network and conversion exceptions reach the caller. A null or
        /// unconvertible response still gives an empty list.
        /// </summary>
        public async Task<IList<ExamAndVideosInfo>> LoadAgentExamsVideoAsync(string agentUserId, int pageIndex, int pageSize, string keyword)
        {
            var examAndVideosInfos = new List<ExamAndVideosInfo>();

            try
            {
                using (var request = MessagePool.GetMessage<FindAgentExaminationInfoRequest1>())
                {
                    request.AgentUserId = agentUserId;
                    request.Keyword = keyword;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    var response = await _clientLeaf.SendAsync(request);

                    if (response != null)
                    {
                        var resultMessage = FindAgentExaminationInfoResult.Convert(response);
                        if (resultMessage != null)
                            examAndVideosInfos.AddRange(ConvertToExamAndVideoInfoList(resultMessage));
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace while passing the exception on.
                throw;
            }
            return examAndVideosInfos;
        }

        private IEnumerable<ExamAndVideosInfo> ConvertToExamAndVideoInfoList(FindAgentExaminationInfoResult resultMessage)
        {
            List<ExamAndVideosInfo> examVideoinfos = new List<ExamAndVideosInfo>();

            // Each exam paper yields exactly one ExamAndVideosInfo, so the output count equals
            // ExaminationPaperInfos.Count.
            foreach (var item in resultMessage.ExaminationPaperInfos)
            {
                // StarTime and EndTime are converted with ToLocalTime, the same as in
                // ConvertToExamInfoList, so both list methods give comparable times.
                var examInfo = new ExamInfo
                {
                    Id = item.Id,
                    Title = item.Title,
                    Description = item.Description,
                    StartTime = item.StarTime.ToLocalTime(),
                    EndTime = item.EndTime.ToLocalTime(),
                    PassScore = item.PassScore,
                    HasPassScore = item.HasPassScore
                };
                // Stays null when the paper has no videos. Otherwise only the first video is kept:
                // a paper with three videos yields one ExamVideoInfo built from the first and
                // ignores the other two. The Count > 0 guard means FirstOrDefault never returns
                // null inside the initializer.
                ExamVideoInfo examVideoInfo = null;
                if (item.ExamVideoInfos.Count > 0)
                {
                    examVideoInfo = new ExamVideoInfo
                    {
                        VideoId = item.ExamVideoInfos.FirstOrDefault().VideoId,
                        VideoName = item.ExamVideoInfos.FirstOrDefault().VideoName,
                        CreateTime = item.ExamVideoInfos.FirstOrDefault().CreateTime,
                        LearningMinutes = item.ExamVideoInfos.FirstOrDefault().LearningMinutes,
                        Duration = item.ExamVideoInfos.FirstOrDefault().Duration,
                        Url = item.ExamVideoInfos.FirstOrDefault().Url,
                        Description = item.ExamVideoInfos.FirstOrDefault().Description,
                        PosterToken = item.ExamVideoInfos.FirstOrDefault().PosterToken
                    };
                }
                examVideoinfos.Add(new ExamAndVideosInfo(examInfo, examVideoInfo));
            }
            return examVideoinfos;
        }

        /// <summary>
        /// 将FindAgentExamsResult转换为ExamInfo
        /// </summary>
        /// <param name="resultMessage"></param>
        /// <returns></returns>
        private IEnumerable<ExamInfo> ConvertToExamInfoList(FindAgentExamsResult2 resultMessage)
        {
            var examInfos = new List<ExamInfo>();
            // Copies the fields into ExamInfo in server order, with the start and end times
            // converted to local time.
            foreach (var item in resultMessage.ExamPaperInfos)
            {
                examInfos.Add(new ExamInfo
                {
                    Id = item.Id,
                    Title = item.Title,
                    Description = item.Description,
                    StartTime = item.StarTime.ToLocalTime(),
                    EndTime = item.EndTime.ToLocalTime(),
                    PassScore = item.PassScore,
                    HasPassScore = item.HasPassScore
                });
            }
            return examInfos;
        }

        /// <summary>
        /// The names shift between the two sides. The user's score.TotalScore becomes CurrentScore,
        /// the paper's ExamTotalScore becomes TotalScore, and ExamTotalCount becomes TotalCount.
        /// ExamState is a direct cast of the numeric value, and each rank entry is copied into a
        /// new RankInfo.
        /// </summary>
        private ExamResultInfo ConvertToExamResultInfo(string examPaperId, FindExamScoreResult2 score)
        {
            var resultInfo = new ExamResultInfo
            {
                Id = score.Id,
                CurrentScore = score.TotalScore,
                TotalCount = score.ExamTotalCount,
                TotalScore = score.ExamTotalScore,
                CorrectCount = score.CorrectCount,
                SubmitCount = score.SubmitCount,
                UserId = _accountId,
                Ranking = score.Ranking,
                ExamId = examPaperId,
                ExamState = (ExamState)score.ExamState,
                RankInfoes = score.RankInfoes.Select(a => new RankInfo { Name = a.Name, Ranking = a.Ranking, HospitalName = a.HospitalName, Score = a.Score }).ToList()
            };
            // ExamInfo is left unset when no paper came back. When present, the paper's Content
            // goes into ExamResult. Start and end times are not copied here.
            if (score.ExamPaper != null)
            {
                var message = score.ExamPaper;
                resultInfo.ExamInfo = new ExamInfo
                {
                    Id = message.Id,
                    Title = message.Title,
                    Description = message.Description,
                    LimitCount = message.LimitCount,
                    TotalScore = message.TotalScore,
                    TotalCount = message.TotalCount,
                    ExamResult = message.Content,
                    PassScore = message.PassScore,
                    HasPassScore = message.HasPassScore
                };
            }
            return resultInfo;
        }

        private ExamInfo ConvertToExamInfo(FindExamPaperByIdResult2 resultMessage2)
        {
            // An empty ExamInfo is returned when the result or its ExamPaper is null, so
            // LoadExamAsync never passes null on.
            var examInfo = new ExamInfo();
            if (resultMessage2 != null && resultMessage2.ExamPaper != null)
            {
                var resultMessage = resultMessage2.ExamPaper;
                examInfo.Id = resultMessage.Id;
                examInfo.Title = resultMessage.Title;
                examInfo.Description = resultMessage.Description;
                // These start and end times get the same ToLocalTime conversion used by the list
                // converters.
                examInfo.StartTime = resultMessage.StarTime.ToLocalTime();
                examInfo.EndTime = resultMessage.EndTime.ToLocalTime();
                examInfo.TotalScore = resultMessage.TotalScore;
                examInfo.LimitCount = resultMessage.LimitCount;
                examInfo.CreateTime = resultMessage.CreateTime;
                // The subjects receive the paper id as ExamId, so each SubjectInfo can be traced
                // back to this exam.
                examInfo.Subjects = ConvertToSubjects(resultMessage.Id, resultMessage.Subjects);
                examInfo.HasPassScore = resultMessage.HasPassScore;
                examInfo.PassScore = resultMessage.PassScore;
            }
            return examInfo;
        }

        /// <summary>
        /// This overload handles the exam-loading message type. The overload at the end of the
        /// class takes ClientReviewSubjectInfoMessage, and the compiler picks between them by
        /// element type. A null subjects list gives an empty result.
        /// </summary>
        private IList<SubjectInfo> ConvertToSubjects(string examPaperId, List<SubjectInfoMessage> subjects)
        {
            var infos = new List<SubjectInfo>();
            if (subjects != null)
                foreach (var item in subjects)
                {
                    infos.Add(new SubjectInfo
                    {
                        ExamId = examPaperId,
                        Id = item.Id,
                        Index = item.Index,
                        Subject = item.Subject,
                        Score = item.Score,
                        Type = item.SubjectType,
                        Images = ConvertToSubjectImage(item.Id, item.Images, item.Videoes),
                        Items = ConvertToSubjectItems(item.Id, item.Items)
                    });
                }
            return infos;
        }

        private IList<SubjectItemInfo> ConvertToSubjectItems(string id, List<SubjectItemInfoMessage> items)
        {
            var infos = new List<SubjectItemInfo>();
            if (items != null)
                foreach (var item in items)
                {
                    // A new Guid is made on every conversion, so option ids differ each time an
                    // exam loads. They cannot match options across loads; SubjectId is the stable
                    // link to the subject.
                    var itemId = Guid.NewGuid().ToString();
                    infos.Add(new SubjectItemInfo
                    {
                        Id = itemId,
                        SubjectId = id,
                        Index = item.Index,
                        Content = item.Content,
                        IsAnswer = item.IsAnswer,
                    });
                }
            return infos;
        }

        /// <summary>
        /// Image entries come first, then video entries, each in source order. Two images and one
        /// video give three entries, and the last one has IsVideo true with the video's poster in
        /// FirstImageToken. Either list may be null and is then skipped.
        /// </summary>
        private IList<SubjectImageInfo> ConvertToSubjectImage(string id, List<string> files, List<VideoMessage> videoes)
        {
            var infos = new List<SubjectImageInfo>();
            if (files != null)
                foreach (var file in files)
                {
                    // Image ids come from IdHelper.Generate and video ids from Guid.NewGuid. Both
                    // kinds are newly generated on each call.
                    var imageId = IdHelper.Generate<string>();
                    infos.Add(new SubjectImageInfo
                    {
                        Id = imageId,
                        SubjectId = id,
                        Token = file
                    });
                }
            if (videoes != null)
                foreach (var item in videoes)
                {
                    var imageId = Guid.NewGuid().ToString();
                    infos.Add(new SubjectImageInfo
                    {
                        Id = imageId,
                        SubjectId = id,
                        Token = item.VideoToken,
                        FirstImageToken = item.VideoImageToken,
                        IsVideo = true,
                    });
                }
            return infos;
        }

        /// <summary>
        /// Loads a contest by id, ranked by rankMethod. Start and end times come back in local
        /// time. Any failure returns an empty LectureContest instead of null.
        /// </summary>
        public async Task<LectureContest> GetLectureContestsAsync(string contestId, LectureContestRankMethod rankMethod, int pageIndex = 0, int pageSize = 0, string keyword = "")
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindLectureContestInfoRequest>())
                {
                    request.Id = contestId;
                    request.RankMethod = rankMethod;
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var result = FindLectureContestInfoResult.Convert(response);
                        if (result != null)
                        {
                            // Entries and sub-professions are converted inside the try. A
                            // non-numeric EntryScore makes float.Parse throw, the catch below logs
                            // it, and the caller receives an empty LectureContest.
                            return new LectureContest
                            {
                                Name = result.Name,
                                StartTime = result.StartTime.ToLocalTime(),
                                EndTime = result.EndTime.ToLocalTime(),
                                Result = result.ResultLink,
                                TotalCount = result.TotalCount,
                                LectureContestInfos = ConvertLectureContestEntryMessageToInfo(result.Entries),
                                Professionals = ConvertMessageToProfessional(result.SubProfessions),
                            };
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"GetLectureContests Error:{e}");
            }
            return new LectureContest();
        }

        public async Task<bool> CommitLectureContestSocreAsync(string entryId, IEnumerable<ScoreItem> scores)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SubmitLectureContestEntryScoresRequest>())
                {
                    request.Id = entryId;
                    // Each ScoreItem becomes a message whose Id is the item's ItemId. A null
                    // scores sequence throws inside the try, and the method returns false.
                    request.ScoreItems = scores.Select(c => new LectureContestEntryScoreItemMessage { Id = c.ItemId, Score = c.Score }).ToList();
                    var response = await _clientLeaf.SendAsync(request);
                    // The && short-circuit means Convert is only called on a non-null response.
                    // Success requires the result to equal CCR.OK exactly.
                    if (response != null && ResultMessage.Convert(response) == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CommitLectureContestSocre Error:{e}");
            }
            return false;
        }

        public async Task<LectureContestDetailInfo> GetLectureContestDetailAsync(string entryId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindLectureContestEntryInfoRequest>())
                {
                    request.Id = entryId;
                    // This flag asks the server to include the scoring items that
                    // ConvertScoreMessageToScoreItem turns into ScoreItems.
                    request.ReturnSocringItems = true;
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var result = FindLectureContestEntryInfoResult.Convert(response);
                        if (result != null)
                        {
                            // result.Entry is dereferenced directly. If it is absent, the
                            // NullReferenceException is caught and the method returns null, the
                            // same as for other failures.
                            return new LectureContestDetailInfo
                            {
                                IsScoreCompleted = result.Scored,
                                LectureContestId = result.Entry.ContestId,
                                Id = result.Entry.Id,
                                VideoUrl = result.Entry.VideoUrl,
                                ScoreItems = ConvertScoreMessageToScoreItem(result.ScoreItems, entryId),
                            };
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get Lecture Contest Detail Error:{e}");
            }
            return null;
        }

        public async Task<PagedEntities<LectureContestLeaveMessage>> FindLectureContestLeaveMessage(string entryId, DateTime refreshTime, int pageIndex, int pageSize)
        {
            try
            {
                using (var request = MessagePool.GetMessage<FindLectureContestMsgPagedListRequest>())
                {
                    request.EntryId = entryId;
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    // The caller's refresh time becomes the UTC upper bound for the page.
                    // ToUniversalTime treats a DateTime of Unspecified kind as local time.
                    request.EndTime = refreshTime.ToUniversalTime();
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var result = FindLectureContestMsgPagedListResult.Convert(response);
                        if (result != null)
                        {
                            // A deferred LINQ projection: the LectureContestLeaveMessage objects
                            // are created when PagedEntities or its consumer enumerates the query.
                            var lectureContestLeaveMessages = from c in result.LectureContestMsgInfos select new LectureContestLeaveMessage { UserId = c.UserId, UserName = c.UserName, CreateTime = c.CreateTime, Content = c.Content };
                            return new PagedEntities<LectureContestLeaveMessage>(result.TotalCount, lectureContestLeaveMessages);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"FindLectureContestLeaveMessage error:{e}");
            }
            // Failure returns an empty page with a total of zero rather than null, so paging code
            // can run unchanged.
            return new PagedEntities<LectureContestLeaveMessage>(0, new List<LectureContestLeaveMessage>());
        }

        public async Task<bool> SubmitLeaveMessage(string entryId, string content)
        {
            try
            {
                using (var request = MessagePool.GetMessage<SubmitLectureContestMsgRequest>())
                {
                    request.EntryId = entryId;
                    request.Content = content;
                    var response = await _clientLeaf.SendAsync(request);
                    // Returns true only when the server's result converts to CCR.OK. Null
                    // responses, other codes and exceptions all give false.
                    if (response != null && ResultMessage.Convert(response) == CCR.OK)
                        return true;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"SubmitLeaveMessage error:{e}");
            }
            return false;
        }

        private List<LectureContestInfo> ConvertLectureContestEntryMessageToInfo(IReadOnlyList<LectureContestEntryInfoMessage> messages)
        {
            var lectureContestInfos = new List<LectureContestInfo>();
            // CoverUrl maps to Token, BrowserCount to Hot, and SubProfessionName to
            // ProfessionalName. EntryScore is a string parsed with float.Parse, which throws on
            // text that is not a number.
            foreach (var item in messages)
            {
                var lectureContestInfo = new LectureContestInfo()
                {
                    Id = item.Id,
                    ContestId = item.ContestId,
                    Name = item.Name,
                    Token = item.CoverUrl,
                    UserName = item.UserName,
                    HospitalName = item.HospitalName,
                    Score = float.Parse(item.EntryScore),
                    Hot = item.BrowserCount,
                    ProfessionalName = item.SubProfessionName
                };
                lectureContestInfos.Add(lectureContestInfo);
            }
            return lectureContestInfos;
        }


        private List<string> ConvertMessageToProfessional(IReadOnlyList<FrontPageOptionMessage> subProfessions)
        {
            var professionals = new List<string>();
            // Keeps only each option's Name, in server order. The option ids are not carried over.
            foreach (var item in subProfessions)
            {
                professionals.Add(item.Name);
            }
            return professionals;
        }

        private List<LectureContestScoreItem> ConvertScoreMessageToScoreItem(IReadOnlyList<LectureContestScoringInfoMessage> scores, string entryId)
        {
            var result = new List<LectureContestScoreItem>();
            // Index is the 1-based position produced by ++index, so three scoring items get
            // indexes 1, 2 and 3. Each item's Scores are widened to double, and every item is
            // tagged with the entry id passed in.
            int index = 0;
            foreach (var item in scores)
            {
                var scoreItem = new LectureContestScoreItem();
                scoreItem.Id = item.Id;
                scoreItem.EntryId = entryId;
                scoreItem.Index = ++index;
                scoreItem.Content = item.Content;
                scoreItem.Scores = item.Scores.Select(s => (double)s).ToList();
                result.Add(scoreItem);
            }
            return result;
        }


        public void Dispose()
        {
            // After this, request methods fail until Initialize is called again. Most of them
            // catch the resulting exception and return their fallback.
            _clientLeaf = null;
            _accountId = string.Empty;
        }

        /// <summary>
        /// 查找目标班级关联的指定人员作答的列表
        /// </summary>
        /// <param name="classId">指定班级ID</param>
        /// <param name="pageindex">页码</param>
        /// <param name="pageSize">页数</param>
        /// <returns></returns>
        public async Task<List<DistributionRecord>> FindObjectiveClassLinkedExam(bool isSubmitted, string userId, string classId, int pageindex, int pageSize)
        {
            // This list is returned only when a response arrives. A null response or exception
            // returns null at the end, unlike LoadAgentExamsAsync.
            var examInfos = new List<DistributionRecord>();
            try
            {
                using (var request = MessagePool.GetMessage<FindClassExaminationPaperRequest>())
                {
                    request.IsSubmitted = isSubmitted;
                    request.UserId = userId;
                    // A non-empty classId becomes a one-item list. A null or empty classId sends
                    // an empty list.
                    request.ClassIds = !String.IsNullOrEmpty(classId) ? new List<string>() { classId } : new List<string>();
                    // A page index of 0 is sent as 1, and other values pass unchanged. For
                    // example, 0 becomes 1 and 2 stays 2.
                    request.PageIndex = pageindex == 0 ? 1 : pageindex;
                    request.PageSize = pageSize;
                    var response = await _clientLeaf.SendAsync(request);

                    if (response != null)
                    {
                        var resultMessage = FindClassExaminationPaperResult.Convert(response);
                        if (resultMessage != null)
                            examInfos.AddRange(ConvertToAnswerShertList(resultMessage));
                        return examInfos;
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get agent exam papers Async error {e1}");
            }
            return null;
        }
        /// <summary>
        /// 将FindClassExaminationPaperResult转换为DistributionRecord
        /// </summary>
        /// <param name="resultMessage"></param>
        /// <returns></returns>
        private IEnumerable<DistributionRecord> ConvertToAnswerShertList(FindClassExaminationPaperResult resultMessage)
        {
            // Title fills both CourseName and QuestionaireName. IsExercises and IsMutualEvaluation
            // are always false and IsFromFrontPage always true. State is worked out from the local
            // clock at conversion time, so it is a snapshot that does not update as time passes.
            var examInfos = new List<DistributionRecord>();
            foreach (var item in resultMessage.ExaminationPapers)
            {
                examInfos.Add(new DistributionRecord()
                {
                    StartTime = item.StarTime.ToLocalTime(), // 这里需要转换为本地时间才可以在上层界面做出正确的判断
                    EndTime = item.EndTime.ToLocalTime(),
                    CourseName = item.Title,
                    State = ConvertToExamState(item.StarTime.ToLocalTime(), item.EndTime.ToLocalTime()),
                    IsExercises = false,
                    QuestionaireName = item.Title,
                    CreateTime = item.CreateTime.ToLocalTime(),
                    IsMutualEvaluation = false,
                    IsFromFrontPage = true,
                    Id = item.ExaminationPaperId,
                    HasPassLine = item.HasPassScore,
                    PassScore = item.PassScore,
                    TotalScore = item.TotalScore,
                    CurrentScore = item.CurrentScore
                });
            }
            return examInfos;
        }
        /// <summary>
        /// 将考试/作业的记录转换成对应的状态
        /// </summary>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns>状态</returns>
        private ExamState ConvertToExamState(DateTime startTime, DateTime endTime)
        {
            // Worked example with start 9:00 and end 10:00: at 8:30 the state is Unstart, at 9:30
            // Started, at exactly 10:00 still Started because the end is inclusive, and at 10:01
            // Ended.
            var now = DateTime.Now;
            if (startTime > now) return ExamState.Unstart;
            // ConvertToExamState receives the local times, like those assigned to
            // StartTime/EndTime above, and compares them with DateTime.Now. Every branch here is
            // reached only by comparing those times with the local clock.
            if (startTime <= now && now <= endTime) return ExamState.Started;
            if (now > endTime) return ExamState.Ended;
            return ExamState.Unstart;
        }

        /// <summary>
        /// Unlike FindObjectiveClassLinkedExam, pageIndex is sent unchanged here, with no mapping
        /// from 0 to 1. Failure returns null, while a converted response returns a possibly empty
        /// list.
        /// </summary>
        public async Task<List<AnswerSheet>> FindObjectiveClassLinkedPaperScoreRecord(string classId, string teacherId, int pageIndex, int pageSize)
        {
            var answerSheets = new List<AnswerSheet>();
            try
            {
                using (var request = MessagePool.GetMessage<FindStudentExamScoreRequest>())
                {
                    request.TeacherId = teacherId;
                    // A non-empty classId becomes a one-item filter, and a null or empty one sends
                    // an empty list.
                    request.ClassIds = !String.IsNullOrEmpty(classId) ? new List<string>() { classId } : new List<string>();
                    request.PageIndex = pageIndex;
                    request.PageSize = pageSize;
                    var response = await _clientLeaf.SendAsync(request);
                    if (response != null)
                    {
                        var resultMessage = FindStudentExamScoreResult.Convert(response);
                        if (resultMessage != null)
                            answerSheets.AddRange(ConvertToAnswerSheetsList(resultMessage));
                        return answerSheets;
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.WriteLineError($"Get agent exam papers Async error {e1}");
            }
            return null;
        }
        /// <summary>
        /// 将FindStudentExamScoreResult转换为AnswerSheet
        /// </summary>
        /// <param name="resultMessage"></param>
        /// <returns></returns>
        private IEnumerable<AnswerSheet> ConvertToAnswerSheetsList(FindStudentExamScoreResult resultMessage)
        {
            var examInfos = new List<AnswerSheet>();
            // Reads the teaching manager's SelectedClass once, when the conversion runs, so the
            // class names follow whatever class is selected at that moment.
            var data = AppManager.Instance.GetManager<ITeachingManager>();
            var selectedClassed = data.SelectedClass;
            // False when no class is selected, which sends every record down the single-class
            // branch.
            var isAllClassSelected = selectedClassed != null && selectedClassed.IsAll;
            foreach (var item in resultMessage.ExaminationPapers)
            {
                // With classes A and B and the all-classes entry selected, ClassName is "A;B".
                // With B selected it is "B", and with no matching or no selected class it is null.
                // CurrentScore is cast to int, so the fractional part is dropped.
                examInfos.Add(new AnswerSheet()
                {
                    IsExercises = false,
                    IsDistributed = false,
                    HasPassLine = item.HasPassScore,
                    ClassNames = item.Classes.Select(x => x.Name).ToList(),
                    ClassName = isAllClassSelected ? string.Join(";", item.Classes.Select(x => x.Name).ToList()) : item.Classes.FirstOrDefault(x => x.Id == selectedClassed?.Id)?.Name,
                    Score = (int)item.CurrentScore,
                    StudentName = item.StudentName,
                    ExamName = item.Title,
                    IsMarkingEnd = true
                });
            }
            return examInfos;
        }
        /// <summary>
        /// This method has no try/catch, so network and conversion exceptions reach the caller. A
        /// null or unconvertible response returns an empty ExamInfo.
        /// </summary>
        public async Task<ExamInfo> LoadReviewExamScoreInfo(string examId)
        {
            var examInfo = new ExamInfo();
            using (var request = MessagePool.GetMessage<GetReviewExamScoreRequest1>())
            {
                request.ExamId = examId;
                request.UserId = _accountId;
                var response = await _clientLeaf.SendAsync(request);
                if (response != null)
                {
                    var reviewExamScoreInfo = GetReviewExamScoreResult1.Convert(response);
                    if (reviewExamScoreInfo != null)
                    {
                        examInfo = ConvertToExamInfo(reviewExamScoreInfo);
                    }
                }
            }
            return examInfo;
        }

        /// <summary>
        /// Fills only Id, IsDisplayAnswer and Subjects. When SubjectInfoes is null the whole
        /// ExamInfo stays empty, including its Id.
        /// </summary>
        private ExamInfo ConvertToExamInfo(GetReviewExamScoreResult1 reviewExamScoreInfo)
        {

            var examInfo = new ExamInfo();
            if (reviewExamScoreInfo != null && reviewExamScoreInfo.SubjectInfoes != null)
            {
                examInfo.Id = reviewExamScoreInfo.Id;
                examInfo.IsDisplayAnswer = reviewExamScoreInfo.IsDisplayAnswer;
                // ToList turns the subjects into a List of ClientReviewSubjectInfoMessage, which
                // selects the review overload of ConvertToSubjects.
                examInfo.Subjects = ConvertToSubjects(reviewExamScoreInfo.Id, reviewExamScoreInfo.SubjectInfoes.ToList());
            }
            return examInfo;
        }

        /// <summary>
        /// Same shape as the exam-loading ConvertToSubjects, but it reads review messages and calls
        /// the review overload of ConvertToSubjectItems, which also carries each option's
        /// IsMyAnswer.
        /// </summary>
        private IList<SubjectInfo> ConvertToSubjects(string examPaperId, List<ClientReviewSubjectInfoMessage> subjects)
        {
            var infos = new List<SubjectInfo>();
            if (subjects != null)
                foreach (var item in subjects)
                {
                    infos.Add(new SubjectInfo
                    {
                        ExamId = examPaperId,
                        Id = item.Id,
                        Index = item.Index,
                        Subject = item.Subject,
                        Score = item.Score,
                        Type = item.SubjectType,
                        Images = ConvertToSubjectImage(item.Id, item.Images, item.Videoes),
                        Items = ConvertToSubjectItems(item.Id, item.Items.ToList())
                    });
                }
            return infos;
        }

        /// <summary>
        /// Like the earlier ConvertToSubjectItems, ids are new Guids on each call. IsMyAnswer marks
        /// the options the current user chose, alongside IsAnswer for the correct ones.
        /// </summary>
        private IList<SubjectItemInfo> ConvertToSubjectItems(string id, List<ClientReviewSubjectItemMessage> items)
        {
            var infos = new List<SubjectItemInfo>();
            if (items != null)
                foreach (var item in items)
                {
                    var itemId = Guid.NewGuid().ToString();
                    infos.Add(new SubjectItemInfo
                    {
                        Id = itemId,
                        SubjectId = id,
                        Index = item.Index,
                        Content = item.Content,
                        IsAnswer = item.IsAnswer,
                        IsMyAnswer = item.IsMyAnswer
                    });
                }
            return infos;
        }
    }
}
