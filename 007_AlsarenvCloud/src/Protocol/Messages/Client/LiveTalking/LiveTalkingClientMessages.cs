/*
 * Defines the typed messages of the live-talking tag set. These are the requests the client sends
 * to start, accept, reject, cancel, hang up or end plain and training chats, the notifications and
 * replies it reads back, and two nested item types describing a terminal's live streams.
 * MessageClass binds each class to a LiveTalkingTagId, and MessageMember binds each property to a
 * member tag. Each static Convert turns a received generic Message into its class via
 * DictionaryMessage.ConvertToMessage. Requests derive from ClientRequestMessage, the rest from
 * DictionaryMessage. Nested members and lists point at item tags, so one message can carry a full
 * terminal description or channel list.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    /// <summary>
    /// Notification: accept chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.AcceptChatNotification)]
    public class AcceptChatNotification : DictionaryMessage
    {
        /// <summary>
        /// Names the accepting party under the SubscriberId tag, whereas AcceptChatRequest sends it
        /// under RecipientId; the two tags differ, so code reading one message must not look for
        /// the other tag.
        /// </summary>
        [MessageMember(LiveTalkingTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        public static AcceptChatNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptChatNotification>(message);
        }
    }

    /// <summary>
    /// Request: accept chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.AcceptChatRequest)]
    public class AcceptChatRequest : ClientRequestMessage
    {
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientId)]
        public string RecipientId { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// Here the LoginSource value goes under the Source tag, while CancelStartChatRequest,
        /// HangupRequest, RejectChatRequest and others send the same type under the LoginSource
        /// tag; always set the property the specific class declares.
        /// </summary>
        [MessageMember(LiveTalkingTagId.Source)]
        public LoginSource Source { get; set; }

        /// <summary>
        /// FeatureSource appears under the same tag in StartChatRequest1 and both start-chat
        /// notifications, so the value set when starting can be compared with the one sent on
        /// accept.
        /// </summary>
        [MessageMember(LiveTalkingTagId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        public static AcceptChatRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptChatRequest>(message);
        }
    }

    /// <summary>
    /// Notification: accept trainning chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.AcceptTrainningChatNotification)]
    public class AcceptTrainningChatNotification : DictionaryMessage
    {
        [MessageMember(LiveTalkingTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// Role value of the training chat, using the same enum and the same
        /// TrainningRoleTypeInChatting tag as AcceptTrainningChatRequest and
        /// VerificationTrainingConnectRequest.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TrainningRoleTypeInChatting)]
        public TrainningRoleTypeInChatting TrainningRoleTypeInChatting { get; set; }

        [MessageMember(LiveTalkingTagId.GuestTrainingPullUrl)]
        public string GuestTrainingPullUrl { get; set; }

        /// <summary>
        /// Guest training width and height are carried as strings here, unlike the int
        /// TerminalWidth, TerminalHeight, CameraWidth and CameraHeight members of the item types,
        /// so numeric use needs a parse step.
        /// </summary>
        [MessageMember(LiveTalkingTagId.GuestTrainingWidth)]
        public string GuestTrainingWidth { get; set; }

        [MessageMember(LiveTalkingTagId.GuestTrainingHeight)]
        public string GuestTrainingHeight { get; set; }

        public static AcceptTrainningChatNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptTrainningChatNotification>(message);
        }
    }

    /// <summary>
    /// Request: accept trainning chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.AcceptTrainningChatRequest)]
    public class AcceptTrainningChatRequest : ClientRequestMessage
    {
        /// <summary>
        /// Identifies the accepting side by RecipientId and RecipientName, while the accept
        /// notification reports it as SubscriberId.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RecipientId)]
        public string RecipientId { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientName)]
        public string RecipientName { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.Source)]
        public LoginSource Source { get; set; }

        /// <summary>
        /// Height is declared before width in this class, the reverse of the notification; both are
        /// strings under the same tags as in AcceptTrainningChatNotification.
        /// </summary>
        [MessageMember(LiveTalkingTagId.GuestTrainingHeight)]
        public string GuestTrainingHeight { get; set; }

        [MessageMember(LiveTalkingTagId.GuestTrainingWidth)]
        public string GuestTrainingWidth { get; set; }

        [MessageMember(LiveTalkingTagId.TrainningRoleTypeInChatting)]
        public TrainningRoleTypeInChatting TrainningRoleTypeInChatting { get; set; }

        public static AcceptTrainningChatRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptTrainningChatRequest>(message);
        }
    }

    /// <summary>
    /// Notification: accepted in other device.
    /// </summary>
    [MessageClass(LiveTalkingTagId.AcceptedInOtherDeviceNotification)]
    public class AcceptedInOtherDeviceNotification : DictionaryMessage
    {
        /// <summary>
        /// Has no members: the class tag is the whole content, so the converted object carries no
        /// information beyond its type.
        /// </summary>
        public static AcceptedInOtherDeviceNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptedInOtherDeviceNotification>(message);
        }
    }

    /// <summary>
    /// Notification: cancel start chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.CancelStartChatNotification)]
    public class CancelStartChatNotification : DictionaryMessage
    {
        /// <summary>
        /// Memberless like AcceptedInOtherDeviceNotification; receiving it is the only information
        /// it conveys, and it names no room.
        /// </summary>
        public static CancelStartChatNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelStartChatNotification>(message);
        }
    }

    /// <summary>
    /// Request: cancel start chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.CancelStartChatRequest)]
    public class CancelStartChatRequest : ClientRequestMessage
    {
        /// <summary>
        /// Carries the same RoomId and InitiatorId tags that StartChatRequest1 sends, with the
        /// source under the LoginSource tag rather than Source.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        public static CancelStartChatRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CancelStartChatRequest>(message);
        }
    }

    /// <summary>
    /// Notification: chat connect timeout.
    /// </summary>
    [MessageClass(LiveTalkingTagId.ChatConnectTimeoutNotification)]
    public class ChatConnectTimeoutNotification : DictionaryMessage
    {
        /// <summary>
        /// Only the room identifier is carried, which lets a client tell which of its rooms the
        /// timeout refers to.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        public static ChatConnectTimeoutNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChatConnectTimeoutNotification>(message);
        }
    }

    /// <summary>
    /// Request: create training chat room.
    /// </summary>
    [MessageClass(LiveTalkingTagId.CreateTrainingChatRoomRequest)]
    public class CreateTrainingChatRoomRequest : ClientRequestMessage
    {
        /// <summary>
        /// The sender supplies the room id itself in this request, together with the initiator's id
        /// and display name.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorName)]
        public string InitiatorName { get; set; }

        public static CreateTrainingChatRoomRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateTrainingChatRoomRequest>(message);
        }
    }

    /// <summary>
    /// Request: destroy chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.DestroyChatRequest)]
    public class DestroyChatRequest : ClientRequestMessage
    {
        /// <summary>
        /// Names only the room; no user id or login source is sent.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        public static DestroyChatRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<DestroyChatRequest>(message);
        }
    }

    /// <summary>
    /// Request: get live service url.
    /// </summary>
    [MessageClass(LiveTalkingTagId.GetLiveServiceUrlRequest)]
    public class GetLiveServiceUrlRequest : ClientRequestMessage
    {
        /// <summary>
        /// Memberless request; the GetLiveServiceUrlResult type defined below holds a single Url
        /// string.
        /// </summary>
        public static GetLiveServiceUrlRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveServiceUrlRequest>(message);
        }
    }

    /// <summary>
    /// Reply: get live service url.
    /// </summary>
    [MessageClass(LiveTalkingTagId.GetLiveServiceUrlResult)]
    public class GetLiveServiceUrlResult : DictionaryMessage
    {
        [MessageMember(LiveTalkingTagId.Url)]
        public string Url { get; set; }

        public static GetLiveServiceUrlResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetLiveServiceUrlResult>(message);
        }
    }

    /// <summary>
    /// Request: hangup.
    /// </summary>
    [MessageClass(LiveTalkingTagId.HangupRequest)]
    public class HangupRequest : ClientRequestMessage
    {
        /// <summary>
        /// Identifies the party hanging up under the SubscriberId tag, the same tag the accept and
        /// reject notifications use for the answering side.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(LiveTalkingTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        public static HangupRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<HangupRequest>(message);
        }
    }

    /// <summary>
    /// Reply: live chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.LiveChatResult)]
    public class LiveChatResult : DictionaryMessage
    {
        /// <summary>
        /// State and TerminalLiveStatus share the LiveStates type but have separate tags, so they
        /// can hold different values in one reply.
        /// </summary>
        [MessageMember(LiveTalkingTagId.State)]
        public LiveStates State { get; set; }

        [MessageMember(LiveTalkingTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        /// <summary>
        /// An int room id, separate from the string RoomId members used in requests and
        /// notifications.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TerminalIntegerRoomId)]
        public int TerminalIntegerRoomId { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalLiveStatus)]
        public LiveStates TerminalLiveStatus { get; set; }

        public static LiveChatResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LiveChatResult>(message);
        }
    }

    /// <summary>
    /// live chat result1.
    /// </summary>
    [MessageClass(LiveTalkingTagId.LiveChatResult1)]
    public class LiveChatResult1 : DictionaryMessage
    {
        /// <summary>
        /// Holds every member of LiveChatResult under the same tags and adds a nested terminal
        /// item, an app id, push and pull URLs, an integer room id and a user sign. The nested
        /// member's tag equals TerminalMultiLiveInfoMessage's class tag, which ties the two
        /// together.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TerminalMultiLiveInfoMessage)]
        public TerminalMultiLiveInfoMessage TerminalMultiLiveInfo { get; set; }

        [MessageMember(LiveTalkingTagId.State)]
        public LiveStates State { get; set; }

        [MessageMember(LiveTalkingTagId.AppId)]
        public int AppId { get; set; }

        [MessageMember(LiveTalkingTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalLiveStatus)]
        public LiveStates TerminalLiveStatus { get; set; }

        /// <summary>
        /// This reply pairs InitiatorPushUrl with RecipientPullUrl, the reverse of the
        /// InitiatorPullUrl and RecipientPushUrl pair in StartChatNotification.
        /// </summary>
        [MessageMember(LiveTalkingTagId.InitiatorPushUrl)]
        public string InitiatorPushUrl { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientPullUrl)]
        public string RecipientPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalIntegerRoomId)]
        public int TerminalIntegerRoomId { get; set; }

        /// <summary>
        /// IntegerRoomId and TerminalIntegerRoomId are separate int values under distinct tags,
        /// both present in this reply.
        /// </summary>
        [MessageMember(LiveTalkingTagId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        /// <summary>
        /// UserSign and AppId also appear under the same tags in both start-chat notifications.
        /// </summary>
        [MessageMember(LiveTalkingTagId.UserSign)]
        public string UserSign { get; set; }

        public static LiveChatResult1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LiveChatResult1>(message);
        }
    }

    /// <summary>
    /// Notification: other training member join room.
    /// </summary>
    [MessageClass(LiveTalkingTagId.OtherTrainingMemberJoinRoomNotification)]
    public class OtherTrainingMemberJoinRoomNotification : DictionaryMessage
    {
        /// <summary>
        /// Describes the joining member by pull URL, name and id; its role uses the same enum as
        /// the training requests but under its own OtherTrainingChatRole tag.
        /// </summary>
        [MessageMember(LiveTalkingTagId.OtherRoomMemberPullUrl)]
        public string OtherRoomMemberPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.OtherRoomMemberName)]
        public string OtherRoomMemberName { get; set; }

        [MessageMember(LiveTalkingTagId.OtherRoomMemberId)]
        public string OtherRoomMemberId { get; set; }

        [MessageMember(LiveTalkingTagId.OtherTrainingChatRole)]
        public TrainningRoleTypeInChatting OtherTrainingChatRole { get; set; }

        public static OtherTrainingMemberJoinRoomNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<OtherTrainingMemberJoinRoomNotification>(message);
        }
    }

    /// <summary>
    /// Notification: reject chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.RejectChatNotification)]
    public class RejectChatNotification : DictionaryMessage
    {
        /// <summary>
        /// Same shape and member tags as AcceptChatNotification; only the class tag distinguishes a
        /// rejection from an acceptance.
        /// </summary>
        [MessageMember(LiveTalkingTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        public static RejectChatNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectChatNotification>(message);
        }
    }

    /// <summary>
    /// Request: reject chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.RejectChatRequest)]
    public class RejectChatRequest : ClientRequestMessage
    {
        /// <summary>
        /// Mirrors AcceptChatRequest's RoomId and RecipientId, but sends the source under the
        /// LoginSource tag, not Source, and carries no terminal or feature source.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientId)]
        public string RecipientId { get; set; }

        [MessageMember(LiveTalkingTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        public static RejectChatRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectChatRequest>(message);
        }
    }

    /// <summary>
    /// Item: remote diagnosis terminal info.
    /// </summary>
    [MessageClass(LiveTalkingTagId.RemoteDiagnosisTerminalInfoMessage)]
    public class RemoteDiagnosisTerminalInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Item type nested in both start-chat notifications. It has every member of
        /// TerminalMultiLiveInfoMessage under the same tags plus a string TerminalRoomId, so code
        /// handling one can be adapted to the other member by member.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TerminalUrl)]
        public string TerminalUrl { get; set; }

        [MessageMember(LiveTalkingTagId.CameraUrl)]
        public string CameraUrl { get; set; }

        /// <summary>
        /// String TerminalRoomId and int TerminalIntegerRoomId sit side by side under separate
        /// tags.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TerminalRoomId)]
        public string TerminalRoomId { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalIntegerRoomId)]
        public int TerminalIntegerRoomId { get; set; }

        [MessageMember(LiveTalkingTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(LiveTalkingTagId.State)]
        public LiveStates State { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled { get; set; }

        [MessageMember(LiveTalkingTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled { get; set; }

        [MessageMember(LiveTalkingTagId.IsMergeChannel)]
        public bool IsMergeChannel { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }

        [MessageMember(LiveTalkingTagId.CameraWidth)]
        public int CameraWidth { get; set; }

        [MessageMember(LiveTalkingTagId.CameraHeight)]
        public int CameraHeight { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// IsMultiChannels and PullDataMode travel with the Channels list below under the same tags
        /// as in TerminalMultiLiveInfoMessage.
        /// </summary>
        [MessageMember(LiveTalkingTagId.IsMultiChannels)]
        public bool IsMultiChannels { get; set; }

        [MessageMember(LiveTalkingTagId.PullDataMode)]
        public LiveDataMode PullDataMode { get; set; }

        /// <summary>
        /// The list tag comes from LiveTalkingTagId but the item tag from LiveVideoTagId, and the
        /// element type is LiveChannelInfoMessage from the Alsaren.vCloud.Protocol.Messages.Live
        /// namespace, so channel items are read with that class.
        /// </summary>
        [MessageListMember(LiveTalkingTagId.Channels, LiveVideoTagId.LiveChannelInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.LiveChannelInfoMessage> Channels { get; set; }

        public static RemoteDiagnosisTerminalInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RemoteDiagnosisTerminalInfoMessage>(message);
        }
    }

    /// <summary>
    /// Notification: start chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.StartChatNotification)]
    public class StartChatNotification : DictionaryMessage
    {
        /// <summary>
        /// Carries protocol, app id, string and integer room ids, user sign, mode, feature source,
        /// the initiator-pull and recipient-push URLs, and a nested terminal item.
        /// </summary>
        [MessageMember(LiveTalkingTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(LiveTalkingTagId.AppId)]
        public int AppId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// Mode uses the same LiveTalkingMode type and tag as StartChatRequest1 and
        /// StartTrainningChatRequest.
        /// </summary>
        [MessageMember(LiveTalkingTagId.Mode)]
        public LiveTalkingMode Mode { get; set; }

        [MessageMember(LiveTalkingTagId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(LiveTalkingTagId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        [MessageMember(LiveTalkingTagId.UserSign)]
        public string UserSign { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorPullUrl)]
        public string InitiatorPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientPushUrl)]
        public string RecipientPushUrl { get; set; }

        /// <summary>
        /// The member tag equals RemoteDiagnosisTerminalInfoMessage's class tag, so the nested item
        /// converts into that class.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RemoteDiagnosisTerminalInfoMessage)]
        public RemoteDiagnosisTerminalInfoMessage RemoteDiagnosisTerminalInfo { get; set; }

        public static StartChatNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartChatNotification>(message);
        }
    }

    /// <summary>
    /// start chat notification1.
    /// </summary>
    [MessageClass(LiveTalkingTagId.StartChatNotification1)]
    public class StartChatNotification1 : DictionaryMessage
    {
        /// <summary>
        /// Same members and member tags as StartChatNotification; only the class tag differs, so
        /// the tag on the incoming message decides which Convert applies.
        /// </summary>
        [MessageMember(LiveTalkingTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(LiveTalkingTagId.AppId)]
        public int AppId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.Mode)]
        public LiveTalkingMode Mode { get; set; }

        [MessageMember(LiveTalkingTagId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(LiveTalkingTagId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        [MessageMember(LiveTalkingTagId.UserSign)]
        public string UserSign { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorPullUrl)]
        public string InitiatorPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientPushUrl)]
        public string RecipientPushUrl { get; set; }

        [MessageMember(LiveTalkingTagId.RemoteDiagnosisTerminalInfoMessage)]
        public RemoteDiagnosisTerminalInfoMessage RemoteDiagnosisTerminalInfo { get; set; }

        public static StartChatNotification1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartChatNotification1>(message);
        }
    }

    /// <summary>
    /// start chat request1.
    /// </summary>
    [MessageClass(LiveTalkingTagId.StartChatRequest1)]
    public class StartChatRequest1 : ClientRequestMessage
    {
        /// <summary>
        /// Sends room, initiator, recipient, mode, feature source, terminal, login source and
        /// initiator name; like AcceptChatRequest it puts the login source under the Source tag.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientId)]
        public string RecipientId { get; set; }

        [MessageMember(LiveTalkingTagId.Mode)]
        public LiveTalkingMode Mode { get; set; }

        [MessageMember(LiveTalkingTagId.FeatureSource)]
        public FeatureSource FeatureSource { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(LiveTalkingTagId.Source)]
        public LoginSource Source { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorName)]
        public string InitiatorName { get; set; }

        public static StartChatRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartChatRequest1>(message);
        }
    }

    /// <summary>
    /// Notification: start trainning chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.StartTrainningChatNotification)]
    public class StartTrainningChatNotification : DictionaryMessage
    {
        /// <summary>
        /// Carries the room, the initiator's id, name and pull URL, and the recipient's and guest
        /// training push URLs.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorName)]
        public string InitiatorName { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorPullUrl)]
        public string InitiatorPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientPushUrl)]
        public string RecipientPushUrl { get; set; }

        [MessageMember(LiveTalkingTagId.GuestTrainingPushUrl)]
        public string GuestTrainingPushUrl { get; set; }

        /// <summary>
        /// Two role values of the same enum come under TrainningRoleTypeInChatting and
        /// RecipientTypeInChatting, while StartTrainningChatRequest sends its two roles under
        /// TrainningRoleType and TrainningRecipientRoleType.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TrainningRoleTypeInChatting)]
        public TrainningRoleTypeInChatting TrainningRoleTypeInChatting { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientTypeInChatting)]
        public TrainningRoleTypeInChatting RecipientTypeInChatting { get; set; }

        [MessageMember(LiveTalkingTagId.Mode)]
        public LiveTalkingMode Mode { get; set; }

        public static StartTrainningChatNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartTrainningChatNotification>(message);
        }
    }

    /// <summary>
    /// Request: start trainning chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.StartTrainningChatRequest)]
    public class StartTrainningChatRequest : ClientRequestMessage
    {
        /// <summary>
        /// Unlike StartChatRequest1, this request has no terminal or feature source and sends the
        /// source under the LoginSource tag.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientId)]
        public string RecipientId { get; set; }

        [MessageMember(LiveTalkingTagId.Mode)]
        public LiveTalkingMode Mode { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorName)]
        public string InitiatorName { get; set; }

        /// <summary>
        /// The sender's role and the recipient's role use the same enum under separate tags;
        /// TrainingRoleStartPushNotification reuses the TrainningRecipientRoleType tag.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TrainningRoleType)]
        public TrainningRoleTypeInChatting TrainningRoleType { get; set; }

        [MessageMember(LiveTalkingTagId.TrainningRecipientRoleType)]
        public TrainningRoleTypeInChatting TrainningRecipientRoleType { get; set; }

        public static StartTrainningChatRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartTrainningChatRequest>(message);
        }
    }

    /// <summary>
    /// Request: teacher kick chat member.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TeacherKickChatMemberRequest)]
    public class TeacherKickChatMemberRequest : ClientRequestMessage
    {
        /// <summary>
        /// Names the room and the member to remove by MemberTobeKicked.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.MemberTobeKicked)]
        public string MemberTobeKicked { get; set; }

        /// <summary>
        /// Keyed by the TrainingRoleTypeInChatting tag, which differs from
        /// TrainningRoleTypeInChatting in the accept, start and verification training messages;
        /// TrainningChatHangupRequest uses this same tag.
        /// </summary>
        [MessageMember(LiveTalkingTagId.TrainingRoleTypeInChatting)]
        public TrainningRoleTypeInChatting TrainingRoleTypeInChatting { get; set; }

        public static TeacherKickChatMemberRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TeacherKickChatMemberRequest>(message);
        }
    }

    /// <summary>
    /// Notification: teacher kick off member.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TeacherKickOffMemberNotification)]
    public class TeacherKickOffMemberNotification : DictionaryMessage
    {
        /// <summary>
        /// Repeats the RoomId and MemberTobeKicked tags of TeacherKickChatMemberRequest but carries
        /// no role.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.MemberTobeKicked)]
        public string MemberTobeKicked { get; set; }

        public static TeacherKickOffMemberNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TeacherKickOffMemberNotification>(message);
        }
    }

    /// <summary>
    /// Item: terminal multi live info.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TerminalMultiLiveInfoMessage)]
    public class TerminalMultiLiveInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Item type nested in LiveChatResult1. Its Channels list uses the same list and item tags
        /// as RemoteDiagnosisTerminalInfoMessage, and its sizes are ints.
        /// </summary>
        [MessageMember(LiveTalkingTagId.IsMultiChannels)]
        public bool IsMultiChannels { get; set; }

        [MessageMember(LiveTalkingTagId.PullDataMode)]
        public LiveDataMode PullDataMode { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled { get; set; }

        [MessageMember(LiveTalkingTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled { get; set; }

        [MessageMember(LiveTalkingTagId.IsMergeChannel)]
        public bool IsMergeChannel { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }

        [MessageMember(LiveTalkingTagId.CameraWidth)]
        public int CameraWidth { get; set; }

        [MessageMember(LiveTalkingTagId.CameraHeight)]
        public int CameraHeight { get; set; }

        [MessageListMember(LiveTalkingTagId.Channels, LiveVideoTagId.LiveChannelInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Live.LiveChannelInfoMessage> Channels { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalUrl)]
        public string TerminalUrl { get; set; }

        [MessageMember(LiveTalkingTagId.CameraUrl)]
        public string CameraUrl { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalId)]
        public string TerminalId { get; set; }

        /// <summary>
        /// LiveProtocol, TerminalIntegerRoomId and State reuse the tags of the same members in
        /// LiveChatResult, so the nested item and the outer reply can each hold their own values.
        /// </summary>
        [MessageMember(LiveTalkingTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        [MessageMember(LiveTalkingTagId.TerminalIntegerRoomId)]
        public int TerminalIntegerRoomId { get; set; }

        [MessageMember(LiveTalkingTagId.State)]
        public LiveStates State { get; set; }

        public static TerminalMultiLiveInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TerminalMultiLiveInfoMessage>(message);
        }
    }

    /// <summary>
    /// Request: training chat live cancel.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainingChatLiveCancelRequest)]
    public class TrainingChatLiveCancelRequest : ClientRequestMessage
    {
        /// <summary>
        /// Spelled Training here, while the notification type holding the same RoomId and
        /// InitiatorId members is TrainningChatLiveCancelNotification.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        public static TrainingChatLiveCancelRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingChatLiveCancelRequest>(message);
        }
    }

    /// <summary>
    /// Notification: training role start push.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainingRoleStartPushNotification)]
    public class TrainingRoleStartPushNotification : DictionaryMessage
    {
        /// <summary>
        /// Gives the recipient's id and role together with three URLs: the initiator's push and
        /// pull URLs and a guest training pull URL.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RecipientId)]
        public string RecipientId { get; set; }

        [MessageMember(LiveTalkingTagId.TrainningRecipientRoleType)]
        public TrainningRoleTypeInChatting TrainningRecipientRoleType { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorPushUrl)]
        public string InitiatorPushUrl { get; set; }

        [MessageMember(LiveTalkingTagId.GuestTrainingPullUrl)]
        public string GuestTrainingPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorPullUrl)]
        public string InitiatorPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        public static TrainingRoleStartPushNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingRoleStartPushNotification>(message);
        }
    }

    /// <summary>
    /// Notification: trainning chat hangup.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainningChatHangupNotification)]
    public class TrainningChatHangupNotification : DictionaryMessage
    {
        /// <summary>
        /// Reports the user under UserId, whereas TrainningChatHangupRequest names the same party
        /// under MemberToLeave.
        /// </summary>
        [MessageMember(LiveTalkingTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        public static TrainningChatHangupNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainningChatHangupNotification>(message);
        }
    }

    /// <summary>
    /// Request: trainning chat hangup.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainningChatHangupRequest)]
    public class TrainningChatHangupRequest : ClientRequestMessage
    {
        /// <summary>
        /// Names the room, the leaving member and a role keyed by TrainingRoleTypeInChatting, the
        /// tag TeacherKickChatMemberRequest also uses.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.MemberToLeave)]
        public string MemberToLeave { get; set; }

        [MessageMember(LiveTalkingTagId.TrainingRoleTypeInChatting)]
        public TrainningRoleTypeInChatting TrainingRoleTypeInChatting { get; set; }

        public static TrainningChatHangupRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainningChatHangupRequest>(message);
        }
    }

    /// <summary>
    /// Notification: trainning chat live cancel.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainningChatLiveCancelNotification)]
    public class TrainningChatLiveCancelNotification : DictionaryMessage
    {
        /// <summary>
        /// Holds the same RoomId and InitiatorId tags as TrainingChatLiveCancelRequest and nothing
        /// else.
        /// </summary>
        [MessageMember(LiveTalkingTagId.InitiatorId)]
        public string InitiatorId { get; set; }

        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        public static TrainningChatLiveCancelNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainningChatLiveCancelNotification>(message);
        }
    }

    /// <summary>
    /// Notification: trainning chat live reject.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainningChatLiveRejectNotification)]
    public class TrainningChatLiveRejectNotification : DictionaryMessage
    {
        /// <summary>
        /// Identifies the rejecting side as SubscriberId, while TrainningChatLiveRejectRequest
        /// sends it as RecipientId.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        /// <summary>
        /// IsOnline appears under the same tag in the reject request and in this notification.
        /// </summary>
        [MessageMember(LiveTalkingTagId.IsOnline)]
        public bool IsOnline { get; set; }

        public static TrainningChatLiveRejectNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainningChatLiveRejectNotification>(message);
        }
    }

    /// <summary>
    /// Request: trainning chat live reject.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainningChatLiveRejectRequest)]
    public class TrainningChatLiveRejectRequest : ClientRequestMessage
    {
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.RecipientId)]
        public string RecipientId { get; set; }

        /// <summary>
        /// The source goes under the LoginSource tag, as in RejectChatRequest.
        /// </summary>
        [MessageMember(LiveTalkingTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        [MessageMember(LiveTalkingTagId.IsOnline)]
        public bool IsOnline { get; set; }

        public static TrainningChatLiveRejectRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainningChatLiveRejectRequest>(message);
        }
    }

    /// <summary>
    /// Reply: trainning live chat.
    /// </summary>
    [MessageClass(LiveTalkingTagId.TrainningLiveChatResult)]
    public class TrainningLiveChatResult : DictionaryMessage
    {
        /// <summary>
        /// Unlike the plain chat results, it returns separate pull URLs for guest, student and
        /// teacher, plus the initiator push and guest training push URLs.
        /// </summary>
        [MessageMember(LiveTalkingTagId.State)]
        public LiveStates State { get; set; }

        [MessageMember(LiveTalkingTagId.InitiatorPushUrl)]
        public string InitiatorPushUrl { get; set; }

        [MessageMember(LiveTalkingTagId.GuestPullUrl)]
        public string GuestPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.StudentPullUrl)]
        public string StudentPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.TeacherPullUrl)]
        public string TeacherPullUrl { get; set; }

        [MessageMember(LiveTalkingTagId.GuestTrainingPushUrl)]
        public string GuestTrainingPushUrl { get; set; }

        /// <summary>
        /// A list of plain strings under the OnlineMembersItem item tag, not a list of message
        /// classes. It is typed read-only, so callers cannot add members through this property.
        /// </summary>
        [MessageListMember(LiveTalkingTagId.OnlineMembers, LiveTalkingTagId.OnlineMembersItem)]
        public IReadOnlyList<string> OnlineMembers { get; set; }

        public static TrainningLiveChatResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainningLiveChatResult>(message);
        }
    }

    /// <summary>
    /// Request: verification training connect.
    /// </summary>
    [MessageClass(LiveTalkingTagId.VerificationTrainingConnectRequest)]
    public class VerificationTrainingConnectRequest : ClientRequestMessage
    {
        /// <summary>
        /// Sends room, user and role; the role uses the TrainningRoleTypeInChatting tag like the
        /// accept and start training messages, not the TrainingRoleTypeInChatting tag of the kick
        /// and hangup requests.
        /// </summary>
        [MessageMember(LiveTalkingTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveTalkingTagId.UserId)]
        public string UserId { get; set; }

        [MessageMember(LiveTalkingTagId.TrainningRoleTypeInChatting)]
        public TrainningRoleTypeInChatting TrainningRoleTypeInChatting { get; set; }

        public static VerificationTrainingConnectRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<VerificationTrainingConnectRequest>(message);
        }
    }
}
