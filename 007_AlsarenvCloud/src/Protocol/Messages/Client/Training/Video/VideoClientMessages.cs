/*
 * Defines the video messages that record a finished or browsed video, add a shared best case, and
 * change a video's teaching document. It also defines the lookups for paid, student or teacher
 * videos and for a teacher's total income, all bound to VideoTagId tags by attributes. Each type's
 * static Convert passes a Message to DictionaryMessage.ConvertToMessage for that type and returns
 * the result unchanged. The three find requests share a FindVideoFilterMessage member under the
 * VideoFilter tag. The three matching replies share a Videos list whose item tag is the class tag
 * of PaidVideoInfoMessage, so one item type serves all three, and that item in turn nests class
 * and category entries whose own class tags match its list item tags.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Training.Video
{
    /// <summary>
    /// Request: add finished video user id.
    /// </summary>
    [MessageClass(VideoTagId.AddFinishedVideoUserIdRequest)]
    public class AddFinishedVideoUserIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// AddFinishedVideoUserIdRequest and BrowsedVideoRequest bind the same UserId and VideoId
        /// tags, declared in opposite order, and only their class tags tell the two requests apart.
        /// </summary>
        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(VideoTagId.VideoId)]
        public string VideoId { get; set; }

        public static AddFinishedVideoUserIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddFinishedVideoUserIdRequest>(message);
        }
    }

    /// <summary>
    /// add share best case request1.
    /// </summary>
    [MessageClass(VideoTagId.AddShareBestCaseRequest1)]
    public class AddShareBestCaseRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// Title here is VideoTagId.Title, which belongs to a different tag set from the
        /// TeachingTagId.Title on ShareBestCaseMessage.
        /// </summary>
        [MessageMember(VideoTagId.Title)]
        public string Title { get; set; }

        [MessageMember(VideoTagId.CreatorId)]
        public string CreatorId { get; set; }

        [MessageMember(VideoTagId.CreatorName)]
        public string CreatorName { get; set; }

        /// <summary>
        /// The poster, images and video are carried as token strings rather than content.
        /// ImageTokens is a list of such strings, each tagged ImageTokensItem.
        /// </summary>
        [MessageMember(VideoTagId.PosterToken)]
        public string PosterToken { get; set; }

        [MessageListMember(VideoTagId.ImageTokens, VideoTagId.ImageTokensItem)]
        public List<string> ImageTokens { get; set; }

        [MessageMember(VideoTagId.VideoToken)]
        public string VideoToken { get; set; }

        /// <summary>
        /// FileType and Permissions are enum members, each bound by a single tag.
        /// </summary>
        [MessageMember(VideoTagId.FileType)]
        public TerminalFileType FileType { get; set; }

        [MessageMember(VideoTagId.Permissions)]
        public BestCasePermissions Permissions { get; set; }

        public static AddShareBestCaseRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddShareBestCaseRequest1>(message);
        }
    }

    /// <summary>
    /// Request: browsed video.
    /// </summary>
    [MessageClass(VideoTagId.BrowsedVideoRequest)]
    public class BrowsedVideoRequest : ClientRequestMessage
    {
        [MessageMember(VideoTagId.VideoId)]
        public string VideoId { get; set; }

        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        public static BrowsedVideoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<BrowsedVideoRequest>(message);
        }
    }

    /// <summary>
    /// Request: change video teaching document.
    /// </summary>
    [MessageClass(VideoTagId.ChangeVideoTeachingDocumentRequest)]
    public class ChangeVideoTeachingDocumentRequest : ClientRequestMessage
    {
        [MessageMember(VideoTagId.VideoId)]
        public string VideoId { get; set; }

        /// <summary>
        /// FileName and TeachingDocument use the same tags as the matching members of
        /// PaidVideoInfoMessage below.
        /// </summary>
        [MessageMember(VideoTagId.FileName)]
        public string FileName { get; set; }

        [MessageMember(VideoTagId.TeachingDocument)]
        public string TeachingDocument { get; set; }

        public static ChangeVideoTeachingDocumentRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeVideoTeachingDocumentRequest>(message);
        }
    }

    /// <summary>
    /// Request: find paid video.
    /// </summary>
    [MessageClass(VideoTagId.FindPaidVideoRequest)]
    public class FindPaidVideoRequest : ClientRequestMessage
    {
        /// <summary>
        /// The filter is a nested message under one VideoFilter tag, and FindStudentVideoRequest1
        /// and FindTeacherVideoRequest bind the same tag and type.
        /// </summary>
        [MessageMember(VideoTagId.VideoFilter)]
        public FindVideoFilterMessage VideoFilter { get; set; }

        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        public static FindPaidVideoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindPaidVideoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find paid video.
    /// </summary>
    [MessageClass(VideoTagId.FindPaidVideoResult)]
    public class FindPaidVideoResult : DictionaryMessage
    {
        /// <summary>
        /// The Videos item tag is PaidVideoInfoMessage, the class tag of that type, so each entry
        /// converts to it. The student and teacher replies reuse the same pairing.
        /// </summary>
        [MessageListMember(VideoTagId.Videos, VideoTagId.PaidVideoInfoMessage)]
        public List<PaidVideoInfoMessage> Videos { get; set; }

        public static FindPaidVideoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindPaidVideoResult>(message);
        }
    }

    /// <summary>
    /// find student video request1.
    /// </summary>
    [MessageClass(VideoTagId.FindStudentVideoRequest1)]
    public class FindStudentVideoRequest1 : ClientRequestMessage
    {
        [MessageMember(VideoTagId.VideoFilter)]
        public FindVideoFilterMessage VideoFilter { get; set; }

        [MessageMember(VideoTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Only the student request carries a sort order; the paid and teacher requests have none.
        /// </summary>
        [MessageMember(VideoTagId.SortType)]
        public StandardizedVideoSortType SortType { get; set; }

        /// <summary>
        /// ClassIds appears on the student and teacher requests but not on FindPaidVideoRequest.
        /// </summary>
        [MessageListMember(VideoTagId.ClassIds, VideoTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        public static FindStudentVideoRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindStudentVideoRequest1>(message);
        }
    }

    /// <summary>
    /// find student video result1.
    /// </summary>
    [MessageClass(VideoTagId.FindStudentVideoResult1)]
    public class FindStudentVideoResult1 : DictionaryMessage
    {
        [MessageListMember(VideoTagId.Videos, VideoTagId.PaidVideoInfoMessage)]
        public List<PaidVideoInfoMessage> Videos { get; set; }

        public static FindStudentVideoResult1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindStudentVideoResult1>(message);
        }
    }

    /// <summary>
    /// Request: find teacher all income.
    /// </summary>
    [MessageClass(VideoTagId.FindTeacherAllIncomeRequest)]
    public class FindTeacherAllIncomeRequest : ClientRequestMessage
    {
        [MessageMember(VideoTagId.TeacherId)]
        public string TeacherId { get; set; }

        public static FindTeacherAllIncomeRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTeacherAllIncomeRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find teacher all income.
    /// </summary>
    [MessageClass(VideoTagId.FindTeacherAllIncomeResult)]
    public class FindTeacherAllIncomeResult : DictionaryMessage
    {
        /// <summary>
        /// Income is a float, the same numeric type as VideoPrice and PaidAllAmount on
        /// PaidVideoInfoMessage, and it stays 0 if the reply leaves it unset.
        /// </summary>
        [MessageMember(VideoTagId.Income)]
        public float Income { get; set; }

        public static FindTeacherAllIncomeResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTeacherAllIncomeResult>(message);
        }
    }

    /// <summary>
    /// Request: find teacher video.
    /// </summary>
    [MessageClass(VideoTagId.FindTeacherVideoRequest)]
    public class FindTeacherVideoRequest : ClientRequestMessage
    {
        [MessageMember(VideoTagId.VideoFilter)]
        public FindVideoFilterMessage VideoFilter { get; set; }

        /// <summary>
        /// The teacher request is keyed by TeacherId, where the paid and student requests use
        /// UserId.
        /// </summary>
        [MessageMember(VideoTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageListMember(VideoTagId.ClassIds, VideoTagId.ClassIdsItem)]
        public List<string> ClassIds { get; set; }

        public static FindTeacherVideoRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTeacherVideoRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find teacher video.
    /// </summary>
    [MessageClass(VideoTagId.FindTeacherVideoResult)]
    public class FindTeacherVideoResult : DictionaryMessage
    {
        [MessageListMember(VideoTagId.Videos, VideoTagId.PaidVideoInfoMessage)]
        public List<PaidVideoInfoMessage> Videos { get; set; }

        public static FindTeacherVideoResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindTeacherVideoResult>(message);
        }
    }

    /// <summary>
    /// Item: paid video info.
    /// </summary>
    [MessageClass(VideoTagId.PaidVideoInfoMessage)]
    public class PaidVideoInfoMessage : DictionaryMessage
    {
        [MessageMember(VideoTagId.VideoId)]
        public string VideoId { get; set; }

        [MessageMember(VideoTagId.VideoName)]
        public string VideoName { get; set; }

        [MessageMember(VideoTagId.Description)]
        public string Description { get; set; }

        [MessageMember(VideoTagId.CoverToken)]
        public string CoverToken { get; set; }

        /// <summary>
        /// Duration is a plain int and stays 0 when unset.
        /// </summary>
        [MessageMember(VideoTagId.Duration)]
        public int Duration { get; set; }

        /// <summary>
        /// Classes and Categories name item tags equal to the class tags of
        /// StandardizedClassMessage and StandardizedCategoryMessage, which ties each entry to those
        /// types.
        /// </summary>
        [MessageListMember(VideoTagId.Classes, VideoTagId.StandardizedClassMessage)]
        public List<StandardizedClassMessage> Classes { get; set; }

        [MessageListMember(VideoTagId.Categories, VideoTagId.StandardizedCategoryMessage)]
        public List<StandardizedCategoryMessage> Categories { get; set; }

        [MessageMember(VideoTagId.TeacherId)]
        public string TeacherId { get; set; }

        [MessageMember(VideoTagId.TeacherName)]
        public string TeacherName { get; set; }

        /// <summary>
        /// PaidCount, VideoPrice and PaidAllAmount are separate members. Nothing in this class
        /// derives PaidAllAmount from the other two, so they need not agree.
        /// </summary>
        [MessageMember(VideoTagId.PaidCount)]
        public int PaidCount { get; set; }

        [MessageMember(VideoTagId.IsPaid)]
        public bool IsPaid { get; set; }

        [MessageMember(VideoTagId.VideoPrice)]
        public float VideoPrice { get; set; }

        [MessageMember(VideoTagId.PaidAllAmount)]
        public float PaidAllAmount { get; set; }

        /// <summary>
        /// This uses the full type name from Infrastructures.OrderForms, as CourseMessage3 does.
        /// </summary>
        [MessageMember(VideoTagId.CurrencyType)]
        public Alsaren.vCloud.Protocol.Infrastructures.OrderForms.CurrencyType CurrencyType { get; set; }

        [MessageMember(VideoTagId.BrowsedCount)]
        public int BrowsedCount { get; set; }

        [MessageMember(VideoTagId.IsNew)]
        public bool IsNew { get; set; }

        [MessageMember(VideoTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        [MessageMember(VideoTagId.CanUploadDocument)]
        public bool CanUploadDocument { get; set; }

        [MessageMember(VideoTagId.FileName)]
        public string FileName { get; set; }

        [MessageMember(VideoTagId.TeachingDocument)]
        public string TeachingDocument { get; set; }

        /// <summary>
        /// Labels is a list of VideoLabels values, each entry tagged LabelsItem.
        /// </summary>
        [MessageListMember(VideoTagId.Labels, VideoTagId.LabelsItem)]
        public List<VideoLabels> Labels { get; set; }

        [MessageMember(VideoTagId.VideoUrl)]
        public string VideoUrl { get; set; }

        /// <summary>
        /// IsFinished is a plain bool and is false when unset.
        /// </summary>
        [MessageMember(VideoTagId.IsFinished)]
        public bool IsFinished { get; set; }

        public static PaidVideoInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<PaidVideoInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: standardized category.
    /// </summary>
    [MessageClass(VideoTagId.StandardizedCategoryMessage)]
    public class StandardizedCategoryMessage : DictionaryMessage
    {
        /// <summary>
        /// This type declares no tagged members; only its class tag and Convert are defined here.
        /// </summary>
        public static StandardizedCategoryMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StandardizedCategoryMessage>(message);
        }
    }

    /// <summary>
    /// Item: standardized class.
    /// </summary>
    [MessageClass(VideoTagId.StandardizedClassMessage)]
    public class StandardizedClassMessage : DictionaryMessage
    {
        /// <summary>
        /// Like the category item, this type declares no members of its own, and its class tag is
        /// the item tag that PaidVideoInfoMessage.Classes names.
        /// </summary>
        public static StandardizedClassMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StandardizedClassMessage>(message);
        }
    }
}
