/*
 * Declares the live and meeting message shapes the client uses: notifications, one request, one
 * reply, and the item types nested inside them. MessageClass binds each class to a LiveVideoTagId.
 * MessageMember binds each property to a tag; MessageListMember binds a list property to a list
 * tag and a per-item tag. Nested types link to their containers through those tags:
 * LiveChannelInfoMessage to MeetingLiveTerminalInfoMessage.Channels, MeetingMemberInfoMessage to
 * MeetingMemberNotification.Members, and TrainingMeetingMemberInfoMessage and ShareInfoMessage to
 * TrainingMeetingLiveResult. Every class has a static Convert that passes a received Message to
 * DictionaryMessage.ConvertToMessage with its own type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Live
{
    /// <summary>
    /// Notification: accept meeting.
    /// </summary>
    [MessageClass(LiveVideoTagId.AcceptMeetingNotification)]
    public class AcceptMeetingNotification : DictionaryMessage
    {
        /// <summary>
        /// Most notifications in this file carry the room under this same RoomId tag, so one key
        /// names the room whatever the class.
        /// </summary>
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// The PushLiveState tag holds a LiveStates value here, in MeetingMemberInfoMessage and in
        /// TrainingMeetingMemberInfoMessage alike.
        /// </summary>
        [MessageMember(LiveVideoTagId.PushLiveState)]
        public LiveStates PushLiveState { get; set; }

        [MessageMember(LiveVideoTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        /// <summary>
        /// The type argument decides the class of the result. Each class below repeats this line
        /// with its own type, so a copy that keeps another class's type argument returns that other
        /// class.
        /// </summary>
        public static AcceptMeetingNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AcceptMeetingNotification>(message);
        }
    }

    /// <summary>
    /// Notification: chat member heartbeat status.
    /// </summary>
    [MessageClass(LiveVideoTagId.ChatMemberHeartbeatStatusNotification)]
    public class ChatMemberHeartbeatStatusNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveVideoTagId.HeartBeatMemberId)]
        public string HeartBeatMemberId { get; set; }

        /// <summary>
        /// The property, its tag and the enum type all share the name LiveStates. This state goes
        /// under the LiveStates tag, not under the PushLiveState tag used by
        /// AcceptMeetingNotification.
        /// </summary>
        [MessageMember(LiveVideoTagId.LiveStates)]
        public LiveStates LiveStates { get; set; }

        public static ChatMemberHeartbeatStatusNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChatMemberHeartbeatStatusNotification>(message);
        }
    }

    /// <summary>
    /// Notification: chat pending member timeout.
    /// </summary>
    [MessageClass(LiveVideoTagId.ChatPendingMemberTimeoutNotification)]
    public class ChatPendingMemberTimeoutNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// The first tag keys the whole list and the second keys each entry. The entries are plain
        /// strings, so the item tag is the dedicated UserIdsItem rather than a message class tag.
        /// </summary>
        [MessageListMember(LiveVideoTagId.UserIds, LiveVideoTagId.UserIdsItem)]
        public List<string> UserIds { get; set; }

        public static ChatPendingMemberTimeoutNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ChatPendingMemberTimeoutNotification>(message);
        }
    }

    /// <summary>
    /// Notification: hangup.
    /// </summary>
    [MessageClass(LiveVideoTagId.HangupNotification)]
    public class HangupNotification : DictionaryMessage
    {
        /// <summary>
        /// This class declares no members, so its class tag alone identifies the event. Convert
        /// returns an instance holding only what DictionaryMessage itself defines.
        /// </summary>
        public static HangupNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<HangupNotification>(message);
        }
    }

    /// <summary>
    /// Item: live channel info.
    /// </summary>
    [MessageClass(LiveVideoTagId.LiveChannelInfoMessage)]
    public class LiveChannelInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// Describes one channel. This class's MessageClass tag is the same value used as the item
        /// tag of MeetingLiveTerminalInfoMessage.Channels, which ties those list entries to this
        /// class.
        /// </summary>
        [MessageMember(LiveVideoTagId.Name)]
        public string Name { get; set; }

        [MessageMember(LiveVideoTagId.Enable)]
        public bool Enable { get; set; }

        /// <summary>
        /// Width and Height are ints. Being value types, they never read as null and start at 0 on
        /// a new instance.
        /// </summary>
        [MessageMember(LiveVideoTagId.Width)]
        public int Width { get; set; }

        [MessageMember(LiveVideoTagId.Height)]
        public int Height { get; set; }

        [MessageMember(LiveVideoTagId.RtmpUrl)]
        public string RtmpUrl { get; set; }

        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId { get; set; }

        public static LiveChannelInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LiveChannelInfoMessage>(message);
        }
    }

    /// <summary>
    /// Request: live heart rate.
    /// </summary>
    [MessageClass(LiveVideoTagId.LiveHeartRateRequest)]
    public class LiveHeartRateRequest : ClientRequestMessage
    {
        /// <summary>
        /// Unlike the notifications, this class derives from ClientRequestMessage, yet its Convert
        /// still goes through DictionaryMessage.ConvertToMessage.
        /// </summary>
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveVideoTagId.SubscriberId)]
        public string SubscriberId { get; set; }

        public static LiveHeartRateRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LiveHeartRateRequest>(message);
        }
    }

    /// <summary>
    /// Notification: meeting hangup.
    /// </summary>
    [MessageClass(LiveVideoTagId.MeetingHangupNotification)]
    public class MeetingHangupNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId { get; set; }

        /// <summary>
        /// The hangup reason is typed as the LiveStates enum but is keyed by its own HangupReason
        /// tag, not the State tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.HangupReason)]
        public LiveStates HangupReason { get; set; }

        public static MeetingHangupNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<MeetingHangupNotification>(message);
        }
    }

    /// <summary>
    /// Item: meeting live terminal info.
    /// </summary>
    [MessageClass(LiveVideoTagId.MeetingLiveTerminalInfoMessage)]
    public class MeetingLiveTerminalInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// This flag travels next to the Channels list, which holds one LiveChannelInfoMessage per
        /// entry.
        /// </summary>
        [MessageMember(LiveVideoTagId.IsMultiChannels)]
        public bool IsMultiChannels { get; set; }

        /// <summary>
        /// The item tag equals LiveChannelInfoMessage's own MessageClass tag, so each entry maps to
        /// that class.
        /// </summary>
        [MessageListMember(LiveVideoTagId.Channels, LiveVideoTagId.LiveChannelInfoMessage)]
        public List<LiveChannelInfoMessage> Channels { get; set; }

        [MessageMember(LiveVideoTagId.OperationType)]
        public ClientMessageOperationType OperationType { get; set; }

        [MessageMember(LiveVideoTagId.IsMergeChannel)]
        public bool IsMergeChannel { get; set; }

        [MessageMember(LiveVideoTagId.LiveProtocol)]
        public LiveProtocol LiveProtocol { get; set; }

        /// <summary>
        /// The room has an integer id here, and TerminalIntegerRoomId below is a second integer id
        /// kept under a separate tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        [MessageMember(LiveVideoTagId.TerminalIntegerRoomId)]
        public int TerminalIntegerRoomId { get; set; }

        [MessageMember(LiveVideoTagId.State)]
        public LiveStates State { get; set; }

        /// <summary>
        /// Terminal and camera each get an enable flag plus their own width, height and URL members
        /// under separate tags, so the two sources are described side by side.
        /// </summary>
        [MessageMember(LiveVideoTagId.TerminalLiveEnabled)]
        public bool TerminalLiveEnabled { get; set; }

        [MessageMember(LiveVideoTagId.CameraLiveEnabled)]
        public bool CameraLiveEnabled { get; set; }

        [MessageMember(LiveVideoTagId.TerminalWidth)]
        public int TerminalWidth { get; set; }

        [MessageMember(LiveVideoTagId.TerminalHeight)]
        public int TerminalHeight { get; set; }

        [MessageMember(LiveVideoTagId.TerminalUrl)]
        public string TerminalUrl { get; set; }

        [MessageMember(LiveVideoTagId.CameraWidth)]
        public int CameraWidth { get; set; }

        [MessageMember(LiveVideoTagId.CameraHeight)]
        public int CameraHeight { get; set; }

        [MessageMember(LiveVideoTagId.CameraUrl)]
        public string CameraUrl { get; set; }

        /// <summary>
        /// The same Id tag names the identifier in MeetingMemberInfoMessage, RecipientInfo and
        /// TrainingMeetingMemberInfoMessage too.
        /// </summary>
        [MessageMember(LiveVideoTagId.Id)]
        public string Id { get; set; }

        public static MeetingLiveTerminalInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<MeetingLiveTerminalInfoMessage>(message);
        }
    }

    /// <summary>
    /// Item: meeting member info.
    /// </summary>
    [MessageClass(LiveVideoTagId.MeetingMemberInfoMessage)]
    public class MeetingMemberInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// One member entry as listed in MeetingMemberNotification.Members. Besides identity, it
        /// carries role, login source, operation type and two live states, State and PushLiveState,
        /// under different tags.
        /// </summary>
        [MessageMember(LiveVideoTagId.RoleType)]
        public MeetingRoleType RoleType { get; set; }

        [MessageMember(LiveVideoTagId.OperationType)]
        public ClientMessageOperationType OperationType { get; set; }

        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveVideoTagId.LoginSource)]
        public LoginSource LoginSource { get; set; }

        [MessageMember(LiveVideoTagId.State)]
        public LiveStates State { get; set; }

        [MessageMember(LiveVideoTagId.Id)]
        public string Id { get; set; }

        [MessageMember(LiveVideoTagId.Name)]
        public string Name { get; set; }

        [MessageMember(LiveVideoTagId.DisplayName)]
        public string DisplayName { get; set; }

        /// <summary>
        /// The avatar travels as raw bytes, the only byte array in this file.
        /// </summary>
        [MessageMember(LiveVideoTagId.Avatar)]
        public byte[] Avatar { get; set; }

        [MessageMember(LiveVideoTagId.UserSign)]
        public string UserSign { get; set; }

        /// <summary>
        /// One push URL and three pull URLs, one per pull format in the property names, each under
        /// its own tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.PushUrl)]
        public string PushUrl { get; set; }

        [MessageMember(LiveVideoTagId.PullRtmpUrl)]
        public string PullRtmpUrl { get; set; }

        [MessageMember(LiveVideoTagId.PullFlvUrl)]
        public string PullFlvUrl { get; set; }

        [MessageMember(LiveVideoTagId.PullHlsUrl)]
        public string PullHlsUrl { get; set; }

        [MessageMember(LiveVideoTagId.PushLiveState)]
        public LiveStates PushLiveState { get; set; }

        public static MeetingMemberInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<MeetingMemberInfoMessage>(message);
        }
    }

    /// <summary>
    /// Notification: meeting member.
    /// </summary>
    [MessageClass(LiveVideoTagId.MeetingMemberNotification)]
    public class MeetingMemberNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// The item tag is MeetingMemberInfoMessage, matching that class's MessageClass tag.
        /// </summary>
        [MessageListMember(LiveVideoTagId.Members, LiveVideoTagId.MeetingMemberInfoMessage)]
        public List<MeetingMemberInfoMessage> Members { get; set; }

        public static MeetingMemberNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<MeetingMemberNotification>(message);
        }
    }

    /// <summary>
    /// Notification: mute video user change.
    /// </summary>
    [MessageClass(LiveVideoTagId.MuteVideoUserChangeNotification)]
    public class MuteVideoUserChangeNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// The list is keyed by MuteVideoUsers and each user id string by MuteVideoUsersItem.
        /// </summary>
        [MessageListMember(LiveVideoTagId.MuteVideoUsers, LiveVideoTagId.MuteVideoUsersItem)]
        public List<string> MuteVideoUsers { get; set; }

        public static MuteVideoUserChangeNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<MuteVideoUserChangeNotification>(message);
        }
    }

    /// <summary>
    /// recipient info.
    /// </summary>
    [MessageClass(LiveVideoTagId.RecipientInfo)]
    public class RecipientInfo : DictionaryMessage
    {
        /// <summary>
        /// Holds only an id and a MeetingRoleType. No other class in this file refers to
        /// RecipientInfo's tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.Id)]
        public string Id { get; set; }

        [MessageMember(LiveVideoTagId.RoleType)]
        public MeetingRoleType RoleType { get; set; }

        public static RecipientInfo Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RecipientInfo>(message);
        }
    }

    /// <summary>
    /// Notification: reject meeting.
    /// </summary>
    [MessageClass(LiveVideoTagId.RejectMeetingNotification)]
    public class RejectMeetingNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveVideoTagId.UserId)]
        public string UserId { get; set; }

        public static RejectMeetingNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectMeetingNotification>(message);
        }
    }

    /// <summary>
    /// Item: share info.
    /// </summary>
    [MessageClass(LiveVideoTagId.ShareInfoMessage)]
    public class ShareInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// A sharing snapshot carried as TrainingMeetingLiveResult.ShareInfo under the
        /// ShareInfoMessage tag, which is also this class's own tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.CurrentShareState)]
        public TrainingShareStates CurrentShareState { get; set; }

        [MessageMember(LiveVideoTagId.CurrentMemberId)]
        public string CurrentMemberId { get; set; }

        [MessageMember(LiveVideoTagId.CurrentShareType)]
        public TrainingShareType CurrentShareType { get; set; }

        /// <summary>
        /// The entries are the LiveTerminalInfoMessage type from the Client.Live namespace, written
        /// out in full, while both list tags come from LiveVideoTagId.
        /// </summary>
        [MessageListMember(LiveVideoTagId.LiveTerminals, LiveVideoTagId.LiveTerminalInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Live.LiveTerminalInfoMessage> LiveTerminals { get; set; }

        public static ShareInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<ShareInfoMessage>(message);
        }
    }

    /// <summary>
    /// Notification: terminal room closed.
    /// </summary>
    [MessageClass(LiveVideoTagId.TerminalRoomClosedNotification)]
    public class TerminalRoomClosedNotification : DictionaryMessage
    {
        /// <summary>
        /// Like HangupNotification, this class has no members, so the class tag is the whole
        /// message.
        /// </summary>
        public static TerminalRoomClosedNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TerminalRoomClosedNotification>(message);
        }
    }

    /// <summary>
    /// Notification: terminal state.
    /// </summary>
    [MessageClass(LiveVideoTagId.TerminalStateNotification)]
    public class TerminalStateNotification : DictionaryMessage
    {
        /// <summary>
        /// Carries only a state, under the same State tag that the member and terminal item types
        /// use.
        /// </summary>
        [MessageMember(LiveVideoTagId.State)]
        public LiveStates State { get; set; }

        public static TerminalStateNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TerminalStateNotification>(message);
        }
    }

    /// <summary>
    /// Notification: training meeting changed.
    /// </summary>
    [MessageClass(LiveVideoTagId.TrainingMeetingChangedNotification)]
    public class TrainingMeetingChangedNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        /// <summary>
        /// Uses the same entry type and item tag as TrainingMeetingLiveResult.Members.
        /// </summary>
        [MessageListMember(LiveVideoTagId.Members, LiveVideoTagId.TrainingMeetingMemberInfoMessage)]
        public List<TrainingMeetingMemberInfoMessage> Members { get; set; }

        public static TrainingMeetingChangedNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingMeetingChangedNotification>(message);
        }
    }

    /// <summary>
    /// Reply: training meeting live.
    /// </summary>
    [MessageClass(LiveVideoTagId.TrainingMeetingLiveResult)]
    public class TrainingMeetingLiveResult : DictionaryMessage
    {
        /// <summary>
        /// The reply combines room state, the numeric room id, an app id, the member list, and a
        /// single nested ShareInfoMessage.
        /// </summary>
        [MessageMember(LiveVideoTagId.State)]
        public LiveStates State { get; set; }

        [MessageMember(LiveVideoTagId.IntegerRoomId)]
        public int IntegerRoomId { get; set; }

        [MessageListMember(LiveVideoTagId.Members, LiveVideoTagId.TrainingMeetingMemberInfoMessage)]
        public List<TrainingMeetingMemberInfoMessage> Members { get; set; }

        [MessageMember(LiveVideoTagId.AppId)]
        public int AppId { get; set; }

        /// <summary>
        /// A single nested message is bound with MessageMember, not MessageListMember, and reuses
        /// ShareInfoMessage's class tag as its member tag.
        /// </summary>
        [MessageMember(LiveVideoTagId.ShareInfoMessage)]
        public ShareInfoMessage ShareInfo { get; set; }

        public static TrainingMeetingLiveResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingMeetingLiveResult>(message);
        }
    }

    /// <summary>
    /// Item: training meeting member info.
    /// </summary>
    [MessageClass(LiveVideoTagId.TrainingMeetingMemberInfoMessage)]
    public class TrainingMeetingMemberInfoMessage : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.OperationType)]
        public ClientMessageOperationType OperationType { get; set; }

        [MessageMember(LiveVideoTagId.Id)]
        public string Id { get; set; }

        [MessageMember(LiveVideoTagId.Name)]
        public string Name { get; set; }

        [MessageMember(LiveVideoTagId.UserSign)]
        public string UserSign { get; set; }

        /// <summary>
        /// Here the RoleType tag holds a TrainningRoleTypeInChatting, while
        /// MeetingMemberInfoMessage puts a MeetingRoleType under the same tag, so the value type
        /// behind that tag depends on the class.
        /// </summary>
        [MessageMember(LiveVideoTagId.RoleType)]
        public TrainningRoleTypeInChatting RoleType { get; set; }

        [MessageMember(LiveVideoTagId.PushLiveState)]
        public LiveStates PushLiveState { get; set; }

        /// <summary>
        /// This is the one member keyed by TrainingTagId rather than LiveVideoTagId. Its type comes
        /// from the Education.MicroClass namespace.
        /// </summary>
        [MessageMember(TrainingTagId.TrainingTerminalStatesMessage)]
        public Alsaren.vCloud.Protocol.Messages.Client.Education.MicroClass.TrainingTerminalStatesMessage TrainingTerminalStatesMessage { get; set; }

        public static TrainingMeetingMemberInfoMessage Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingMeetingMemberInfoMessage>(message);
        }
    }

    /// <summary>
    /// Notification: training meeting share view.
    /// </summary>
    [MessageClass(LiveVideoTagId.TrainingMeetingShareViewNotification)]
    public class TrainingMeetingShareViewNotification : DictionaryMessage
    {
        /// <summary>
        /// Describes a share-view change: who is sharing (MemberId, MemberName, RoleType), what is
        /// shared (ShareType), the resulting ShareStates, and a terminal list.
        /// </summary>
        [MessageMember(LiveVideoTagId.RoomId)]
        public string RoomId { get; set; }

        [MessageMember(LiveVideoTagId.ShareStates)]
        public TrainingShareStates ShareStates { get; set; }

        [MessageMember(LiveVideoTagId.MemberId)]
        public string MemberId { get; set; }

        [MessageMember(LiveVideoTagId.MemberName)]
        public string MemberName { get; set; }

        [MessageMember(LiveVideoTagId.ShareType)]
        public TrainingShareType ShareType { get; set; }

        [MessageMember(LiveVideoTagId.RoleType)]
        public TrainningRoleTypeInChatting RoleType { get; set; }

        /// <summary>
        /// Uses the same list tags and entry type as ShareInfoMessage.LiveTerminals.
        /// </summary>
        [MessageListMember(LiveVideoTagId.LiveTerminals, LiveVideoTagId.LiveTerminalInfoMessage)]
        public List<Alsaren.vCloud.Protocol.Messages.Client.Live.LiveTerminalInfoMessage> LiveTerminals { get; set; }

        public static TrainingMeetingShareViewNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<TrainingMeetingShareViewNotification>(message);
        }
    }
}
