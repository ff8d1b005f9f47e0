/*
 * Holds plain result and info records for live meetings, one-to-one chats, training chats and
 * member kicks. Most members are public get/set properties filled in after construction. The
 * classes hold no logic beyond defaulting or parsing the live state. Meeting and chat results
 * carry room ids and stream URLs, and the chat types add a parallel group of terminal-stream
 * fields next to the main stream fields.
 */
using System;
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Result of a meeting request; the state starts as LiveStates.Ready unless another is passed,
    /// and every other member stays at its default until a caller sets it.
    /// </summary>
    public class MeetingRequestResult
    {
        public string RoomId { get; set; }
        public LiveProtocol LiveProtocol { get; set; }
        public LiveStates State { get; set; }
        public int IntegerRoomId { get; set; }
        public int AppId { get; set; }
        public IReadOnlyList<TerminalInfo> TerminalInfos { get; set; }
        public List<MeetingMemberInfo> MeetingMemberInfos { get; set; }

        public MeetingRequestResult(LiveStates state = LiveStates.Ready)
        {
            State = state;
        }
    }

    /// <summary>
    /// Describes one meeting member: operation type, role, room, login source, state, identity,
    /// avatar bytes, user sign, and push and pull stream URLs.
    /// </summary>
    public class MeetingMemberInfo
    {
        public ClientMessageOperationType OperationType { get; set; }
        public MeetingRoleType RoleType { get; set; }
        public string RoomId { get; set; }
        public LoginSource LoginSource { get; set; }
        public LiveStates State { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public byte[] Avatar { get; set; }

        public string UserSign { get; set; }
        public string PushUrl { get; set; }
        public string PullRtmpUrl { get; set; }
        public string PullFlvUrl { get; set; }
        public string PullHlsUrl { get; set; }
    }

    /// <summary>
    /// Result of starting a chat; unlike its other members, State has no setter, so it is fixed by
    /// whichever constructor runs.
    /// </summary>
    public class ChatRequestResult
    {
        public LiveProtocol LiveProtocol { get; set; }
        public LiveStates State { get; }
        public int IntegerRoomId { get; set; }
        public string UserSign { get; set; }
        public string InitiatorPushUrl { get; set; }
        public string RecipientPullUrl { get; set; }

        public string TerminalUrl { get; set; }
        public string CameraUrl { get; set; }
        public int AppId { get; set; }

        public TerminalInfo TerminalInfo { get; set; }
        public int TerminalIntegerRoomId { get; set; }
        public string TerminalRoomId { get; set; }
        public LiveProtocol TerminalLiveProtocol { get; set; }
        public LiveStates TerminalLiveStatus { get; set; }
        public string TerminalUserId { get; set; }
        public string CameraUserId { get; set; }

        /// <summary>
        /// A state as another enum names it (an RTC live result's RtcLiveState), by its name.
        /// </summary>
        public ChatRequestResult(string state) : this((LiveStates)Enum.Parse(typeof(LiveStates), state))
        {
        }

        /// <summary>
        /// The string overload above reaches this constructor through Enum.Parse, which matches
        /// names case-sensitively, also accepts numeric text, and throws for null or for a name
        /// LiveStates lacks; e.g. "Ready" yields LiveStates.Ready.
        /// </summary>
        public ChatRequestResult(LiveStates state = LiveStates.Ready)
        {
            State = state;
        }
    }

    /// <summary>
    /// Live result of a training chat: its state, push and pull URLs per role, and the online
    /// members as a list of strings.
    /// </summary>
    public class TrainingChatLiveResultInfo
    {
        public LiveStates State { get; set; }

        public string InitiatorPushUrl { get; set; }
        public string GuestPullUrl { get; set; }
        public string StudentPullUrl { get; set; }
        public string TeacherPullUrl { get; set; }
        public string GuestTrainingPushUrl { get; set; }
        public List<string> OnlineMemberList { get; set; }
    }

    /// <summary>
    /// Chat initiator details: who started the chat, the room and talking mode, stream URLs, and
    /// the same terminal-stream fields that ChatRequestResult carries.
    /// </summary>
    public class ChatInitiatorInfo
    {
        public LiveProtocol LiveProtocol { get; set; }
        public string Id { get; set; }
        public AccountType SubscriberType { get; set; }
        public string RoomId { get; set; }
        public Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode Mode { get; set; }
        public int IntegerRoomId { get; set; }
        public string UserSign { get; set; }
        public string InitiatorPullUrl { get; set; }
        public string RecipientPushUrl { get; set; }

        public TerminalInfo TerminalInfo { get; set; }
        public string TerminalUrl { get; set; }
        public string CameraUrl { get; set; }
        public FeatureSource FeatureSource { get; set; }
        public int AppId { get; set; }

        public int TerminalIntegerRoomId { get; set; }
        public string TerminalRoomId { get; set; }
        public LiveProtocol TerminalLiveProtocol { get; set; }
        public LiveStates TerminalLiveStatus { get; set; }
        public string TerminalUserId { get; set; }
        public string CameraUserId { get; set; }
    }

    /// <summary>
    /// Training-chat counterpart of ChatInitiatorInfo, adding the initiator's name and the chat
    /// roles of both initiator and recipient.
    /// </summary>
    public class TrainningChatInitiatorInfo
    {
        public string InitiatorId { get; set; }
        public string InitiatorName { get; set; }
        public string RoomId { get; set; }
        public Alsaren.vCloud.Protocol.Messages.Client.LiveTalking.LiveTalkingMode Mode { get; set; }
        public string InitiatorPullUrl { get; set; }
        public string RecipientPushUrl { get; set; }

        public string GuestTrainingPushUrl { get; set; }
        public TrainningRoleTypeInChatting TrainningRoleTypeInChatting { get; set; }
        public TrainningRoleTypeInChatting RecipientTypeInChatting { get; set; }
    }

    /// <summary>
    /// Names the room that a kick applies to.
    /// </summary>
    public class MemberKickInfo
    {
        public string RoomId { get; set; }
        /// <summary>
        ///被踢的用户
        /// </summary>
        public string MemberTobeKicked { get; set; }
    }
}
