/*
 * Declares the client messages for course and training-meeting work. These cover adding, removing
 * and listing a course's assistants and guests; editing the course notice; creating, entering,
 * sharing in and leaving a training meeting room; reporting member and terminal live states; and
 * listing video categories and course promotion data. Requests derive from ClientRequestMessage,
 * while replies, the notification and list items derive from DictionaryMessage. Every class is a
 * property bag tagged from TrainingTagId, except one member tagged from VideoTagId. Each class's
 * static Convert turns a received Message into that type through
 * DictionaryMessage.ConvertToMessage. Three replies share the UserInfoMessage item class, and the
 * device-state update request nests the two state item classes as single members.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.Education.MicroClass
{
    /// <summary>
    /// Request: add course assistant.
    /// </summary>
    [MessageClass(TrainingTagId.AddCourseAssistantRequest)]
    public class AddCourseAssistantRequest : ClientRequestMessage
    {
        /// <summary>
        /// The add and delete requests for assistants and guests all carry the same pair of tags,
        /// CourseId and UserId. Only their MessageClass tag tells them apart.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// Convert is the same typed one-line wrapper over DictionaryMessage.ConvertToMessage in
        /// every class of this file.
        /// </summary>
        public static AddCourseAssistantRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddCourseAssistantRequest>(message);
        }
    }

    /// <summary>
    /// Reply: add course assistant.
    /// </summary>
    [MessageClass(TrainingTagId.AddCourseAssistantResult)]
    public class AddCourseAssistantResult : DictionaryMessage
    {
        /// <summary>
        /// AddResult shares its tag with AddCourseGuestResult but is typed as
        /// AddCourseAssistantState here.
        /// </summary>
        [MessageMember(TrainingTagId.AddResult)]
        public AddCourseAssistantState AddResult { get; set; }

        public static AddCourseAssistantResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddCourseAssistantResult>(message);
        }
    }

    /// <summary>
    /// Request: add course guest.
    /// </summary>
    [MessageClass(TrainingTagId.AddCourseGuestRequest)]
    public class AddCourseGuestRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        public static AddCourseGuestRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddCourseGuestRequest>(message);
        }
    }

    /// <summary>
    /// Reply: add course guest.
    /// </summary>
    [MessageClass(TrainingTagId.AddCourseGuestResult)]
    public class AddCourseGuestResult : DictionaryMessage
    {
        /// <summary>
        /// The guest reply reads the same AddResult tag as AddCourseGuestState, so a caller must
        /// compare against the enum of the reply it actually holds.
        /// </summary>
        [MessageMember(TrainingTagId.AddResult)]
        public AddCourseGuestState AddResult { get; set; }

        public static AddCourseGuestResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddCourseGuestResult>(message);
        }
    }

    /// <summary>
    /// Reply: change course info.
    /// </summary>
    [MessageClass(TrainingTagId.ChangeCourseInfoSuccess)]
    public class ChangeCourseInfoSuccess : DictionaryMessage
    {
        /// <summary>
        /// IsSuccessed and CredentialCode are independent members, and nothing in this class ties
        /// one to the other.
        /// </summary>
        [MessageMember(TrainingTagId.IsSuccessed)]
        public bool IsSuccessed { get; set; }

        [MessageMember(TrainingTagId.CredentialCode)]
        public string CredentialCode { get; set; }

        public static ChangeCourseInfoSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeCourseInfoSuccess>(message);
        }
    }

    /// <summary>
    /// Request: change course notice.
    /// </summary>
    [MessageClass(TrainingTagId.ChangeCourseNoticeRequest)]
    public class ChangeCourseNoticeRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request and CourseNoticeChangedNotification carry the same two tags, CourseId and
        /// CourseNotice, with the same string types.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        [MessageMember(TrainingTagId.CourseNotice)]
        public string CourseNotice { get; set; }

        public static ChangeCourseNoticeRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChangeCourseNoticeRequest>(message);
        }
    }

    /// <summary>
    /// Notification: course notice changed.
    /// </summary>
    [MessageClass(TrainingTagId.CourseNoticeChangedNotification)]
    public class CourseNoticeChangedNotification : DictionaryMessage
    {
        /// <summary>
        /// Has the same members as ChangeCourseNoticeRequest, but derives from DictionaryMessage
        /// rather than ClientRequestMessage.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        [MessageMember(TrainingTagId.CourseNotice)]
        public string CourseNotice { get; set; }

        public static CourseNoticeChangedNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CourseNoticeChangedNotification>(message);
        }
    }

    /// <summary>
    /// Request: create training meeting room.
    /// </summary>
    [MessageClass(TrainingTagId.CreateTrainingMeetingRoomRequest)]
    public class CreateTrainingMeetingRoomRequest : ClientRequestMessage
    {
        /// <summary>
        /// Creating names the caller under InitiatorId and InitiatorName. Entering, leaving and
        /// sharing use MemberId and MemberName instead.
        /// </summary>
        [MessageMember(TrainingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(TrainingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(TrainingTagId.InitiatorName)]
        public string InitiatorName { get; set; }

        [MessageMember(TrainingTagId.Source)]
        public LoginSource Source { get; set; }

        /// <summary>
        /// RoleType here is TrainningRoleTypeInChatting, the same type and tag used by the enter,
        /// exit and share-view requests.
        /// </summary>
        [MessageMember(TrainingTagId.RoleType)]
        public TrainningRoleTypeInChatting RoleType { get; set; }

        /// <summary>
        /// The create and enter requests both send the caller's PushLiveState, a LiveStates value.
        /// The exit request carries ForceClosed instead.
        /// </summary>
        [MessageMember(TrainingTagId.PushLiveState)]
        public LiveStates PushLiveState { get; set; }

        public static CreateTrainingMeetingRoomRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateTrainingMeetingRoomRequest>(message);
        }
    }

    /// <summary>
    /// Request: delete course assistant.
    /// </summary>
    [MessageClass(TrainingTagId.DeleteCourseAssistantRequest)]
    public class DeleteCourseAssistantRequest : ClientRequestMessage
    {
        /// <summary>
        /// Deleting sends the same CourseId and UserId tags as adding. Only the MessageClass tag
        /// tells add and delete apart.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        public static DeleteCourseAssistantRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteCourseAssistantRequest>(message);
        }
    }

    /// <summary>
    /// Request: delete course guest.
    /// </summary>
    [MessageClass(TrainingTagId.DeleteCourseGuestRequest)]
    public class DeleteCourseGuestRequest : ClientRequestMessage
    {
        /// <summary>
        /// Has the same two tags as DeleteCourseAssistantRequest. The MessageClass tag alone
        /// separates guest deletion from assistant deletion.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        public static DeleteCourseGuestRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DeleteCourseGuestRequest>(message);
        }
    }

    /// <summary>
    /// Request: enter training meeting room.
    /// </summary>
    [MessageClass(TrainingTagId.EnterTrainingMeetingRoomRequest)]
    public class EnterTrainingMeetingRoomRequest : ClientRequestMessage
    {
        /// <summary>
        /// Uses the same RoomId, Source, RoleType and PushLiveState tags as the create request,
        /// with member fields in place of initiator fields.
        /// </summary>
        [MessageMember(TrainingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(TrainingTagId.MemberName)]
        public string MemberName { get; set; }

        /// <summary>
        /// Source is a LoginSource under the Source tag, matching the create and exit requests. The
        /// share-view request uses a separate LoginSource tag.
        /// </summary>
        [MessageMember(TrainingTagId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(TrainingTagId.RoleType)]
        public TrainningRoleTypeInChatting RoleType { get; set; }

        [MessageMember(TrainingTagId.PushLiveState)]
        public LiveStates PushLiveState { get; set; }

        public static EnterTrainingMeetingRoomRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<EnterTrainingMeetingRoomRequest>(message);
        }
    }

    /// <summary>
    /// Request: exit training meeting.
    /// </summary>
    [MessageClass(TrainingTagId.ExitTrainingMeetingRequest)]
    public class ExitTrainingMeetingRequest : ClientRequestMessage
    {
        /// <summary>
        /// Leaving sends the same room, member, source and role tags as entering.
        /// </summary>
        [MessageMember(TrainingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(TrainingTagId.MemberName)]
        public string MemberName { get; set; }

        [MessageMember(TrainingTagId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(TrainingTagId.RoleType)]
        public TrainningRoleTypeInChatting RoleType { get; set; }

        /// <summary>
        /// ForceClosed is the only member the exit request has beyond those of entering. As a bool,
        /// it holds false unless set.
        /// </summary>
        [MessageMember(TrainingTagId.ForceClosed)]
        public bool ForceClosed { get; set; }

        public static ExitTrainingMeetingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ExitTrainingMeetingRequest>(message);
        }
    }

    /// <summary>
    /// Request: find course assistant.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseAssistantRequest)]
    public class FindCourseAssistantRequest : ClientRequestMessage
    {
        /// <summary>
        /// Each course find request carries only CourseId. The assistant, guest, meeting-member and
        /// online-count requests differ only by class tag.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        public static FindCourseAssistantRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseAssistantRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find course assistant.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseAssistantResult)]
    public class FindCourseAssistantResult : DictionaryMessage
    {
        /// <summary>
        /// The assistant, guest and meeting-member replies all use the Users list tag with
        /// UserInfoMessage items, so one item class serves all three.
        /// </summary>
        [MessageListMember(TrainingTagId.Users, TrainingTagId.UserInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Education.MicroClass.UserInfoMessage> Users { get; set; }

        public static FindCourseAssistantResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseAssistantResult>(message);
        }
    }

    /// <summary>
    /// Request: find course guest.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseGuestRequest)]
    public class FindCourseGuestRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        public static FindCourseGuestRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseGuestRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find course guest.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseGuestResult)]
    public class FindCourseGuestResult : DictionaryMessage
    {
        /// <summary>
        /// Uses the same Users list tag and UserInfoMessage item as the assistant reply.
        /// </summary>
        [MessageListMember(TrainingTagId.Users, TrainingTagId.UserInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Education.MicroClass.UserInfoMessage> Users { get; set; }

        public static FindCourseGuestResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseGuestResult>(message);
        }
    }

    /// <summary>
    /// Request: find course meeting members.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseMeetingMembersRequest)]
    public class FindCourseMeetingMembersRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        public static FindCourseMeetingMembersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseMeetingMembersRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find course meeting members.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseMeetingMembersResult)]
    public class FindCourseMeetingMembersResult : DictionaryMessage
    {
        /// <summary>
        /// Meeting members come back as the same UserInfoMessage items, carrying avatar bytes,
        /// names and contact strings.
        /// </summary>
        [MessageListMember(TrainingTagId.Users, TrainingTagId.UserInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Education.MicroClass.UserInfoMessage> Users { get; set; }

        public static FindCourseMeetingMembersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseMeetingMembersResult>(message);
        }
    }

    /// <summary>
    /// Request: find course on line member count.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseOnLineMemberCountRequest)]
    public class FindCourseOnLineMemberCountRequest : ClientRequestMessage
    {
        /// <summary>
        /// The online-count request sends just a course id and gets back a single int rather than a
        /// member list.
        /// </summary>
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        public static FindCourseOnLineMemberCountRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseOnLineMemberCountRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find course on line member count.
    /// </summary>
    [MessageClass(TrainingTagId.FindCourseOnLineMemberCountResult)]
    public class FindCourseOnLineMemberCountResult : DictionaryMessage
    {
        /// <summary>
        /// Count is a single int, not a list of users.
        /// </summary>
        [MessageMember(TrainingTagId.Count)]
        public int Count { get; set; }

        public static FindCourseOnLineMemberCountResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindCourseOnLineMemberCountResult>(message);
        }
    }

    /// <summary>
    /// Request: find valuable secound categories.
    /// </summary>
    [MessageClass(TrainingTagId.FindValuableSecoundCategoriesRequest)]
    public class FindValuableSecoundCategoriesRequest : ClientRequestMessage
    {
        /// <summary>
        /// This request is named FindValuableSecoundCategories, while the category list reply below
        /// is named FindVideoSecoundCategoriesResult. Nothing in this file links the two.
        /// </summary>
        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(TrainingTagId.CategoryId)]
        public string CategoryId { get; set; }

        public static FindValuableSecoundCategoriesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindValuableSecoundCategoriesRequest>(message);
        }
    }

    /// <summary>
    /// Reply: find video secound categories.
    /// </summary>
    [MessageClass(TrainingTagId.FindVideoSecoundCategoriesResult)]
    public class FindVideoSecoundCategoriesResult : DictionaryMessage
    {
        /// <summary>
        /// Items are VideoSecoundCategoryMessage entries, declared at the end of this file, each
        /// with an id, a name and a DateTime CreateTime.
        /// </summary>
        [MessageListMember(TrainingTagId.VideoSecoundCategories, TrainingTagId.VideoSecoundCategoryMessage)]
        public List<VideoSecoundCategoryMessage> VideoSecoundCategories { get; set; }

        public static FindVideoSecoundCategoriesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindVideoSecoundCategoriesResult>(message);
        }
    }

    /// <summary>
    /// Request: find videos by secound category id.
    /// </summary>
    [MessageClass(TrainingTagId.FindVideosBySecoundCategoryIdRequest)]
    public class FindVideosBySecoundCategoryIdRequest : ClientRequestMessage
    {
        /// <summary>
        /// UserId, CategoryId and SecoundCategoryId are sent as three separate strings under
        /// separate tags, together with a nested filter message.
        /// </summary>
        [MessageMember(TrainingTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(TrainingTagId.CategoryId)]
        public string CategoryId { get; set; }

        [MessageMember(TrainingTagId.SecoundCategoryId)]
        public string SecoundCategoryId { get; set; }

        /// <summary>
        /// VideoFilter is a nested FindVideoFilterMessage from the Training.Video namespace. It is
        /// the one member in this file tagged from VideoTagId instead of TrainingTagId.
        /// </summary>
        [MessageMember(VideoTagId.VideoFilter)]
        public Alsaren.vCloud.Protocol.Messages.Client.Training.Video.FindVideoFilterMessage VideoFilter { get; set; }

        public static FindVideosBySecoundCategoryIdRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<FindVideosBySecoundCategoryIdRequest>(message);
        }
    }

    /// <summary>
    /// Request: get course promotion.
    /// </summary>
    [MessageClass(TrainingTagId.GetCoursePromotionRequest)]
    public class GetCoursePromotionRequest : ClientRequestMessage
    {
        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// LanguageType is sent with the course id. The reply returns a link string plus the QR
        /// code and poster as raw byte arrays.
        /// </summary>
        [MessageMember(TrainingTagId.LanguageType)]
        public LanguageType LanguageType { get; set; }

        public static GetCoursePromotionRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetCoursePromotionRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get course promotion.
    /// </summary>
    [MessageClass(TrainingTagId.GetCoursePromotionResult)]
    public class GetCoursePromotionResult : DictionaryMessage
    {
        /// <summary>
        /// CourseLink is a string beside the two image byte arrays.
        /// </summary>
        [MessageMember(TrainingTagId.CourseLink)]
        public string CourseLink { get; set; }

        /// <summary>
        /// QrCodeBytes and PosterBytes are byte[] members, so the reply holds the image content
        /// itself, not a URL to fetch.
        /// </summary>
        [MessageMember(TrainingTagId.QrCodeBytes)]
        public byte[] QrCodeBytes { get; set; }

        [MessageMember(TrainingTagId.PosterBytes)]
        public byte[] PosterBytes { get; set; }

        public static GetCoursePromotionResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetCoursePromotionResult>(message);
        }
    }

    /// <summary>
    /// Request: operate courset meeting members.
    /// </summary>
    [MessageClass(TrainingTagId.OperateCoursetMeetingMembersRequest)]
    public class OperateCoursetMeetingMembersRequest : ClientRequestMessage
    {
        /// <summary>
        /// One MessageOperateType value goes with a whole list of member ids. The reply returns a
        /// single OperateCoursetMeetingState, not one state per id.
        /// </summary>
        [MessageMember(TrainingTagId.OperateType)]
        public MessageOperateType OperateType { get; set; }

        [MessageMember(TrainingTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// The list holds plain strings, each item under the MeetingMemberIdsItem tag, rather than
        /// nested message classes.
        /// </summary>
        [MessageListMember(TrainingTagId.MeetingMemberIds, TrainingTagId.MeetingMemberIdsItem)]
        public List<string> MeetingMemberIds { get; set; }

        public static OperateCoursetMeetingMembersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OperateCoursetMeetingMembersRequest>(message);
        }
    }

    /// <summary>
    /// Reply: operate courset meeting members.
    /// </summary>
    [MessageClass(TrainingTagId.OperateCoursetMeetingMembersResult)]
    public class OperateCoursetMeetingMembersResult : DictionaryMessage
    {
        /// <summary>
        /// State is an OperateCoursetMeetingState enum. If it is never assigned, it holds the
        /// enum's zero value.
        /// </summary>
        [MessageMember(TrainingTagId.State)]
        public OperateCoursetMeetingState State { get; set; }

        public static OperateCoursetMeetingMembersResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OperateCoursetMeetingMembersResult>(message);
        }
    }

    /// <summary>
    /// Request: training meeting share view.
    /// </summary>
    [MessageClass(TrainingTagId.TrainingMeetingShareViewRequest)]
    public class TrainingMeetingShareViewRequest : ClientRequestMessage
    {
        /// <summary>
        /// Joins the share state and share type with the same room, member and role fields as
        /// entering. It adds a TerminalId and puts LoginSource under the LoginSource tag, not the
        /// Source tag the enter request uses.
        /// </summary>
        [MessageMember(TrainingTagId.SetShareStates)]
        public TrainingShareStates SetShareStates { get; set; }

        [MessageMember(TrainingTagId.ShareType)]
        public TrainingShareType ShareType { get; set; }

        [MessageMember(TrainingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(TrainingTagId.MemberName)]
        public string MemberName { get; set; }

        [MessageMember(TrainingTagId.RoleType)]
        public TrainningRoleTypeInChatting RoleType { get; set; }

        [MessageMember(TrainingTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        /// <summary>
        /// TerminalId appears here and in TrainingTerminalStatesMessage, each time under
        /// TrainingTagId.TerminalId.
        /// </summary>
        [MessageMember(TrainingTagId.TerminalId)]
        public string TerminalId { get; set; }

        public static TrainingMeetingShareViewRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingMeetingShareViewRequest>(message);
        }
    }

    /// <summary>
    /// Item: training member states.
    /// </summary>
    [MessageClass(TrainingTagId.TrainingMemberStatesMessage)]
    public class TrainingMemberStatesMessage : DictionaryMessage
    {
        /// <summary>
        /// UpdateTrainingMeetingMemberDeviceStatesRequest nests this item class as one member. It
        /// pairs a MemberId with that member's PushLiveState.
        /// </summary>
        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(TrainingTagId.PushLiveState)]
        public LiveStates PushLiveState { get; set; }

        public static TrainingMemberStatesMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingMemberStatesMessage>(message);
        }
    }

    /// <summary>
    /// Item: training terminal states.
    /// </summary>
    [MessageClass(TrainingTagId.TrainingTerminalStatesMessage)]
    public class TrainingTerminalStatesMessage : DictionaryMessage
    {
        /// <summary>
        /// The terminal item repeats MemberId and adds TerminalId with its own TerminalLiveState,
        /// so member and terminal states travel as separate items.
        /// </summary>
        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(TrainingTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// TerminalLiveState is a LiveStates value, the same enum type as the member item's
        /// PushLiveState.
        /// </summary>
        [MessageMember(TrainingTagId.TerminalLiveState)]
        public LiveStates TerminalLiveState { get; set; }

        public static TrainingTerminalStatesMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingTerminalStatesMessage>(message);
        }
    }

    /// <summary>
    /// Request: update training meeting member device states.
    /// </summary>
    [MessageClass(TrainingTagId.UpdateTrainingMeetingMemberDeviceStatesRequest)]
    public class UpdateTrainingMeetingMemberDeviceStatesRequest : ClientRequestMessage
    {
        /// <summary>
        /// MemberId and RoomId sit at the top level beside the nested items, which each carry a
        /// MemberId of their own.
        /// </summary>
        [MessageMember(TrainingTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(TrainingTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// Each nested state member is tagged with the same TrainingTagId value as its type's
        /// MessageClass. The property name TrainingMemberStateMessage is singular, but its tag is
        /// TrainingMemberStatesMessage.
        /// </summary>
        [MessageMember(TrainingTagId.TrainingMemberStatesMessage)]
        public TrainingMemberStatesMessage TrainingMemberStateMessage { get; set; }

        [MessageMember(TrainingTagId.TrainingTerminalStatesMessage)]
        public TrainingTerminalStatesMessage TrainingTerminalStatesMessage { get; set; }

        public static UpdateTrainingMeetingMemberDeviceStatesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UpdateTrainingMeetingMemberDeviceStatesRequest>(message);
        }
    }

    /// <summary>
    /// Item: user info.
    /// </summary>
    [MessageClass(TrainingTagId.UserInfoMessage)]
    public class UserInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// SmallAvatar is raw bytes, while Name, NickName and FullName are three separate strings
        /// under three tags.
        /// </summary>
        [MessageMember(TrainingTagId.SmallAvatar)]
        public byte[] SmallAvatar { get; set; }

        /// <summary>
        /// Id uses TrainingTagId.Id, the same tag VideoSecoundCategoryMessage uses for its own Id.
        /// </summary>
        [MessageMember(TrainingTagId.Id)]
        public string Id { get; set; }

        [MessageMember(TrainingTagId.Name)]
        public string Name { get; set; }

        [MessageMember(TrainingTagId.NickName)]
        public string NickName { get; set; }

        [MessageMember(TrainingTagId.FullName)]
        public string FullName { get; set; }

        /// <summary>
        /// Phone and Email come with each user in the assistant, guest and meeting-member lists.
        /// </summary>
        [MessageMember(TrainingTagId.Phone)]
        public string Phone { get; set; }

        [MessageMember(TrainingTagId.Email)]
        public string Email { get; set; }

        public static UserInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<UserInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: video secound category.
    /// </summary>
    [MessageClass(TrainingTagId.VideoSecoundCategoryMessage)]
    public class VideoSecoundCategoryMessage : DictionaryMessage
    {
        /// <summary>
        /// Id and Name reuse the tags of UserInfoMessage's Id and Name.
        /// </summary>
        [MessageMember(TrainingTagId.Id)]
        public string Id { get; set; }

        [MessageMember(TrainingTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// CreateTime is a DateTime, the only date-typed member in this file.
        /// </summary>
        [MessageMember(TrainingTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Like every Convert here, this delegates to DictionaryMessage.ConvertToMessage with the
        /// class as type argument and returns its result.
        /// </summary>
        public static VideoSecoundCategoryMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<VideoSecoundCategoryMessage>(message);
        }
    }
}
