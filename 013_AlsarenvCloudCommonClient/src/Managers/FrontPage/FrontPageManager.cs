/*
 * Drives the client's front page: banners, a publicity block, exam papers and lecture contests.
 * Server data comes through the FrontPage service of the vCloud client manager and is reconciled
 * with the local data store. Images are resolved to an id from their file token, read from the
 * store when present, and otherwise fetched, stored and announced by event, mostly on background
 * sequence executors. At startup, LoadDataBeforeShowMainPage fills banners and publicity from the
 * store alone, and LoadDataAfterShowMainPage then refreshes both from the server and raises
 * Onloaded. Lecture contests keep one full filtered list and expose it in pages of twenty through
 * a notification list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.LectureContest;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common;

namespace Alsaren.vCloud.Common.Client.Managers.FrontPage
{
    /// <summary>
    /// Shared state is the banner and lecture notification lists, the paging indexes and three
    /// download queues; every image event is raised from whichever thread runs the executor or the
    /// awaiting method.
    /// </summary>
    public class FrontPageManager : ClientManager, IFrontPageManager
    {
        public event EventHandler<BannerImageUpdateArgs> BannerImageUpdate;
        public event EventHandler<BannerInfo> BannerUpdated;
        public event EventHandler<SubjectImageInfo> SubjectImageUpdate;
        public event EventHandler<CollectionChangedArgs<BannerInfo>> BannersChanged;
        public event EventHandler<HomepagePublicityInfo> PublicityInfoChanged;
        public event EventHandler<HomepagePublicityImageUpdateArgs> HomepagePublicityImageUpdate;
        public event Action Onloaded;
        /// <summary>
        /// Queue of banner image jobs, filled by GetAllBanners; the callback given with each item
        /// runs DownloadLectureImage-style lookup through DownloadImage.
        /// </summary>
        private readonly SequenceExecutor<BannerInfo> _downLoadBanners =
            new SequenceExecutor<BannerInfo>("DownLoadBanner");

        /// <summary>
        /// Queue of exam subject image jobs, filled by LoadExamAsync and LoadReviewExamScoreInfo;
        /// CancelDownloadAsync cancels this queue and the banner queue, but never the poster queue.
        /// </summary>
        private readonly SequenceExecutor<SubjectImageInfo> _downLoadSubjectImages =
            new SequenceExecutor<SubjectImageInfo>("DownLoadSubjectImages");

        private SequenceExecutor<LectureContestInfo> _lectureContestPosterExecutor =
            new SequenceExecutor<LectureContestInfo>("LectureContestPoster");

        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        /// <summary>
        /// Notification list whose change callback is OnBannersChanged; batch edits in this class
        /// are wrapped in LockOnCollectionChanged scopes.
        /// </summary>
        private readonly NotificationList<BannerInfo> _banners;
        /// <summary>
        /// Set only while ClearCache empties the banner list, so that clearing raises no
        /// BannersChanged event.
        /// </summary>
        private bool _isClearing;
        /// <summary>
        /// Single HttpClient created in the constructor and reused by every VerifyCRMPermissions
        /// call.
        /// </summary>
        private System.Net.Http.HttpClient _httpClient;

        /// <summary>
        /// Keyword value that RefreshLectureContestsAsync treats the same as an empty keyword,
        /// meaning no filter on professional name.
        /// </summary>
        public const string DefaultProfessionalName = "所有视频";
        /// <summary>
        /// Full result of the last RefreshLectureContestsAsync after filtering;
        /// ShowMoreLectureContests copies slices of it into _lectureContests, so it is null until
        /// the first refresh.
        /// </summary>
        private IList<LectureContestInfo> _currentLectureContestInfos;
        private NotificationList<LectureContestInfo> _lectureContests;
        /// <summary>
        /// Number of pages shown beyond the first; reset to 0 by each refresh.
        /// </summary>
        private int _lecturePageIndex;
        private const int LecturePageSize = 20;
        /// <summary>
        /// Page index for leave messages; reset by a refresh call and advanced by every other call,
        /// and shared across all entries rather than kept per entry.
        /// </summary>
        private int _leaveMessageIndex;
        private const int LeaveMessagePageSize = 20;
        /// <summary>
        /// Time stamp sent with every leave-message page query; it changes only on a refresh call,
        /// so later pages are requested with the same value as the first.
        /// </summary>
        private DateTime _refreshTime = DateTime.Now;

        /// <summary>
        /// Both managers are resolved from AppManager here, so they must be registered before this
        /// manager is created; LectureInit must run here because ClearCache uses _lectureContests.
        /// </summary>
        public FrontPageManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _banners = new NotificationList<BannerInfo>(OnBannersChanged);
            _httpClient = new System.Net.Http.HttpClient();
            LectureInit();
        }

        /// <summary>
        /// Forwards banner list changes with this manager as sender, except during ClearCache.
        /// </summary>
        private void OnBannersChanged(object sender, CollectionChangedArgs<BannerInfo> e)
        {
            if (!_isClearing)
                BannersChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Reconciles the banner list with the server by Id and returns the server's banner count,
        /// or 0 on a null reply or any exception. Example: local ids {1,2,3}, server ids {2,3,4}: 1
        /// is removed from the list and the store, 4 is appended and stored, 2 and 3 are updated
        /// only if they differ from the server copy, and images for 2, 3 and 4 are queued.
        /// </summary>
        public async Task<int> GetAllBanners()
        {
            try
            {
                var bannerInfo = await _vCloudClientManager.FrontPage.GetAllBannersAsync();
                if (bannerInfo == null)
                {
                    Logger.WriteLineInfo("No Banners Receive!");
                    return 0;
                }

                // serverBannerIds is deferred but reads only the server reply, so it stays valid
                // while _banners changes.
                var serverBannerIds = bannerInfo.Select(c => c.Id);
                var removedItems = _banners.Where(c => !serverBannerIds.Contains(c.Id)).ToList();
                // bannerIds reads _banners lazily; the ToList on the next statement fixes newInfos
                // before any removal or addition, so it holds exactly the ids absent before this
                // call.
                var bannerIds = _banners.Select(c => c.Id);
                // New banners are appended after the kept ones in descending Sort order; existing
                // entries keep their positions.
                var newInfos = bannerInfo.Where(c => !bannerIds.Contains(c.Id)).OrderByDescending(c => c.Sort)
                    .ToList();
                using (_banners.LockOnCollectionChanged())
                {
                    foreach (var bannerInfo1 in removedItems)
                    {
                        _banners.Remove(bannerInfo1);
                    }

                    _banners.AddRange(newInfos);
                }

                // For kept banners whose server copy differs, the local object is updated in
                // place, persisted and reported singly through BannerUpdated, since no collection
                // change event covers such edits.
                foreach (var banner in _banners)
                {
                    var item = bannerInfo.FirstOrDefault(a => a.Id == banner.Id);
                    if (item != null && !banner.Equals(item))
                    {
                        banner.UpdateData(item);
                        _localDataManager.Store(banner);
                        BannerUpdated?.Invoke(this, banner);
                    }
                }

                if (removedItems.Any())
                {
                    _localDataManager.DeleteMany(removedItems);
                }

                if (newInfos.Any())
                {
                    _localDataManager.StoreMany(newInfos.ToList());
                }

                // Every banner, old or new, is queued again on each call; DownloadImage serves
                // stored bytes from the local store, so a repeat job does not fetch again once the
                // image is stored.
                foreach (var bannerInfo2 in _banners)
                {
                    _downLoadBanners.Add(DownLoadBannerImages, bannerInfo2);
                }

                return bannerInfo.Count;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get All Banners Error:{ex}");
            }

            return 0;
        }

        /// <summary>
        /// Executor callback for one banner; BannerImageUpdate fires only when image bytes were
        /// found, and the job always reports true.
        /// </summary>
        private bool DownLoadBannerImages(BannerInfo arg)
        {
            var bytes = DownloadImage(arg);
            if (bytes.Any())
            {
                BannerImageUpdate?.Invoke(this, new BannerImageUpdateArgs(arg.Id, bytes));
            }

            return true;
        }

        /// <summary>
        /// Resolves two images of one item: the main Token image, whose bytes are returned and
        /// attached to info.Data, and the FirstImageToken image, which is only attached to
        /// info.FirstImageData. Each goes store first, then GetFileData, storing what was fetched.
        /// Any exception is logged and the bytes collected so far are returned, an empty array if
        /// the main image was not reached.
        /// </summary>
        private byte[] DownloadImage<T>(T info) where T : ImageInfoBase
        {
            byte[] data = new byte[0];
            try
            {
                var token = info.Token;
                if (!string.IsNullOrEmpty(token))
                {
                    var tokenInfo = new FileTokenInfo(token);
                    var imageId = tokenInfo.TokenId;
                    if (!string.IsNullOrEmpty(imageId))
                    {
                        var imageData = _localDataManager.Get<FrontPageImageData>(imageId);
                        if (imageData?.ImageDatas != null)
                        {
                            data = imageData.ImageDatas;
                            info.Data = imageData;
                        }
                        else
                        {
                            // Store miss: fetch through DownloadHelper; an empty result leaves
                            // info.Data untouched and the empty array is returned.
                            data = GetFileData(token);
                            if (data.Any())
                            {
                                var frontPageImageData = new FrontPageImageData()
                                {
                                    Id = imageId,
                                    ImageDatas = data,
                                    IsVideo = info.IsVideo
                                };
                                _localDataManager.Store(frontPageImageData);
                                info.Data = frontPageImageData;
                            }
                        }
                    }
                }

                // The first-image lookup runs even when the main token is empty, and its outcome
                // never changes the returned bytes.
                var firstToken = info.FirstImageToken;
                if (!string.IsNullOrEmpty(firstToken))
                {
                    var tokenInfo = new FileTokenInfo(firstToken);
                    var imageId = tokenInfo.TokenId;
                    if (!string.IsNullOrEmpty(imageId))
                    {
                        var imageData = _localDataManager.Get<FrontPageImageData>(imageId);
                        if (imageData?.ImageDatas != null)
                        {
                            info.FirstImageData = imageData;
                        }
                        else
                        {
                            var firstImageData = GetFileData(firstToken);
                            if (firstImageData.Any())
                            {
                                // Unlike the main image entry, this stored entry leaves IsVideo
                                // unset.
                                var frontPageImageData = new FrontPageImageData()
                                {
                                    Id = imageId,
                                    ImageDatas = firstImageData,
                                };
                                _localDataManager.Store(frontPageImageData);
                                info.FirstImageData = frontPageImageData;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FrontPage Download Image error:{ex}");
            }

            return data;
        }

        /// <summary>
        /// Fetches a file by token into the platform's download cache folder. An in-memory
        /// ByteBuffer is copied out; a FileBuffer is read from offset 0 to its full size and its
        /// file is then deleted, with a warning logged. Any other result, null included, yields an
        /// empty array.
        /// </summary>
        private byte[] GetFileData(string imageToken)
        {
            byte[] data = new byte[0];
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            var buffer = DownloadHelper.GetFile(imageToken, fileCacchePath: platformManager.DownloadFileCacheFolder);
            if (buffer is Alsaren.IUS.Common.IO.ByteBuffer bb)
            {
                data = bb.GetBytes();
            }
            else if (buffer is Alsaren.IUS.Common.IO.FileBuffer fb)
            {
                data = fb.ReadBytes(0, fb.Size);
                fb.DeleteFile();
                Logger.WriteLineWarn(
                    $" Get file size large than 4M(GetCoursePoster) tokenId {imageToken} ,it shoud be fileBuffer");
            }

            return data;
        }

        /// <summary>
        /// Fetches the publicity block for the platform's login source. Subscribers get
        /// PublicityInfoChanged before the image is resolved, the image is then resolved
        /// synchronously on this path, and only afterwards is the info stored; a null reply returns
        /// with nothing stored, and exceptions are only logged.
        /// </summary>
        public async Task LoadPublicityAsync()
        {
            try
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var info =
                    await _vCloudClientManager.FrontPage.GetPublicityAsync(platformManager.LoginSource);
                if (info == null)
                {
                    return;
                }

                PublicityInfoChanged?.Invoke(this, info);
                DownloadPublicityImage(info.ImageToken);
                _localDataManager.Store(info);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"{ex}");
            }
        }

        /// <summary>
        /// Uses TokenConvertHelper.GetFileTokenValue as the store id, whereas
        /// LoadDataBeforeShowMainPage reads the same image back through FileTokenInfo.TokenId. The
        /// publicity image event fires only if bytes came from the store or a non-empty download.
        /// </summary>
        private void DownloadPublicityImage(string imageToken)
        {
            var imageId = TokenConvertHelper.GetFileTokenValue(imageToken);
            if (!string.IsNullOrEmpty(imageId))
            {
                byte[] imageData = null;
                var frontPageImageData = _localDataManager.Get<FrontPageImageData>(imageId);
                if (frontPageImageData?.ImageDatas != null)
                {
                    imageData = frontPageImageData.ImageDatas;
                }
                else
                {
                    var data = GetFileData(imageToken);
                    if (data.Any())
                    {
                        var pageImageData = new FrontPageImageData
                        {
                            Id = imageId,
                            ImageDatas = data,
                        };
                        _localDataManager.Store(pageImageData);
                        imageData = data;
                    }
                }

                if (imageData != null)
                {
                    HomepagePublicityImageUpdate?.Invoke(this,
                        new HomepagePublicityImageUpdateArgs(imageData));
                }
            }
        }

        /// <summary>
        /// Cancellation runs on the thread pool so the caller is not blocked; the lecture poster
        /// queue is not cancelled here.
        /// </summary>
        public async Task CancelDownloadAsync()
        {
            await Task.Run(() =>
            {
                _downLoadBanners.Cancel();
                _downLoadSubjectImages.Cancel();
            });
        }

        /// <summary>
        /// Empties both in-memory lists without touching the local store. _isClearing suppresses
        /// only the banner event; clearing the lecture list still reaches
        /// LectureContestCollectionChanged through OnLectureContestsChanged.
        /// </summary>
        public void ClearCache()
        {
            _isClearing = true;
            using (_banners.LockOnCollectionChanged())
            {
                _banners.Clear();
            }

            using (_lectureContests.LockOnCollectionChanged())
            {
                _lectureContests.Clear();
            }

            _isClearing = false;
        }

        /// <summary>
        /// Synchronous startup fill from the local store only. Banners are reloaded in descending
        /// Sort order with any stored image attached; the first stored publicity info gets its
        /// stored image bytes, and PublicityInfoChanged is raised only when its token yields a
        /// non-empty id.
        /// </summary>
        public void LoadDataBeforeShowMainPage()
        {
            // This clear is outside both the lock scope and _isClearing, so subscribers can see a
            // BannersChanged event for it.
            _banners.Clear();
            var banners = _localDataManager.GetAll<BannerInfo>();
            using (_banners.LockOnCollectionChanged())
            {
                var descBanners = banners.OrderByDescending(c => c.Sort);
                foreach (var bannerInfo in descBanners)
                {
                    var tokenInfo = new FileTokenInfo(bannerInfo.Token);
                    var imageId = tokenInfo.TokenId;
                    if (!string.IsNullOrEmpty(imageId))
                    {
                        bannerInfo.Data = _localDataManager.Get<FrontPageImageData>(imageId);
                    }

                    _banners.Add(bannerInfo);
                }
            }

            var publicityInfos = _localDataManager.GetAll<HomepagePublicityInfo>();
            var info = publicityInfos.FirstOrDefault();
            if (info != null)
            {
                var tokenInfo = new FileTokenInfo(info.ImageToken);
                var imageId = tokenInfo?.TokenId;
                if (!string.IsNullOrEmpty(imageId))
                {
                    info.ImageData = _localDataManager.Get<FrontPageImageData>(imageId)?.ImageDatas;
                    PublicityInfoChanged?.Invoke(this, info);
                }
            }
        }

        /// <summary>
        /// Async void, so callers cannot await it. Both awaited methods catch their own exceptions,
        /// so Onloaded is raised after banners and then publicity have been tried, even if either
        /// failed.
        /// </summary>
        public async void LoadDataAfterShowMainPage()
        {
            await GetAllBanners();
            await LoadPublicityAsync();
            Onloaded?.Invoke();
        }

        /// <summary>
        /// Posts the JSON body to the URL registered under the CrmApi key and returns the
        /// deserialized result flag. Any exception, including a missing key or a failed request, is
        /// logged and gives false. The 5000 ms token source is passed to Task.Run.
        /// </summary>
        public async Task<bool> VerifyCRMPermissions(string body)
        {
            try
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(body);
                var byteContent = new System.Net.Http.ByteArrayContent(bytes);
                byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                var cancelTask = new System.Threading.CancellationTokenSource(5000);
                var cancellationToken = cancelTask.Token;
                var url = _vCloudClientManager.RegisterConfigs["CrmApi"];
                // If the response deserializes to null, reading result throws and the catch
                // returns false.
                CrmResult crmResult = new CrmResult();
                await Task.Run(async () =>
                {
                    var reader = await _httpClient.PostAsync(url, byteContent);
                    var str = reader.Content.ReadAsStringAsync().Result;
                    crmResult = Newtonsoft.Json.JsonConvert.DeserializeObject<CrmResult>(str);
                }, cancellationToken);
                return crmResult.result;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FrontPageManager.VerifyCRMPermissions error:{ex}");
                return false;
            }
        }

        /// <summary>
        /// Returns the exam as soon as the server replies; every image of every subject is queued
        /// and later reported through SubjectImageUpdate. Server exceptions are not caught here and
        /// reach the caller.
        /// </summary>
        public async Task<ExamInfo> LoadExamAsync(string id)
        {
            var info = await _vCloudClientManager.FrontPage.LoadExamAsync(id);
            if (info != null)
            {
                var subjectImages = info.Subjects
                    .SelectMany(c => c.Images).ToList();
                foreach (var subjectImageInfo in subjectImages)
                {
                    _downLoadSubjectImages.Add(DownLoadSubjectImages, subjectImageInfo);
                }
            }

            return info;
        }

        /// <summary>
        /// Executor callback for one subject image; the event carries the same object whose Data
        /// DownloadImage filled in.
        /// </summary>
        private bool DownLoadSubjectImages(SubjectImageInfo arg)
        {
            var bytes = DownloadImage(arg);
            if (bytes.Any())
            {
                SubjectImageUpdate?.Invoke(this, arg);
            }

            return true;
        }

        /// <summary>
        /// Answers are stored locally before submission, so they survive a failed submit. An empty
        /// list returns ExamSubmitResultStatus.Network without contacting the server.
        /// </summary>
        public async Task<ExamSubmitResultStatus> CommitExamAsync(string examId, List<AnswerInfo> answerInfos)
        {
            if (answerInfos.Any())
            {
                _localDataManager.StoreMany(answerInfos);
                return await _vCloudClientManager.FrontPage.CommitExamAsync(examId, answerInfos);
            }

            return ExamSubmitResultStatus.Network;
        }

        public async Task<ExamResultInfo> GetExamScoreInfoAsync(string examPaperId)
        {
            return await _vCloudClientManager.FrontPage.GetExamScoreInfoAsync(examPaperId, true);
        }

        /// <summary>
        /// Persists one subject's selected indexes; LoadAnswers reads back all stored answers whose
        /// ExamId matches.
        /// </summary>
        public void StoreSubjectAnswer(string examId, string subjectId, IList<int> indexs)
        {
            var answerInfo = new AnswerInfo(examId, subjectId, indexs);
            _localDataManager.Store(answerInfo);
        }

        public List<AnswerInfo> LoadAnswers(string examId)
        {
            return _localDataManager.GetMany<AnswerInfo>(a => a.ExamId == examId).ToList();
        }

        /// <summary>
        /// This and the following agent and class queries pass straight to the FrontPage service
        /// with no caching and no error handling, so exceptions reach the caller.
        /// </summary>
        public async Task<IList<ExamInfo>> LoadAgentExamsAsync(string agentUserId, int pageIndex, int pageSize,
            string keyword)
        {
            return await _vCloudClientManager.FrontPage.LoadAgentExamsAsync(agentUserId, pageIndex, pageSize, keyword);
        }

        public async Task<IList<ExamAndVideosInfo>> LoadAgentExamsVideoAsync(string agentUserId, int pageIndex, int pageSize,
            string keyword)
        {
            return await _vCloudClientManager.FrontPage.LoadAgentExamsVideoAsync(agentUserId, pageIndex, pageSize, keyword);
        }

        public async Task<IList<ExamVideoInfo>> LoadAgentExamVideosAsync(string agentUserId, int pageIndex, int pageSize,
            string keyword)
        {
            return await _vCloudClientManager.FrontPage.LoadAgentVideosAsync(agentUserId, pageIndex, pageSize, keyword);
        }

        public async Task<List<DistributionRecord>> FindObjectiveClassLinkedExam(bool isSubmitted, string userId,
            string classId, int pageindex, int pageSize)
        {
            return await _vCloudClientManager.FrontPage.FindObjectiveClassLinkedExam(isSubmitted, userId, classId, pageindex, pageSize);
        }

        public async Task<List<AnswerSheet>> FindObjectiveClassLinkedPaperScoreRecord(string classId, string teacherId,
            int pageIndex, int pageSize)
        {
            return await _vCloudClientManager.FrontPage.FindObjectiveClassLinkedPaperScoreRecord(classId,
                teacherId, pageIndex, pageSize);
        }

        /// <summary>
        /// Same pattern as LoadExamAsync: the review exam is returned at once and its subject
        /// images are queued for background download.
        /// </summary>
        public async Task<ExamInfo> LoadReviewExamScoreInfo(string id)
        {
            var info = await _vCloudClientManager.FrontPage.LoadReviewExamScoreInfo(id);
            if (info != null)
            {
                var subjectImages = info.Subjects.SelectMany(c => c.Images).ToList();
                foreach (var subjectImageInfo in subjectImages)
                {
                    _downLoadSubjectImages.Add(DownLoadSubjectImages, subjectImageInfo);
                }
            }

            return info;
        }

        public event EventHandler<CollectionChangedArgs<LectureContestInfo>> LectureContestCollectionChanged;
        public event EventHandler<LectureDetailUpdateArgs> LectureDetailUpdated;

        /// <summary>
        /// Plain settable flag; nothing in this class reads or writes it.
        /// </summary>
        public bool CurrentLectureContestFinished { get; set; }

        /// <summary>
        /// Creates the lecture notification list wired to OnLectureContestsChanged; the constructor
        /// calls it, and a later call swaps in a new empty list.
        /// </summary>
        public void LectureInit()
        {
            _lectureContests =
                new NotificationList<LectureContestInfo>(OnLectureContestsChanged);
        }

        /// <summary>
        /// Forwards lecture list changes with the list itself as sender, unlike banner changes,
        /// which use this manager.
        /// </summary>
        private void OnLectureContestsChanged(object sender,
            CollectionChangedArgs<LectureContestInfo> e)
        {
            LectureContestCollectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Resets paging, fetches the ranked contest list and keeps all entries, or only those
        /// whose ProfessionalName equals the keyword. The first page replaces the shown list, each
        /// entry getting a 1-based Index and only a locally stored image. Example: 45 matches fill
        /// Index 1 to 20. A null server reply throws to the caller.
        /// </summary>
        public async Task<LectureContestArgs> RefreshLectureContestsAsync(string contestId,
            LectureContestRankMethod method, string keyword = "")
        {
            _lecturePageIndex = 0;

            var lecture =
                await _vCloudClientManager.FrontPage.GetLectureContestsAsync(contestId, method);
            if (string.IsNullOrEmpty(keyword) || keyword == DefaultProfessionalName)
            {
                _currentLectureContestInfos = lecture.LectureContestInfos;
            }
            else
            {
                _currentLectureContestInfos = lecture.LectureContestInfos
                    .Where(c => c.ProfessionalName == keyword).ToList();
            }

            var count = _currentLectureContestInfos.Count;
            // Caps the first page at LecturePageSize; fewer matches show all of them, and zero
            // leaves the list empty.
            var showCount = count > LecturePageSize ? LecturePageSize : count;
            using (_lectureContests.LockOnCollectionChanged())
            {
                _lectureContests.Clear();
                for (var i = 0; i < showCount; i++)
                {
                    var information = _currentLectureContestInfos[i];
                    information.Index = i + 1;
                    information.Data = GetLocalImage(information.Token);
                    _lectureContests.Add(information);
                }
            }

            return new LectureContestArgs(lecture.Name, lecture.StartTime, lecture.EndTime, lecture.Result,
                lecture.Professionals);
        }

        /// <summary>
        /// Appends the next page of the last refresh's results and needs a prior
        /// RefreshLectureContestsAsync. Example with 45 entries: the first call adds indexes 21 to
        /// 40 (remain 25, skip 20, end 40), the second adds 41 to 45 (remain 5, skip 40, end 45),
        /// and a third returns because 45 is below 60.
        /// </summary>
        public void ShowMoreLectureContests()
        {
            var count = _currentLectureContestInfos.Count;
            // Returns when the results do not fill the pages shown so far, so no further page
            // exists; exactly 20 results also stop at the next check.
            if (count < LecturePageSize * (_lecturePageIndex + 1))
            {
                return;
            }

            if (_lectureContests.Count >= count)
            {
                return;
            }

            _lecturePageIndex++;
            var countRemain = count - LecturePageSize * _lecturePageIndex;
            var skipCount = LecturePageSize * _lecturePageIndex;
            var showCount = (countRemain < LecturePageSize ? countRemain : LecturePageSize) + skipCount;
            using (_lectureContests.LockOnCollectionChanged())
            {
                for (var i = skipCount; i < showCount; i++)
                {
                    var information = _currentLectureContestInfos[i];
                    information.Index = i + 1;
                    information.Data = GetLocalImage(information.Token);
                    _lectureContests.Add(information);
                }
            }
        }

        public async Task<bool> CommitLectureContestScoreAsync(string entryId, IEnumerable<ScoreItem> scores)
        {
            return await _vCloudClientManager.FrontPage.CommitLectureContestSocreAsync(entryId,
                scores);
        }

        /// <summary>
        /// A non-null detail reply also raises LectureDetailUpdated for the entry, carrying a Hot
        /// item with value 1; a null reply raises nothing.
        /// </summary>
        public async Task<LectureContestDetailInfo> GetLectureContestDetailAsync(string entryId)
        {
            var detailInfo = await _vCloudClientManager.FrontPage.GetLectureContestDetailAsync(entryId);
            if (detailInfo != null)
            {
                LectureDetailUpdated?.Invoke(this, new LectureDetailUpdateArgs(
                    entryId, new LectureDetailItem(LectureDetailItemType.Hot, 1)));
            }

            return detailInfo;
        }

        /// <summary>
        /// Queues the poster fetch on its own executor; LectureDetailUpdated with a Poster item,
        /// keyed by the contest Id, fires only when DownloadLectureImage returns bytes.
        /// </summary>
        public void DownloadPoster(LectureContestInfo info)
        {
            _lectureContestPosterExecutor.Add(t =>
            {
                var bytes = DownloadLectureImage(t);
                if (bytes.Any())
                {
                    LectureDetailUpdated?.Invoke(this,
                        new LectureDetailUpdateArgs(t.Id, new LectureDetailItem(LectureDetailItemType.Poster, bytes)));
                }

                return true;
            }, info);
        }

        /// <summary>
        /// Store-only image lookup by GetImageId; null for an empty token or when no bytes are
        /// stored, and it never downloads.
        /// </summary>
        private FrontPageImageData GetLocalImage(string token)
        {
            if (!string.IsNullOrEmpty(token))
            {
                var imageId = GetImageId(token);
                var imageData = _localDataManager.Get<FrontPageImageData>(imageId);
                if (imageData?.ImageDatas != null)
                {
                    return imageData;
                }
            }

            return null;
        }

        /// <summary>
        /// A refresh call restarts at index 0 with a new time stamp; any other call requests the
        /// next index. Because the index is shared, callers switching entries should refresh first.
        /// Exceptions are logged and give an empty list.
        /// </summary>
        public async Task<IEnumerable<LectureContestLeaveMessage>> FindLectureContestLeaveMessageAsync(
            string entryId, bool isRefresh)
        {
            try
            {
                if (isRefresh)
                {
                    _refreshTime = System.DateTime.Now;
                    _leaveMessageIndex = 0;
                }
                else
                {
                    _leaveMessageIndex++;
                }

                var result = await _vCloudClientManager.FrontPage.FindLectureContestLeaveMessage(
                    entryId, _refreshTime, _leaveMessageIndex, LeaveMessagePageSize);
                return result.Entities;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FindLectureContestLeaveMessage Error:{ex}");
            }

            return new List<LectureContestLeaveMessage>();
        }

        public async Task<bool> SubmitLeaveMessageAsync(string entryId, string content)
        {
            return await _vCloudClientManager.FrontPage.SubmitLeaveMessage(entryId, content);
        }

        /// <summary>
        /// Resolves the poster id with GetImageId and downloads only when the store holds no bytes,
        /// passing the token itself to WebClient.DownloadData as the address. New bytes are stored
        /// and attached to info.Data. When the image is already stored, an empty array is returned,
        /// so DownloadPoster raises an event only for a fresh download.
        /// </summary>
        private byte[] DownloadLectureImage(LectureContestInfo info)
        {
            byte[] data = new byte[0];
            try
            {
                var token = info.Token;
                if (!string.IsNullOrEmpty(token))
                {
                    var imageId = GetImageId(token);
                    if (!string.IsNullOrEmpty(imageId))
                    {
                        var imageData = _localDataManager.Get<FrontPageImageData>(imageId);
                        if (imageData?.ImageDatas == null)
                        {
                            using (System.Net.WebClient wc = new System.Net.WebClient())
                            {
                                data = wc.DownloadData(token);
                            }

                            if (data.Any())
                            {
                                var emoticonImageData = new FrontPageImageData()
                                {
                                    Id = imageId,
                                    ImageDatas = data,
                                    IsVideo = info.IsVideo
                                };
                                _localDataManager.Store(emoticonImageData);
                                info.Data = emoticonImageData;
                            }
                        }
                        else
                        {
                            imageData.ImageDatas = null;
                            imageData = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"FrontPage Download Image error:{ex}");
            }

            return data;
        }

        /// <summary>
        /// Takes the token value and, if splitting on dots leaves more than one non-empty part,
        /// returns the part before the first dot; otherwise returns the value whole. Examples:
        /// "abc.png" gives "abc", "abc" gives "abc", and ".png" leaves one part, so ".png" is
        /// returned unchanged.
        /// </summary>
        public string GetImageId(string token)
        {
            var value = TokenConvertHelper.GetFileTokenValue(token);
            if (value.Contains('.'))
            {
                var tokens = value.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Count() > 1)
                {
                    return tokens[0];
                }
            }

            return value;
        }
    }
}
