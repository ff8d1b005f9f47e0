/*
 * Declares the front-page lecture-contest, banner and exam messages that the client sends as
 * requests and reads back as replies. Each message is a DictionaryMessage whose properties are
 * bound to FrontPageTagId keys through the MessageClass, MessageMember and MessageListMember
 * attributes. Request types derive from ClientRequestMessage, while replies and nested items
 * derive from DictionaryMessage directly. Nesting works by tag: a list member names its own key
 * plus the element's class tag, and a single nested message is keyed by that nested class's own
 * MessageClass tag. Every type has a static Convert that passes a received Message to
 * DictionaryMessage.ConvertToMessage for that exact type, so a reply becomes its typed form in one
 * call.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.FrontPage.LectureContest
{
    /// <summary>
    /// Item: agent exam video info.
    /// </summary>
    [MessageClass(FrontPageTagId.AgentExamVideoInfoMessage)]
    public class AgentExamVideoInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element type of two ExamVideoInfos lists, one in AgentExaminationPaperInfoMessage and
        /// one in FindAgentExamVideosResult. Both list attributes give AgentExamVideoInfoMessage as
        /// the item tag, which is the same tag this class declares in MessageClass, so the two must
        /// change together or the elements will no longer bind to this type.
        /// </summary>
        [MessageMember(FrontPageTagId.VideoId)]
        public string VideoId { get; set; }

        [MessageMember(FrontPageTagId.VideoName)]
        public string VideoName { get; set; }

        [MessageMember(FrontPageTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// LearningMinutes and Duration are separate ints under their own tags. Nothing in this
        /// type ties one to the other or converts between them.
        /// </summary>
        [MessageMember(FrontPageTagId.LearningMinutes)]
        public int LearningMinutes { get; set; }

        [MessageMember(FrontPageTagId.Duration)]
        public int Duration { get; set; }

        [MessageMember(FrontPageTagId.Url)]
        public string Url { get; set; }

        [MessageMember(FrontPageTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// PosterToken is carried as a plain string, as ImageToken is on BannerInfoMessage and
        /// HomePagePublicityInfoMessage. This type does nothing further with it.
        /// </summary>
        [MessageMember(FrontPageTagId.PosterToken)]
        public string PosterToken { get; set; }

        /// <summary>
        /// Typed shortcut over DictionaryMessage.ConvertToMessage. Every class here repeats this
        /// one-line pattern with its own type argument, so a new message class needs its own copy
        /// with the matching generic type, or Convert would build the wrong class.
        /// </summary>
        public static AgentExamVideoInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AgentExamVideoInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: agent examination paper info.
    /// </summary>
    [MessageClass(FrontPageTagId.AgentExaminationPaperInfoMessage)]
    public class AgentExaminationPaperInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Shared by two replies under different list tags: FindAgentExaminationInfoResult holds it
        /// under ExaminationPaperInfos, and FindAgentExamsResult2 holds it under ExamPaperInfos.
        /// Each reply therefore has to be read with its own Convert.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.Title)]
        public string Title { get; set; }

        [MessageMember(FrontPageTagId.Description)]
        public string Description { get; set; }

        /// <summary>
        /// The start moment is bound to the StarTime tag, spelled that way in every exam-paper type
        /// in this file. FindLectureContestInfoResult instead uses a separate StartTime tag, so the
        /// tag must be kept exactly as declared for values to land here.
        /// </summary>
        [MessageMember(FrontPageTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(FrontPageTagId.EndTime)]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// PassScore is a plain double with no null state, and HasPassScore travels beside it under
        /// its own tag. The same pair recurs in ClassExaminationPaperMessage and in both exam-paper
        /// detail types; StudentExamScoreMessage carries only the flag.
        /// </summary>
        [MessageMember(FrontPageTagId.PassScore)]
        public double PassScore { get; set; }

        [MessageMember(FrontPageTagId.HasPassScore)]
        public bool HasPassScore { get; set; }

        /// <summary>
        /// The first tag keys the list inside this paper and the second names the element class.
        /// Each paper can thus carry any number of AgentExamVideoInfoMessage entries.
        /// </summary>
        [MessageListMember(FrontPageTagId.ExamVideoInfos, FrontPageTagId.AgentExamVideoInfoMessage)]
        public List<AgentExamVideoInfoMessage> ExamVideoInfos { get; set; }

        public static AgentExaminationPaperInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AgentExaminationPaperInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: banner info.
    /// </summary>
    [MessageClass(FrontPageTagId.BannerInfoMessage)]
    public class BannerInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindBannersResult.Banners, with the Id and CreateTime keys the other item
        /// types also use.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(FrontPageTagId.Name)]
        public string Name { get; set; }

        [MessageMember(FrontPageTagId.ImageToken)]
        public string ImageToken { get; set; }

        /// <summary>
        /// OperationType is an enum-typed member stored under the OperationType tag, next to the
        /// string BindingId. This type does not check that the two fit together.
        /// </summary>
        [MessageMember(FrontPageTagId.OperationType)]
        public OperationType OperationType { get; set; }

        [MessageMember(FrontPageTagId.BindingId)]
        public string BindingId { get; set; }

        /// <summary>
        /// Sort is an int carried as received. Neither this type nor FindBannersResult reorders
        /// Banners by it.
        /// </summary>
        [MessageMember(FrontPageTagId.Sort)]
        public int Sort { get; set; }

        /// <summary>
        /// Banners elements arrive already typed inside FindBannersResult. This Convert is for a
        /// lone banner Message.
        /// </summary>
        public static BannerInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<BannerInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: class examination paper.
    /// </summary>
    [MessageClass(FrontPageTagId.ClassExaminationPaperMessage)]
    public class ClassExaminationPaperMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindClassExaminationPaperResult.ExaminationPapers. Unlike
        /// AgentExaminationPaperInfoMessage, it refers to its paper through ExaminationPaperId
        /// rather than Id, and it carries no Description or videos.
        /// </summary>
        [MessageMember(FrontPageTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(FrontPageTagId.EndTime)]
        public DateTime EndTime { get; set; }

        [MessageMember(FrontPageTagId.Title)]
        public string Title { get; set; }

        [MessageMember(FrontPageTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(FrontPageTagId.ExaminationPaperId)]
        public string ExaminationPaperId { get; set; }

        [MessageMember(FrontPageTagId.HasPassScore)]
        public bool HasPassScore { get; set; }

        [MessageMember(FrontPageTagId.PassScore)]
        public double PassScore { get; set; }

        /// <summary>
        /// TotalScore and CurrentScore are doubles under separate tags. The type neither compares
        /// them nor derives one from the other.
        /// </summary>
        [MessageMember(FrontPageTagId.TotalScore)]
        public double TotalScore { get; set; }

        [MessageMember(FrontPageTagId.CurrentScore)]
        public double CurrentScore { get; set; }

        public static ClassExaminationPaperMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ClassExaminationPaperMessage>(message);
        }
    }

    /// <summary>
    /// Item: client review subject info.
    /// </summary>
    [MessageClass(FrontPageTagId.ClientReviewSubjectInfoMessage)]
    public class ClientReviewSubjectInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Same member tags as SubjectInfoMessage, except that Items holds
        /// ClientReviewSubjectItemMessage elements, which add IsMyAnswer. It is the element type of
        /// GetReviewExamScoreResult1.SubjectInfoes.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.Index)]
        public int Index { get; set; }

        [MessageMember(FrontPageTagId.Subject)]
        public string Subject { get; set; }

        [MessageMember(FrontPageTagId.Score)]
        public double Score { get; set; }

        [MessageMember(FrontPageTagId.SubjectType)]
        public int SubjectType { get; set; }

        /// <summary>
        /// Images is a list of plain strings. The list key is Images and each element is keyed by
        /// ImagesItem rather than by a message class tag, which is how every primitive list in this
        /// file is declared (compare ClassIdsItem, ScoresItem and IndexesItem).
        /// </summary>
        [MessageListMember(FrontPageTagId.Images, FrontPageTagId.ImagesItem)]
        public List<string> Images { get; set; }

        /// <summary>
        /// The element type VideoMessage lives in the ExamScore namespace, which is not imported,
        /// so it is written fully qualified. Its item tag is still taken from FrontPageTagId.
        /// </summary>
        [MessageListMember(FrontPageTagId.Videoes, FrontPageTagId.VideoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.FrontPage.ExamScore.VideoMessage> Videoes { get; set; }

        [MessageListMember(FrontPageTagId.Items, FrontPageTagId.ClientReviewSubjectItemMessage)]
        public List<ClientReviewSubjectItemMessage> Items { get; set; }

        public static ClientReviewSubjectInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ClientReviewSubjectInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: client review subject item.
    /// </summary>
    [MessageClass(FrontPageTagId.ClientReviewSubjectItemMessage)]
    public class ClientReviewSubjectItemMessage : DictionaryMessage
    {
        /// <summary>
        /// One option of a reviewed subject. IsAnswer and IsMyAnswer are independent bools under
        /// separate tags, so an option can carry both, either or neither. SubjectItemInfoMessage
        /// has the same members without IsMyAnswer.
        /// </summary>
        [MessageMember(FrontPageTagId.Index)]
        public int Index { get; set; }

        [MessageMember(FrontPageTagId.Content)]
        public string Content { get; set; }

        [MessageMember(FrontPageTagId.IsAnswer)]
        public bool IsAnswer { get; set; }

        [MessageMember(FrontPageTagId.IsMyAnswer)]
        public bool IsMyAnswer { get; set; }

        public static ClientReviewSubjectItemMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ClientReviewSubjectItemMessage>(message);
        }
    }

    /// <summary>
    /// Item: entry.
    /// </summary>
    [MessageClass(FrontPageTagId.EntryMessage)]
    public class EntryMessage : DictionaryMessage
    {
        /// <summary>
        /// Used as the single Entry member of FindLectureContestEntryInfoResult, which is keyed by
        /// the EntryMessage tag this class also declares in MessageClass. It holds the entry's own
        /// Id together with its ContestId.
        /// </summary>
        [MessageMember(FrontPageTagId.ContestId)]
        public string ContestId { get; set; }

        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// VideoUrl is a string taken as received. This type does not parse or check it.
        /// </summary>
        [MessageMember(FrontPageTagId.VideoUrl)]
        public string VideoUrl { get; set; }

        public static EntryMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<EntryMessage>(message);
        }
    }

    /// <summary>
    /// Item: exam class info.
    /// </summary>
    [MessageClass(FrontPageTagId.ExamClassInfoMessage)]
    public class ExamClassInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of StudentExamScoreMessage.Classes, so one student score can list several
        /// classes, each as an Id and Name pair.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.Name)]
        public string Name { get; set; }

        public static ExamClassInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExamClassInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: exam rank info.
    /// </summary>
    [MessageClass(FrontPageTagId.ExamRankInfoMessage)]
    public class ExamRankInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindExamScoreResult2.RankInfoes. Ranking is an int and Score a double, each
        /// under its own tag, and nothing here sorts the list by Ranking.
        /// </summary>
        [MessageMember(FrontPageTagId.Name)]
        public string Name { get; set; }

        [MessageMember(FrontPageTagId.Ranking)]
        public int Ranking { get; set; }

        [MessageMember(FrontPageTagId.HospitalName)]
        public string HospitalName { get; set; }

        [MessageMember(FrontPageTagId.Score)]
        public double Score { get; set; }

        public static ExamRankInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExamRankInfoMessage>(message);
        }
    }

    /// <summary>
    /// Request: find agent exam videos.
    /// </summary>
    [MessageClass(FrontPageTagId.FindAgentExamVideosRequest)]
    public class FindAgentExamVideosRequest : ClientRequestMessage
    {
        /// <summary>
        /// Filter and paging inputs for the agent video query. FindAgentExaminationInfoRequest1 and
        /// FindAgentExamsRequest2 declare the same four members under the same tags and differ only
        /// in their MessageClass tag, which is what tells the three requests apart.
        /// </summary>
        [MessageMember(FrontPageTagId.AgentUserId)]
        public string AgentUserId { get; set; }

        [MessageMember(FrontPageTagId.Keyword)]
        public string Keyword { get; set; }

        /// <summary>
        /// PageIndex and PageSize are plain ints with default zero on a new instance. Nothing in
        /// this type checks their range.
        /// </summary>
        [MessageMember(FrontPageTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(FrontPageTagId.PageSize)]
        public int PageSize { get; set; }

        public static FindAgentExamVideosRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAgentExamVideosRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find agent exam videos.
    /// </summary>
    [MessageClass(FrontPageTagId.FindAgentExamVideosResult)]
    public class FindAgentExamVideosResult : DictionaryMessage
    {
        /// <summary>
        /// Reply that, by its name, pairs with FindAgentExamVideosRequest. Its list reuses the
        /// ExamVideoInfos key and AgentExamVideoInfoMessage item tag that
        /// AgentExaminationPaperInfoMessage uses for its nested videos. It carries no TotalCount,
        /// unlike FindLectureContestMsgPagedListResult.
        /// </summary>
        [MessageListMember(FrontPageTagId.ExamVideoInfos, FrontPageTagId.AgentExamVideoInfoMessage)]
        public List<AgentExamVideoInfoMessage> ExamVideoInfos { get; set; }

        public static FindAgentExamVideosResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAgentExamVideosResult>(message);
        }
    }

    /// <summary>
    /// find agent examination info request1.
    /// </summary>
    [MessageClass(FrontPageTagId.FindAgentExaminationInfoRequest1)]
    public class FindAgentExaminationInfoRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// Same four members and tags as FindAgentExamVideosRequest; only the MessageClass tag
        /// differs.
        /// </summary>
        [MessageMember(FrontPageTagId.AgentUserId)]
        public string AgentUserId { get; set; }

        [MessageMember(FrontPageTagId.Keyword)]
        public string Keyword { get; set; }

        [MessageMember(FrontPageTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(FrontPageTagId.PageSize)]
        public int PageSize { get; set; }

        public static FindAgentExaminationInfoRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAgentExaminationInfoRequest1>(message);
        }
    }

    /// <summary>
    /// Reply: find agent examination info.
    /// </summary>
    [MessageClass(FrontPageTagId.FindAgentExaminationInfoResult)]
    public class FindAgentExaminationInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Papers come under the ExaminationPaperInfos key. FindAgentExamsResult2 carries the same
        /// element type under ExamPaperInfos instead.
        /// </summary>
        [MessageListMember(FrontPageTagId.ExaminationPaperInfos, FrontPageTagId.AgentExaminationPaperInfoMessage)]
        public List<AgentExaminationPaperInfoMessage> ExaminationPaperInfos { get; set; }

        public static FindAgentExaminationInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAgentExaminationInfoResult>(message);
        }
    }

    /// <summary>
    /// find agent exams request2.
    /// </summary>
    [MessageClass(FrontPageTagId.FindAgentExamsRequest2)]
    public class FindAgentExamsRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// Same filter and paging members as FindAgentExamVideosRequest, sent under the
        /// FindAgentExamsRequest2 class tag.
        /// </summary>
        [MessageMember(FrontPageTagId.AgentUserId)]
        public string AgentUserId { get; set; }

        [MessageMember(FrontPageTagId.Keyword)]
        public string Keyword { get; set; }

        [MessageMember(FrontPageTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(FrontPageTagId.PageSize)]
        public int PageSize { get; set; }

        public static FindAgentExamsRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAgentExamsRequest2>(message);
        }
    }

    /// <summary>
    /// find agent exams result2.
    /// </summary>
    [MessageClass(FrontPageTagId.FindAgentExamsResult2)]
    public class FindAgentExamsResult2 : DictionaryMessage
    {
        /// <summary>
        /// The list key here is ExamPaperInfos, not ExaminationPaperInfos, although the element is
        /// still AgentExaminationPaperInfoMessage.
        /// </summary>
        [MessageListMember(FrontPageTagId.ExamPaperInfos, FrontPageTagId.AgentExaminationPaperInfoMessage)]
        public List<AgentExaminationPaperInfoMessage> ExamPaperInfos { get; set; }

        public static FindAgentExamsResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindAgentExamsResult2>(message);
        }
    }

    /// <summary>
    /// Request: find banners.
    /// </summary>
    [MessageClass(FrontPageTagId.FindBannersRequest)]
    public class FindBannersRequest : ClientRequestMessage
    {
        /// <summary>
        /// Declares no members of its own, so the request holds only what ClientRequestMessage
        /// supplies. Its MessageClass tag alone selects the banner query.
        /// </summary>
        public static FindBannersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindBannersRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find banners.
    /// </summary>
    [MessageClass(FrontPageTagId.FindBannersResult)]
    public class FindBannersResult : DictionaryMessage
    {
        /// <summary>
        /// Each element is a BannerInfoMessage carrying its own Sort value.
        /// </summary>
        [MessageListMember(FrontPageTagId.Banners, FrontPageTagId.BannerInfoMessage)]
        public List<BannerInfoMessage> Banners { get; set; }

        public static FindBannersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindBannersResult>(message);
        }
    }

    /// <summary>
    /// Request: find class examination paper.
    /// </summary>
    [MessageClass(FrontPageTagId.FindClassExaminationPaperRequest)]
    public class FindClassExaminationPaperRequest : ClientRequestMessage
    {
        /// <summary>
        /// IsSubmitted is a bool, so a new request holds false until it is set.
        /// </summary>
        [MessageMember(FrontPageTagId.IsSubmitted)]
        public bool IsSubmitted { get; set; }

        [MessageMember(FrontPageTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// ClassIds is a string list keyed by ClassIdsItem, declared with the same two tags in
        /// FindStudentExamScoreRequest.
        /// </summary>
        [MessageListMember(FrontPageTagId.ClassIds, FrontPageTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        [MessageMember(FrontPageTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(FrontPageTagId.PageSize)]
        public int PageSize { get; set; }

        public static FindClassExaminationPaperRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindClassExaminationPaperRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find class examination paper.
    /// </summary>
    [MessageClass(FrontPageTagId.FindClassExaminationPaperResult)]
    public class FindClassExaminationPaperResult : DictionaryMessage
    {
        /// <summary>
        /// Uses the ExaminationPapers key with ClassExaminationPaperMessage elements.
        /// FindStudentExamScoreResult uses the same key with StudentExamScoreMessage, so the item
        /// tag is what distinguishes the two element types.
        /// </summary>
        [MessageListMember(FrontPageTagId.ExaminationPapers, FrontPageTagId.ClassExaminationPaperMessage)]
        public List<ClassExaminationPaperMessage> ExaminationPapers { get; set; }

        public static FindClassExaminationPaperResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindClassExaminationPaperResult>(message);
        }
    }

    /// <summary>
    /// find exam paper by id request2.
    /// </summary>
    [MessageClass(FrontPageTagId.FindExamPaperByIdRequest2)]
    public class FindExamPaperByIdRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// Looks up one paper by Id. The reply type named to match, FindExamPaperByIdResult2, wraps
        /// the full paper with its subjects.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        public static FindExamPaperByIdRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindExamPaperByIdRequest2>(message);
        }
    }

    /// <summary>
    /// find exam paper by id result2.
    /// </summary>
    [MessageClass(FrontPageTagId.FindExamPaperByIdResult2)]
    public class FindExamPaperByIdResult2 : DictionaryMessage
    {
        /// <summary>
        /// A single nested message rather than a list. The member tag is
        /// FindExamPaperByIdResult2ExamPaperMessage, which is also that class's MessageClass tag.
        /// </summary>
        [MessageMember(FrontPageTagId.FindExamPaperByIdResult2ExamPaperMessage)]
        public FindExamPaperByIdResult2ExamPaperMessage ExamPaper { get; set; }

        public static FindExamPaperByIdResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindExamPaperByIdResult2>(message);
        }
    }

    /// <summary>
    /// Item: find exam paper by id result2 exam paper.
    /// </summary>
    [MessageClass(FrontPageTagId.FindExamPaperByIdResult2ExamPaperMessage)]
    public class FindExamPaperByIdResult2ExamPaperMessage : DictionaryMessage
    {
        /// <summary>
        /// Full paper detail. It shares Id, Title, Description, StarTime, EndTime and the pass-mark
        /// pair with AgentExaminationPaperInfoMessage, and adds TotalScore, LimitCount, CreateTime
        /// and Subjects.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.Title)]
        public string Title { get; set; }

        [MessageMember(FrontPageTagId.Description)]
        public string Description { get; set; }

        [MessageMember(FrontPageTagId.StarTime)]
        public DateTime StarTime { get; set; }

        [MessageMember(FrontPageTagId.EndTime)]
        public DateTime EndTime { get; set; }

        [MessageMember(FrontPageTagId.TotalScore)]
        public double TotalScore { get; set; }

        /// <summary>
        /// LimitCount is an int with no range check in this type.
        /// FindExamScoreResult2ExamPaperMessage carries the same tag.
        /// </summary>
        [MessageMember(FrontPageTagId.LimitCount)]
        public int LimitCount { get; set; }

        [MessageMember(FrontPageTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Each SubjectInfoMessage in turn nests SubjectItemInfoMessage under Items. This member
        /// therefore brings a three-level tree: paper, subjects, options.
        /// </summary>
        [MessageListMember(FrontPageTagId.Subjects, FrontPageTagId.SubjectInfoMessage)]
        public List<SubjectInfoMessage> Subjects { get; set; }

        [MessageMember(FrontPageTagId.HasPassScore)]
        public bool HasPassScore { get; set; }

        [MessageMember(FrontPageTagId.PassScore)]
        public double PassScore { get; set; }

        public static FindExamPaperByIdResult2ExamPaperMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindExamPaperByIdResult2ExamPaperMessage>(message);
        }
    }

    /// <summary>
    /// find exam score request2.
    /// </summary>
    [MessageClass(FrontPageTagId.FindExamScoreRequest2)]
    public class FindExamScoreRequest2 : ClientRequestMessage
    {
        /// <summary>
        /// Asks for one account's score on one paper. NeedRank is a bool that is false on a new
        /// instance, while the reply holds Ranking and RankInfoes under their own tags.
        /// </summary>
        [MessageMember(FrontPageTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(FrontPageTagId.ExamPaperId)]
        public string ExamPaperId { get; set; }

        [MessageMember(FrontPageTagId.NeedRank)]
        public bool NeedRank { get; set; }

        public static FindExamScoreRequest2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindExamScoreRequest2>(message);
        }
    }

    /// <summary>
    /// find exam score result2.
    /// </summary>
    [MessageClass(FrontPageTagId.FindExamScoreResult2)]
    public class FindExamScoreResult2 : DictionaryMessage
    {
        /// <summary>
        /// Carries several totals and counts side by side: TotalScore and ExamTotalScore as
        /// doubles, and ExamTotalCount, CorrectCount and SubmitCount as ints. No member here is
        /// computed from another.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.TotalScore)]
        public double TotalScore { get; set; }

        [MessageMember(FrontPageTagId.ExamTotalCount)]
        public int ExamTotalCount { get; set; }

        [MessageMember(FrontPageTagId.ExamTotalScore)]
        public double ExamTotalScore { get; set; }

        [MessageMember(FrontPageTagId.CorrectCount)]
        public int CorrectCount { get; set; }

        [MessageMember(FrontPageTagId.SubmitCount)]
        public int SubmitCount { get; set; }

        [MessageMember(FrontPageTagId.Ranking)]
        public int Ranking { get; set; }

        /// <summary>
        /// ExamState is a raw int rather than an enum, so its values are not named anywhere in this
        /// file.
        /// </summary>
        [MessageMember(FrontPageTagId.ExamState)]
        public int ExamState { get; set; }

        /// <summary>
        /// RankInfoes holds ExamRankInfoMessage elements. The single Ranking int above sits beside
        /// that list under its own tag.
        /// </summary>
        [MessageListMember(FrontPageTagId.RankInfoes, FrontPageTagId.ExamRankInfoMessage)]
        public List<ExamRankInfoMessage> RankInfoes { get; set; }

        /// <summary>
        /// Nested paper keyed by the FindExamScoreResult2ExamPaperMessage class tag, the same way
        /// FindExamPaperByIdResult2 keys its ExamPaper.
        /// </summary>
        [MessageMember(FrontPageTagId.FindExamScoreResult2ExamPaperMessage)]
        public FindExamScoreResult2ExamPaperMessage ExamPaper { get; set; }

        public static FindExamScoreResult2 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindExamScoreResult2>(message);
        }
    }

    /// <summary>
    /// Item: find exam score result2 exam paper.
    /// </summary>
    [MessageClass(FrontPageTagId.FindExamScoreResult2ExamPaperMessage)]
    public class FindExamScoreResult2ExamPaperMessage : DictionaryMessage
    {
        /// <summary>
        /// A lighter paper shape than FindExamPaperByIdResult2ExamPaperMessage. It has no Subjects,
        /// StarTime, EndTime or CreateTime, but adds TotalCount and a Content string.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.Title)]
        public string Title { get; set; }

        [MessageMember(FrontPageTagId.Description)]
        public string Description { get; set; }

        [MessageMember(FrontPageTagId.LimitCount)]
        public int LimitCount { get; set; }

        [MessageMember(FrontPageTagId.TotalScore)]
        public double TotalScore { get; set; }

        [MessageMember(FrontPageTagId.TotalCount)]
        public int TotalCount { get; set; }

        [MessageMember(FrontPageTagId.Content)]
        public string Content { get; set; }

        /// <summary>
        /// Same PassScore and HasPassScore pair as the other paper types, here declared in the
        /// opposite order. Binding is by tag, so the order carries no meaning.
        /// </summary>
        [MessageMember(FrontPageTagId.PassScore)]
        public double PassScore { get; set; }

        [MessageMember(FrontPageTagId.HasPassScore)]
        public bool HasPassScore { get; set; }

        public static FindExamScoreResult2ExamPaperMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindExamScoreResult2ExamPaperMessage>(message);
        }
    }

    /// <summary>
    /// Request: find home page publicity info.
    /// </summary>
    [MessageClass(FrontPageTagId.FindHomePagePublicityInfoRequest)]
    public class FindHomePagePublicityInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Platform is typed LoginSource and keyed by the Platform tag. The member name and the
        /// type name differ, so the tag to look for is Platform.
        /// </summary>
        [MessageMember(FrontPageTagId.Platform)]
        public LoginSource Platform { get; set; }

        public static FindHomePagePublicityInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindHomePagePublicityInfoRequest>(message);
        }
    }

    /// <summary>
    /// Request: find lecture contest entry info.
    /// </summary>
    [MessageClass(FrontPageTagId.FindLectureContestEntryInfoRequest)]
    public class FindLectureContestEntryInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Id selects the entry. ReturnSocringItems is a bool under a tag spelled the same way,
        /// false on a new instance. The matching reply has a ScoreItems list of
        /// LectureContestScoringInfoMessage.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.ReturnSocringItems)]
        public bool ReturnSocringItems { get; set; }

        public static FindLectureContestEntryInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLectureContestEntryInfoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find lecture contest entry info.
    /// </summary>
    [MessageClass(FrontPageTagId.FindLectureContestEntryInfoResult)]
    public class FindLectureContestEntryInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Scored is a bool carried beside the entry. Entry is a single EntryMessage keyed by that
        /// class's own tag.
        /// </summary>
        [MessageMember(FrontPageTagId.Scored)]
        public bool Scored { get; set; }

        [MessageMember(FrontPageTagId.EntryMessage)]
        public EntryMessage Entry { get; set; }

        /// <summary>
        /// Declared IReadOnlyList, so client code holding the reply cannot add or remove items
        /// through this property.
        /// </summary>
        [MessageListMember(FrontPageTagId.ScoreItems, FrontPageTagId.LectureContestScoringInfoMessage)]
        public IReadOnlyList<LectureContestScoringInfoMessage> ScoreItems { get; set; }

        public static FindLectureContestEntryInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLectureContestEntryInfoResult>(message);
        }
    }

    /// <summary>
    /// Request: find lecture contest info.
    /// </summary>
    [MessageClass(FrontPageTagId.FindLectureContestInfoRequest)]
    public class FindLectureContestInfoRequest : ClientRequestMessage
    {
        /// <summary>
        /// Id selects the contest, and RankMethod is typed LectureContestRankMethod under the
        /// RankMethod tag.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.RankMethod)]
        public LectureContestRankMethod RankMethod { get; set; }

        public static FindLectureContestInfoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLectureContestInfoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find lecture contest info.
    /// </summary>
    [MessageClass(FrontPageTagId.FindLectureContestInfoResult)]
    public class FindLectureContestInfoResult : DictionaryMessage
    {
        /// <summary>
        /// Contest header plus a list of entries. Note that its start moment uses the StartTime
        /// tag, not the StarTime tag the exam-paper types use.
        /// </summary>
        [MessageMember(FrontPageTagId.Name)]
        public string Name { get; set; }

        [MessageMember(FrontPageTagId.StartTime)]
        public DateTime StartTime { get; set; }

        [MessageMember(FrontPageTagId.EndTime)]
        public DateTime EndTime { get; set; }

        [MessageMember(FrontPageTagId.ResultLink)]
        public string ResultLink { get; set; }

        /// <summary>
        /// TotalCount is sent separately from Entries, so it is not derived from the length of that
        /// list.
        /// </summary>
        [MessageMember(FrontPageTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// Entries and SubProfessions are IReadOnlyList, like ScoreItems in
        /// FindLectureContestEntryInfoResult, so readers cannot change their contents through these
        /// properties.
        /// </summary>
        [MessageListMember(FrontPageTagId.Entries, FrontPageTagId.LectureContestEntryInfoMessage)]
        public IReadOnlyList<LectureContestEntryInfoMessage> Entries { get; set; }

        /// <summary>
        /// SubProfessions elements are FrontPageOptionMessage, each carrying only a Name. Entries
        /// carry their own SubProfessionName string.
        /// </summary>
        [MessageListMember(FrontPageTagId.SubProfessions, FrontPageTagId.FrontPageOptionMessage)]
        public IReadOnlyList<FrontPageOptionMessage> SubProfessions { get; set; }

        public static FindLectureContestInfoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLectureContestInfoResult>(message);
        }
    }

    /// <summary>
    /// Request: find lecture contest msg paged list.
    /// </summary>
    [MessageClass(FrontPageTagId.FindLectureContestMsgPagedListRequest)]
    public class FindLectureContestMsgPagedListRequest : ClientRequestMessage
    {
        /// <summary>
        /// Paged query over one entry's messages. EndTime is a non-nullable DateTime, so a new
        /// request holds DateTime.MinValue until it is set.
        /// </summary>
        [MessageMember(FrontPageTagId.EntryId)]
        public string EntryId { get; set; }

        [MessageMember(FrontPageTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(FrontPageTagId.PageSize)]
        public int PageSize { get; set; }

        [MessageMember(FrontPageTagId.EndTime)]
        public DateTime EndTime { get; set; }

        public static FindLectureContestMsgPagedListRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLectureContestMsgPagedListRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find lecture contest msg paged list.
    /// </summary>
    [MessageClass(FrontPageTagId.FindLectureContestMsgPagedListResult)]
    public class FindLectureContestMsgPagedListResult : DictionaryMessage
    {
        /// <summary>
        /// Messages plus a TotalCount sent separately, so TotalCount is not the length of
        /// LectureContestMsgInfos.
        /// </summary>
        [MessageListMember(FrontPageTagId.LectureContestMsgInfos, FrontPageTagId.LectureContestMsgInfoMessage)]
        public List<LectureContestMsgInfoMessage> LectureContestMsgInfos { get; set; }

        [MessageMember(FrontPageTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static FindLectureContestMsgPagedListResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindLectureContestMsgPagedListResult>(message);
        }
    }

    /// <summary>
    /// Request: find student exam score.
    /// </summary>
    [MessageClass(FrontPageTagId.FindStudentExamScoreRequest)]
    public class FindStudentExamScoreRequest : ClientRequestMessage
    {
        /// <summary>
        /// TeacherId with ClassIds under the same ClassIds and ClassIdsItem tags as
        /// FindClassExaminationPaperRequest, plus paging ints.
        /// </summary>
        [MessageMember(FrontPageTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageListMember(FrontPageTagId.ClassIds, FrontPageTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        [MessageMember(FrontPageTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(FrontPageTagId.PageSize)]
        public int PageSize { get; set; }

        public static FindStudentExamScoreRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindStudentExamScoreRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find student exam score.
    /// </summary>
    [MessageClass(FrontPageTagId.FindStudentExamScoreResult)]
    public class FindStudentExamScoreResult : DictionaryMessage
    {
        /// <summary>
        /// The ExaminationPapers key again, this time with StudentExamScoreMessage elements.
        /// </summary>
        [MessageListMember(FrontPageTagId.ExaminationPapers, FrontPageTagId.StudentExamScoreMessage)]
        public List<StudentExamScoreMessage> ExaminationPapers { get; set; }

        public static FindStudentExamScoreResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindStudentExamScoreResult>(message);
        }
    }

    /// <summary>
    /// Item: front page option.
    /// </summary>
    [MessageClass(FrontPageTagId.FrontPageOptionMessage)]
    public class FrontPageOptionMessage : DictionaryMessage
    {
        /// <summary>
        /// Option element used in FindLectureContestInfoResult.SubProfessions. Name is its only
        /// member.
        /// </summary>
        [MessageMember(FrontPageTagId.Name)]
        public string Name { get; set; }

        public static FrontPageOptionMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FrontPageOptionMessage>(message);
        }
    }

    /// <summary>
    /// get review exam score request1.
    /// </summary>
    [MessageClass(FrontPageTagId.GetReviewExamScoreRequest1)]
    public class GetReviewExamScoreRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// ExamId and UserId select a submitted exam for review. The reply type named to match,
        /// GetReviewExamScoreResult1, carries the subjects.
        /// </summary>
        [MessageMember(FrontPageTagId.ExamId)]
        public string ExamId { get; set; }

        [MessageMember(FrontPageTagId.UserId)]
        public string UserId { get; set; }

        public static GetReviewExamScoreRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReviewExamScoreRequest1>(message);
        }
    }

    /// <summary>
    /// get review exam score result1.
    /// </summary>
    [MessageClass(FrontPageTagId.GetReviewExamScoreResult1)]
    public class GetReviewExamScoreResult1 : DictionaryMessage
    {
        /// <summary>
        /// SubjectInfoes holds ClientReviewSubjectInfoMessage, whose options carry IsMyAnswer.
        /// IsDisplayAnswer is a separate bool under its own tag.
        /// </summary>
        [MessageListMember(FrontPageTagId.SubjectInfoes, FrontPageTagId.ClientReviewSubjectInfoMessage)]
        public List<ClientReviewSubjectInfoMessage> SubjectInfoes { get; set; }

        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.IsDisplayAnswer)]
        public bool IsDisplayAnswer { get; set; }

        public static GetReviewExamScoreResult1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetReviewExamScoreResult1>(message);
        }
    }

    /// <summary>
    /// Item: home page publicity info.
    /// </summary>
    [MessageClass(FrontPageTagId.HomePagePublicityInfoMessage)]
    public class HomePagePublicityInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// ImageToken plus two text strings, each under its own tag. Text1 and Text2 are
        /// independent members.
        /// </summary>
        [MessageMember(FrontPageTagId.ImageToken)]
        public string ImageToken { get; set; }

        [MessageMember(FrontPageTagId.Text1)]
        public string Text1 { get; set; }

        [MessageMember(FrontPageTagId.Text2)]
        public string Text2 { get; set; }

        public static HomePagePublicityInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<HomePagePublicityInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: lecture contest entry info.
    /// </summary>
    [MessageClass(FrontPageTagId.LectureContestEntryInfoMessage)]
    public class LectureContestEntryInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindLectureContestInfoResult.Entries. It carries its own Id and ContestId, as
        /// EntryMessage does.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.ContestId)]
        public string ContestId { get; set; }

        [MessageMember(FrontPageTagId.Name)]
        public string Name { get; set; }

        [MessageMember(FrontPageTagId.CoverUrl)]
        public string CoverUrl { get; set; }

        [MessageMember(FrontPageTagId.UserName)]
        public string UserName { get; set; }

        [MessageMember(FrontPageTagId.HospitalName)]
        public string HospitalName { get; set; }

        /// <summary>
        /// EntryScore is a string, unlike the double scores of the exam types and the int Score of
        /// LectureContestEntryScoreItemMessage, so it is carried as text.
        /// </summary>
        [MessageMember(FrontPageTagId.EntryScore)]
        public string EntryScore { get; set; }

        /// <summary>
        /// BrowserCount is an int taken as received. This type does not update it.
        /// </summary>
        [MessageMember(FrontPageTagId.BrowserCount)]
        public int BrowserCount { get; set; }

        [MessageMember(FrontPageTagId.SubProfessionName)]
        public string SubProfessionName { get; set; }

        public static LectureContestEntryInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LectureContestEntryInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: lecture contest entry score item.
    /// </summary>
    [MessageClass(FrontPageTagId.LectureContestEntryScoreItemMessage)]
    public class LectureContestEntryScoreItemMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of SubmitLectureContestEntryScoresRequest.ScoreItems, pairing an Id with one int
        /// score.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// Score is bound to LectureContestEntryScoreItemMessageScore, not the shared Score tag,
        /// and it is an int where the other Score members are doubles.
        /// </summary>
        [MessageMember(FrontPageTagId.LectureContestEntryScoreItemMessageScore)]
        public int Score { get; set; }

        public static LectureContestEntryScoreItemMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LectureContestEntryScoreItemMessage>(message);
        }
    }

    /// <summary>
    /// Item: lecture contest msg info.
    /// </summary>
    [MessageClass(FrontPageTagId.LectureContestMsgInfoMessage)]
    public class LectureContestMsgInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindLectureContestMsgPagedListResult.LectureContestMsgInfos.
        /// SubmitLectureContestMsgRequest sends the matching EntryId and Content.
        /// </summary>
        [MessageMember(FrontPageTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(FrontPageTagId.UserName)]
        public string UserName { get; set; }

        [MessageMember(FrontPageTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(FrontPageTagId.Content)]
        public string Content { get; set; }

        public static LectureContestMsgInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LectureContestMsgInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: lecture contest scoring info.
    /// </summary>
    [MessageClass(FrontPageTagId.LectureContestScoringInfoMessage)]
    public class LectureContestScoringInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindLectureContestEntryInfoResult.ScoreItems. Content is a string, and Scores
        /// is a list of ints keyed by ScoresItem.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.Content)]
        public string Content { get; set; }

        [MessageListMember(FrontPageTagId.Scores, FrontPageTagId.ScoresItem)]
        public List<int> Scores { get; set; }

        public static LectureContestScoringInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LectureContestScoringInfoMessage>(message);
        }
    }

    /// <summary>
    /// Request: new create exam score client.
    /// </summary>
    [MessageClass(FrontPageTagId.NewCreateExamScoreClientRequest)]
    public class NewCreateExamScoreClientRequest : ClientRequestMessage
    {
        /// <summary>
        /// Submits answers for one paper and one account. AnswerInfoes holds one
        /// SubjectAnswerInfoMessage per entry, and nothing here checks the list for duplicates or
        /// gaps.
        /// </summary>
        [MessageMember(FrontPageTagId.ExamPaperId)]
        public string ExamPaperId { get; set; }

        [MessageMember(FrontPageTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageListMember(FrontPageTagId.AnswerInfoes, FrontPageTagId.SubjectAnswerInfoMessage)]
        public List<SubjectAnswerInfoMessage> AnswerInfoes { get; set; }

        public static NewCreateExamScoreClientRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewCreateExamScoreClientRequest>(message);
        }
    }

    /// <summary>
    /// Reply: new create exam score client.
    /// </summary>
    [MessageClass(FrontPageTagId.NewCreateExamScoreClientResult)]
    public class NewCreateExamScoreClientResult : DictionaryMessage
    {
        /// <summary>
        /// The status type is written fully qualified because its namespace is not among this
        /// file's using directives. The member keeps the same name as its type.
        /// </summary>
        [MessageMember(FrontPageTagId.ExamSubmitResultStatus)]
        public Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage.ExamSubmitResultStatus ExamSubmitResultStatus { get; set; }

        public static NewCreateExamScoreClientResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<NewCreateExamScoreClientResult>(message);
        }
    }

    /// <summary>
    /// Item: student exam score.
    /// </summary>
    [MessageClass(FrontPageTagId.StudentExamScoreMessage)]
    public class StudentExamScoreMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindStudentExamScoreResult.ExaminationPapers. It carries HasPassScore but no
        /// PassScore member, together with CurrentScore, StudentName, Title and a Classes list.
        /// </summary>
        [MessageMember(FrontPageTagId.HasPassScore)]
        public bool HasPassScore { get; set; }

        [MessageListMember(FrontPageTagId.Classes, FrontPageTagId.ExamClassInfoMessage)]
        public List<ExamClassInfoMessage> Classes { get; set; }

        [MessageMember(FrontPageTagId.CurrentScore)]
        public double CurrentScore { get; set; }

        [MessageMember(FrontPageTagId.StudentName)]
        public string StudentName { get; set; }

        [MessageMember(FrontPageTagId.Title)]
        public string Title { get; set; }

        public static StudentExamScoreMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StudentExamScoreMessage>(message);
        }
    }

    /// <summary>
    /// Item: subject answer info.
    /// </summary>
    [MessageClass(FrontPageTagId.SubjectAnswerInfoMessage)]
    public class SubjectAnswerInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// SubjectId with an Indexes list of ints keyed by IndexesItem, so one subject's answer can
        /// hold several values.
        /// </summary>
        [MessageMember(FrontPageTagId.SubjectId)]
        public string SubjectId { get; set; }

        [MessageListMember(FrontPageTagId.Indexes, FrontPageTagId.IndexesItem)]
        public List<int> Indexes { get; set; }

        public static SubjectAnswerInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SubjectAnswerInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: subject info.
    /// </summary>
    [MessageClass(FrontPageTagId.SubjectInfoMessage)]
    public class SubjectInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Element of FindExamPaperByIdResult2ExamPaperMessage.Subjects. It has the same tags as
        /// ClientReviewSubjectInfoMessage except that Items holds SubjectItemInfoMessage.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageMember(FrontPageTagId.Index)]
        public int Index { get; set; }

        [MessageMember(FrontPageTagId.Subject)]
        public string Subject { get; set; }

        [MessageMember(FrontPageTagId.Score)]
        public double Score { get; set; }

        [MessageMember(FrontPageTagId.SubjectType)]
        public int SubjectType { get; set; }

        [MessageListMember(FrontPageTagId.Images, FrontPageTagId.ImagesItem)]
        public List<string> Images { get; set; }

        [MessageListMember(FrontPageTagId.Videoes, FrontPageTagId.VideoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.FrontPage.ExamScore.VideoMessage> Videoes { get; set; }

        [MessageListMember(FrontPageTagId.Items, FrontPageTagId.SubjectItemInfoMessage)]
        public List<SubjectItemInfoMessage> Items { get; set; }

        public static SubjectInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SubjectInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: subject item info.
    /// </summary>
    [MessageClass(FrontPageTagId.SubjectItemInfoMessage)]
    public class SubjectItemInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Option of a subject with Index, Content and the IsAnswer flag. This is the
        /// ClientReviewSubjectItemMessage shape without IsMyAnswer.
        /// </summary>
        [MessageMember(FrontPageTagId.Index)]
        public int Index { get; set; }

        [MessageMember(FrontPageTagId.Content)]
        public string Content { get; set; }

        [MessageMember(FrontPageTagId.IsAnswer)]
        public bool IsAnswer { get; set; }

        public static SubjectItemInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SubjectItemInfoMessage>(message);
        }
    }

    /// <summary>
    /// Request: submit lecture contest entry scores.
    /// </summary>
    [MessageClass(FrontPageTagId.SubmitLectureContestEntryScoresRequest)]
    public class SubmitLectureContestEntryScoresRequest : ClientRequestMessage
    {
        /// <summary>
        /// Id plus a ScoreItems list. The list key ScoreItems is the same one
        /// FindLectureContestEntryInfoResult uses, but the item tag here is
        /// LectureContestEntryScoreItemMessage, so elements bind to that class.
        /// </summary>
        [MessageMember(FrontPageTagId.Id)]
        public string Id { get; set; }

        [MessageListMember(FrontPageTagId.ScoreItems, FrontPageTagId.LectureContestEntryScoreItemMessage)]
        public List<LectureContestEntryScoreItemMessage> ScoreItems { get; set; }

        public static SubmitLectureContestEntryScoresRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SubmitLectureContestEntryScoresRequest>(message);
        }
    }

    /// <summary>
    /// Request: submit lecture contest msg.
    /// </summary>
    [MessageClass(FrontPageTagId.SubmitLectureContestMsgRequest)]
    public class SubmitLectureContestMsgRequest : ClientRequestMessage
    {
        /// <summary>
        /// Sends one message as EntryId and Content. The paged list reply returns messages as
        /// LectureContestMsgInfoMessage.
        /// </summary>
        [MessageMember(FrontPageTagId.EntryId)]
        public string EntryId { get; set; }

        [MessageMember(FrontPageTagId.Content)]
        public string Content { get; set; }

        public static SubmitLectureContestMsgRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<SubmitLectureContestMsgRequest>(message);
        }
    }
}
