/*
 * LiveMeeting is the client side of video consultation meetings over a ClientLeaf connection.
 * Incoming leaf messages are tried against each known notification type and re-raised as typed
 * events. Outgoing calls (start, cancel, invite, accept, reject, exit, destroy, emergency
 * consultation and video open/mute) build a request, send it on the same leaf and map the reply
 * into a MeetingRequestResult, a bool or a result object. Initialize must run first, because every
 * request method reads the account id, leaf, login source and configuration manager it stores, and
 * Dispose clears the leaf those methods call. The client configuration's single-login settings
 * decide whether starting and exiting use the independent-conversation requests or the plain
 * meeting requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

using System.Threading.Tasks;
using Alsaren.vCloud.Protocol.Messages.Client.RemoteDiagnosis;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Implements ILiveMeeting. Its state is the fields filled by Initialize plus IsMeeting, which
    /// CancelStartMeetingCall reads and ExitMeeting may clear. Most request methods signal a
    /// missing or unconvertible reply with a LiveStates.NotExisted result rather than an exception.
    /// </summary>
    internal class LiveMeeting : ILiveMeeting
    {
        public MeetingRoleType CurrentRoleType { get; set; }

        /// <summary>
        /// Nothing in this class sets this to true, so its value comes from callers.
        /// CancelStartMeetingCall derives ForceClosed from it, and ExitMeeting resets it to false
        /// only when it reaches its final fallback return.
        /// </summary>
        public bool IsMeeting { get; set; }

        #region Event
        /// <summary>
        /// Each event here is raised from OnMessageArrived when the matching notification converts
        /// from an incoming message. AcceptMeetingNotificationArrived can also be raised directly
        /// through AcceptMeeting(AcceptMeetingNotification), with no network traffic.
        /// </summary>
        public event EventHandler<MeetingMemberNotification> MeetingMemberNotificationArrived;
        public event EventHandler<StartMeetingNotification> StartMeetingNotificationArrived;
        public event EventHandler<CancelStartMeetingNotification> CancelStartMeetingNotificationArrived;
        public event EventHandler<AcceptMeetingNotification> AcceptMeetingNotificationArrived;
        public event EventHandler<RejectMeetingNotification> RejectMeetingNotificationArrived;
        public event EventHandler<ChatPendingMemberTimeoutNotification> ChatPendingMemberTimeoutNotificationArrived;
        public event EventHandler<ChatMemberHeartbeatStatusNotification> ChatMemberHeartbeatStatusNotificationArrived;
        public event EventHandler<MeetingHangupNotification> MeetingHangupNotificationArrived;
        public event EventHandler<MuteVideoUserChangeNotification> MuteVideoUserChangeNotificationArrived;

        /// <summary>
        /// The three emergency consultation events are raised like the others, but their dispatch
        /// writes no log line first.
        /// </summary>
        public event EventHandler<StartEmergencyConsultationNotification> StartEmergencyConsultationNotificationArrived;
        public event EventHandler<RejectEmergencyConsultationNotification> RejectEmergencyConsultationNotificationArrived;
        public event EventHandler<CancelEmergencyConsultationNotification> CancelEmergencyConsultationNotificationArrived;
        #endregion Event


        /// <summary>
        /// The signed-in account, reused as InitiatorId, RecipientId, UserId or ExpertId depending
        /// on the request. It stays null until Initialize runs.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Stores the account and leaf, resolves the login source and configuration manager through
        /// AppManager, then subscribes to the leaf. Each call adds another subscription, and
        /// Dispose removes only one. Calling this twice without Dispose therefore makes every
        /// notification raise its event twice.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            // The login source is read once here. Later requests use this stored value instead of
            // asking the platform manager again.
            _loginSource = AppManager.Instance.GetManager<IPlatformManager>().LoginSource;
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            // A null leaf only skips the subscription. The request methods still call _clientLeaf
            // directly, so they need a non-null leaf.
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived += OnMessageArrived;
            }
        }

        #region Private
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Used as Source or LoginSource on most requests. RequestConsultationCall sets
        /// LoginSource.Pc directly instead.
        /// </summary>
        private LoginSource _loginSource;

        /// <summary>
        /// C3.0升级需求增加的双登管理器；
        /// </summary>
        private IClientConfigurationManager _clientConfigurationManager;
        /// <summary>
        /// Runs every converter in turn rather than stopping at the first match, so one message
        /// that several converters accept raises each of their events. The order of the checks is
        /// the order in which events fire. Handlers run synchronously inside this method. An
        /// exception from a converter or a handler ends the remaining checks for that message.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            try
            {
                // The null check acts as the type filter here: a non-null result means the message
                // was this notification. The same pattern repeats for every notification below.
                var meetingMemberNotification = MeetingMemberNotification.Convert(e);
                if (meetingMemberNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting MeetingMemberNotification Arrived");
                    // The null-conditional invoke makes a notification with no subscribers a no-op
                    // after logging.
                    MeetingMemberNotificationArrived?.Invoke(this, meetingMemberNotification);
                }
                var startMeetingNotification = StartMeetingNotification.Convert(e);
                if (startMeetingNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting StartMeetingNotification Arrived");
                    StartMeetingNotificationArrived?.Invoke(this, startMeetingNotification);
                }
                var cancelStartMeetingNotification = CancelStartMeetingNotification.Convert(e);
                if (cancelStartMeetingNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting CancelStartMeetingNotification Arrived");
                    CancelStartMeetingNotificationArrived?.Invoke(this, cancelStartMeetingNotification);
                }
                var acceptMeetingNotification = AcceptMeetingNotification.Convert(e);
                if (acceptMeetingNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting AcceptMeetingNotification Arrived");
                    AcceptMeetingNotificationArrived?.Invoke(this, acceptMeetingNotification);
                }
                var rejectMeetingNotification = RejectMeetingNotification.Convert(e);
                if (rejectMeetingNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting RejectMeetingNotification Arrived");
                    RejectMeetingNotificationArrived?.Invoke(this, rejectMeetingNotification);
                }
                var meetingHangupNotification = MeetingHangupNotification.Convert(e);
                if (meetingHangupNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting MeetingHangupNotification Arrived");
                    MeetingHangupNotificationArrived?.Invoke(this, meetingHangupNotification);
                }
                var chatPendingMemberTimeoutNotification = ChatPendingMemberTimeoutNotification.Convert(e);
                if (chatPendingMemberTimeoutNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting ChatPendingMemberTimeoutNotification Arrived");
                    ChatPendingMemberTimeoutNotificationArrived?.Invoke(this, chatPendingMemberTimeoutNotification);
                }

                // The heartbeat and mute-video notifications follow the same convert, log and
                // raise pattern as the meeting notifications above.
                var chatMemberHeartbeatStatusNotification =
                    ChatMemberHeartbeatStatusNotification.Convert(e);
                if (chatMemberHeartbeatStatusNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting ChatMemberHeartbeatStatusNotification Arrived");
                    ChatMemberHeartbeatStatusNotificationArrived?.Invoke(this, chatMemberHeartbeatStatusNotification);
                }
                var muteVideoUserChangeNotification =
                    MuteVideoUserChangeNotification.Convert(e);
                if (muteVideoUserChangeNotification != null)
                {
                    Logger.WriteLineInfo("LiveMeeting MuteVideoUserChangeNotification Arrived");
                    MuteVideoUserChangeNotificationArrived?.Invoke(this, muteVideoUserChangeNotification);
                }

                // From here on, the emergency consultation notifications are raised without a log
                // entry.
                var startEmergencyConsultationNotification =
                    StartEmergencyConsultationNotification.Convert(e);
                if (startEmergencyConsultationNotification != null)
                {
                    StartEmergencyConsultationNotificationArrived?.Invoke(this, startEmergencyConsultationNotification);
                }
                var rejectEmergencyConsultationNotification =
                    RejectEmergencyConsultationNotification.Convert(e);
                if (rejectEmergencyConsultationNotification != null)
                {
                    RejectEmergencyConsultationNotificationArrived?.Invoke(this, rejectEmergencyConsultationNotification);
                }
                var cancelEmergencyConsultationNotification =
                    CancelEmergencyConsultationNotification.Convert(e);
                if(cancelEmergencyConsultationNotification!=null)
                {
                    CancelEmergencyConsultationNotificationArrived?.Invoke(this, cancelEmergencyConsultationNotification);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the leaf's MessageArrived raiser
                // never sees a failure from this handler.
                Logger.WriteLineError(string.Format("LiveMeeting MessageArrived {0}", ex));
            }
        }
        #endregion Private

        #region 视频会诊
        /// <summary>
        /// Starts a video consultation in one of two ways. When single login is on and SingleMode
        /// is not 1, it first sends StartIndependConversationRequest2. A converted reply returns at
        /// once; no reply or an unconvertible one falls through to StartMeetingRequest2 below.
        /// Otherwise only StartMeetingRequest2 is sent. Both paths send Video mode, the
        /// MultidisciplinaryDiscussion feature and LoginSource.Pc. If both fail, the result is
        /// NotExisted.
        /// </summary>
        public MeetingRequestResult RequestConsultationCall(string chatTableId, List<RecipientInfo> recipientInfos,
            List<string> terminalIds, string initiatorName, string consultationId)
        {
            //双登服务器开启直接用心请求
            if (_clientConfigurationManager.IsSingleLogin && _clientConfigurationManager.SingleMode != 1)
            {
                // Sending, converting and mapping the reply all happen inside this using block,
                // before the request is disposed.
                using (var request = MessagePool.GetMessage<StartIndependConversationRequest2>())
                {
                    request.RoomId = chatTableId;
                    request.InitiatorId = _accountId;
                    request.InitiatorName = initiatorName;
                    request.Mode = LiveTalkingMode.Video;
                    request.FeatureSource = FeatureSource.MultidisciplinaryDiscussion;
                    request.Source = LoginSource.Pc;
                    // Only the first terminal id is sent on this path, and the recipient list is
                    // not sent at all. An empty list gives a null TerminalId, while a null list
                    // makes FirstOrDefault throw ArgumentNullException, which nothing here
                    // catches.
                    request.TerminalId = terminalIds.FirstOrDefault();
                    request.ConsulationRecordId = consultationId;
                    request.ClientLanguage = GetCurrentLanguage();
                    // Send blocks until a reply arrives. A null reply skips the mapping and falls
                    // through to the meeting request.
                    var resultMessage = _clientLeaf.Send(request);
                    if (resultMessage != null)
                    {
                        var startMeetingResult = MeetingResult.Convert(resultMessage);
                        if (startMeetingResult != null)
                        {
                            // Copies each server member field by field into the client-side
                            // MeetingMemberInfo.
                            var memberInfos = new List<MeetingMemberInfo>();
                            foreach (var member in startMeetingResult.Members)
                            {
                                var memberInfo = new MeetingMemberInfo
                                {
                                    OperationType = member.OperationType,
                                    RoleType = member.RoleType,
                                    RoomId = member.RoomId,
                                    LoginSource = member.LoginSource,
                                    State = member.State,
                                    Id = member.Id,
                                    Name = member.Name,
                                    DisplayName = member.DisplayName,
                                    Avatar = member.Avatar,
                                    UserSign = member.UserSign,
                                    PushUrl = member.PushUrl,
                                    PullRtmpUrl = member.PullRtmpUrl,
                                    PullFlvUrl = member.PullFlvUrl,
                                    PullHlsUrl = member.PullHlsUrl
                                };
                                memberInfos.Add(memberInfo);
                            }
                            // Builds one TerminalInfo per live terminal. Multi-channel terminals
                            // take their stream data from their Channels list, and single-channel
                            // terminals from their own flat fields.
                            var terminals = new List<TerminalInfo>();
                            foreach (var liveTerminal in startMeetingResult.LiveTerminals)
                            {
                                if (liveTerminal.IsMultiChannels)
                                {
                                    // The channel named "Main" is chosen if any channel has that
                                    // exact name, otherwise the first channel. For example,
                                    // channels named Main and Cam give Main as the terminal
                                    // channel.
                                    var terminalChannel = liveTerminal.Channels.Select(f => f.Name)
                                          .Contains("Main")
                                    ? liveTerminal.Channels.FirstOrDefault(f => f.Name == "Main")
                                    : liveTerminal.Channels.FirstOrDefault();
                                    // The camera channel is chosen purely by position as the
                                    // second entry, whatever the names are. With fewer than two
                                    // channels it is null, and the camera fields below fall back
                                    // to false, 0, 0 and null.
                                    var cameraChannel =
                                      (liveTerminal.Channels.Count > 1
                                          ? liveTerminal.Channels[1]
                                          : null);
                                    // With an empty Channels list both picks are null and this
                                    // terminal is left out of the result entirely.
                                    if (terminalChannel != null)
                                    {
                                        // On this path the terminal Id is taken from the main
                                        // channel's UserId as is. The meeting-request path below
                                        // falls back to the terminal's own Id when that value is
                                        // null or empty.
                                        var terminal = new TerminalInfo
                                        {
                                            IsMultiChannels = liveTerminal.IsMultiChannels,
                                            OperationType = liveTerminal.OperationType,
                                            TerminalLiveEnabled = terminalChannel.Enable,
                                            CameraLiveEnabled = cameraChannel?.Enable ?? false,
                                            IsMergeChannel = liveTerminal.IsMergeChannel,
                                            TerminalWidth = terminalChannel.Width,
                                            TerminalHeight = terminalChannel.Height,
                                            TerminalUrl = terminalChannel.RtmpUrl,
                                            CameraWidth = cameraChannel?.Width ?? 0,
                                            CameraHeight =
                                              cameraChannel?.Height ?? 0,
                                            CameraUrl = cameraChannel?.RtmpUrl,
                                            TerminalLiveProtocol = liveTerminal.LiveProtocol,
                                            IntegerRoomId = liveTerminal.IntegerRoomId,
                                            TerminalIntegerRoomId = liveTerminal.TerminalIntegerRoomId,
                                            State = liveTerminal.State,
                                            Id = terminalChannel.UserId,
                                            CameraId = cameraChannel?.UserId
                                        };
                                        terminals.Add(terminal);
                                    }

                                }
                                else
                                {
                                    // Single-channel terminals copy the terminal's own width,
                                    // height, URL and enable flags. IsMultiChannels and CameraId
                                    // are not assigned here.
                                    var terminal = new TerminalInfo
                                    {
                                        OperationType = liveTerminal.OperationType,
                                        TerminalLiveEnabled = liveTerminal.TerminalLiveEnabled,
                                        CameraLiveEnabled = liveTerminal.CameraLiveEnabled,
                                        IsMergeChannel = liveTerminal.IsMergeChannel,
                                        TerminalWidth = liveTerminal.TerminalWidth,
                                        TerminalHeight = liveTerminal.TerminalHeight,
                                        TerminalUrl = liveTerminal.TerminalUrl,
                                        CameraWidth = liveTerminal.CameraWidth,
                                        CameraHeight = liveTerminal.CameraHeight,
                                        CameraUrl = liveTerminal.CameraUrl,
                                        TerminalLiveProtocol = liveTerminal.LiveProtocol,
                                        IntegerRoomId = liveTerminal.IntegerRoomId,
                                        TerminalIntegerRoomId = liveTerminal.TerminalIntegerRoomId,
                                        State = liveTerminal.State,
                                        Id = liveTerminal.Id
                                    };
                                    terminals.Add(terminal);
                                }

                            }
                            // The server state is passed to the constructor and also assigned to
                            // the State property, so both carry the same value.
                            return new MeetingRequestResult(startMeetingResult.State)
                            {
                                AppId = startMeetingResult.AppId,
                                RoomId = startMeetingResult.RoomId,
                                LiveProtocol = startMeetingResult.LiveProtocol,
                                State = startMeetingResult.State,
                                IntegerRoomId = startMeetingResult.IntegerRoomId,
                                TerminalInfos = terminals,
                                MeetingMemberInfos = memberInfos
                            };
                        }
                    }
                }
            }
            // Reached when the single-login path does not apply or when it produced no usable
            // reply. This request carries the full recipient list and every terminal id.
            using (var request = MessagePool.GetMessage<StartMeetingRequest2>())
            {
                request.RoomId = chatTableId;
                request.InitiatorId = _accountId;
                request.InitiatorName = initiatorName;
                request.Mode = LiveTalkingMode.Video;
                request.FeatureSource = FeatureSource.MultidisciplinaryDiscussion;
                request.Source = LoginSource.Pc;
                request.RecipientIds = recipientInfos;
                request.TerminalIds = terminalIds;
                request.ConsulationRecordId = consultationId;
                request.ClientLanguage = GetCurrentLanguage();
                var resultMessage = _clientLeaf.Send(request);
                if (resultMessage != null)
                {
                    // Only a reply that converts to MeetingResult is mapped. Anything else ends in
                    // the NotExisted result at the bottom of the method.
                    var startMeetingResult = MeetingResult.Convert(resultMessage);
                    if (startMeetingResult != null)
                    {
                        var memberInfos = new List<MeetingMemberInfo>();
                        foreach (var member in startMeetingResult.Members)
                        {
                            var memberInfo = new MeetingMemberInfo
                            {
                                OperationType = member.OperationType,
                                RoleType = member.RoleType,
                                RoomId = member.RoomId,
                                LoginSource = member.LoginSource,
                                State = member.State,
                                Id = member.Id,
                                Name = member.Name,
                                DisplayName = member.DisplayName,
                                Avatar = member.Avatar,
                                UserSign = member.UserSign,
                                PushUrl = member.PushUrl,
                                PullRtmpUrl = member.PullRtmpUrl,
                                PullFlvUrl = member.PullFlvUrl,
                                PullHlsUrl = member.PullHlsUrl
                            };
                            memberInfos.Add(memberInfo);
                        }
                        {
                            // This extra brace pair only scopes the terminal list and has no
                            // effect on control flow.
                            var terminals = new List<TerminalInfo>();
                            foreach (var liveTerminal in startMeetingResult.LiveTerminals)
                            {
                                if (liveTerminal.IsMultiChannels)
                                {
                                    // The channel choice works as on the independent path: the
                                    // exact "Main" name wins, otherwise the first channel, while
                                    // the camera is always the second entry by position.
                                    var terminalChannel = liveTerminal.Channels.Select(f => f.Name)
                                          .Contains("Main")
                                    ? liveTerminal.Channels.FirstOrDefault(f => f.Name == "Main")
                                    : liveTerminal.Channels.FirstOrDefault();
                                    var cameraChannel =
                                      (liveTerminal.Channels.Count > 1
                                          ? liveTerminal.Channels[1]
                                          : null);
                                    if (terminalChannel != null)
                                    {
                                        // Unlike the independent path, Id falls back to
                                        // liveTerminal.Id when the main channel's UserId is null
                                        // or empty. For example, UserId "" with terminal Id "T1"
                                        // gives Id "T1".
                                        var terminal = new TerminalInfo
                                        {
                                            IsMultiChannels = liveTerminal.IsMultiChannels,
                                            OperationType = liveTerminal.OperationType,
                                            TerminalLiveEnabled = terminalChannel.Enable,
                                            CameraLiveEnabled = cameraChannel?.Enable ?? false,
                                            IsMergeChannel = liveTerminal.IsMergeChannel,
                                            TerminalWidth = terminalChannel.Width,
                                            TerminalHeight = terminalChannel.Height,
                                            TerminalUrl = terminalChannel.RtmpUrl,
                                            CameraWidth = cameraChannel?.Width ?? 0,
                                            CameraHeight =
                                              cameraChannel?.Height ?? 0,
                                            CameraUrl = cameraChannel?.RtmpUrl,
                                            TerminalLiveProtocol = liveTerminal.LiveProtocol,
                                            IntegerRoomId = liveTerminal.IntegerRoomId,
                                            TerminalIntegerRoomId = liveTerminal.TerminalIntegerRoomId,
                                            State = liveTerminal.State,
                                            Id = string.IsNullOrEmpty(terminalChannel.UserId) ? liveTerminal.Id : terminalChannel.UserId,
                                            CameraId = cameraChannel?.UserId
                                        };
                                        terminals.Add(terminal);
                                    }

                                }
                                else
                                {
                                    // Single-channel terminals map the same way as on the
                                    // independent path, again without IsMultiChannels or CameraId.
                                    var terminal = new TerminalInfo
                                    {
                                        OperationType = liveTerminal.OperationType,
                                        TerminalLiveEnabled = liveTerminal.TerminalLiveEnabled,
                                        CameraLiveEnabled = liveTerminal.CameraLiveEnabled,
                                        IsMergeChannel = liveTerminal.IsMergeChannel,
                                        TerminalWidth = liveTerminal.TerminalWidth,
                                        TerminalHeight = liveTerminal.TerminalHeight,
                                        TerminalUrl = liveTerminal.TerminalUrl,
                                        CameraWidth = liveTerminal.CameraWidth,
                                        CameraHeight = liveTerminal.CameraHeight,
                                        CameraUrl = liveTerminal.CameraUrl,
                                        TerminalLiveProtocol = liveTerminal.LiveProtocol,
                                        IntegerRoomId = liveTerminal.IntegerRoomId,
                                        TerminalIntegerRoomId = liveTerminal.TerminalIntegerRoomId,
                                        State = liveTerminal.State,
                                        Id = liveTerminal.Id
                                    };
                                    terminals.Add(terminal);
                                }

                            }
                            return new MeetingRequestResult(startMeetingResult.State)
                            {
                                AppId = startMeetingResult.AppId,
                                RoomId = startMeetingResult.RoomId,
                                LiveProtocol = startMeetingResult.LiveProtocol,
                                State = startMeetingResult.State,
                                IntegerRoomId = startMeetingResult.IntegerRoomId,
                                TerminalInfos = terminals,
                                MeetingMemberInfos = memberInfos
                            };
                        }
                    }
                }
            }

            // This is the failure result for both paths: no reply, or a reply that did not convert
            // to MeetingResult.
            return new MeetingRequestResult(LiveStates.NotExisted);
        }

        /// <summary>
        /// Raises AcceptMeetingNotificationArrived with the given notification and sends nothing.
        /// Subscribers receive it exactly as if OnMessageArrived had converted it from the server.
        /// </summary>
        public void AcceptMeeting(AcceptMeetingNotification acceptMeetingNotification)
        {
            AcceptMeetingNotificationArrived?.Invoke(this, acceptMeetingNotification);
        }

        /// <summary>
        /// Cancels a meeting start that this account initiated. The server's state is returned when
        /// the reply converts, and NotExisted otherwise.
        /// </summary>
        public MeetingRequestResult CancelStartMeetingCall(string roomId)
        {
            using (var request = MessagePool.GetMessage<CancelStartMeetingtRequest>())
            {
                request.RoomId = roomId;
                request.InitiatorId = _accountId;
                // ForceClosed is the inverse of IsMeeting. While IsMeeting is true the request
                // asks for no forced close; when it is false the request asks for a forced close.
                if (IsMeeting)
                {
                    request.ForceClosed = false;
                }
                else
                {
                    request.ForceClosed = true;
                }

                request.LoginSource = _loginSource;
                var resultMessage = _clientLeaf.Send(request);
                if (resultMessage != null)
                {
                    var cancelStartMeetingResult = CancelStartMeetingtResult.Convert(resultMessage);
                    if (cancelStartMeetingResult != null)
                    {
                        return new MeetingRequestResult(cancelStartMeetingResult.State);
                    }
                }
            }
            return new MeetingRequestResult(LiveStates.NotExisted);
        }

        /// <summary>
        /// Invites more recipients into an existing room. Terminals are mapped only from their flat
        /// fields, with no multi-channel handling, and OperationType and TerminalIntegerRoomId are
        /// not copied. There is no catch here, so an exception from Send, or from Select on a null
        /// LiveTerminals or Recipients list, reaches the caller.
        /// </summary>
        public MeetingRequestResult InviteMeetingMember(string roomId, FeatureSource feature,
            List<RecipientInfo> recipientInfos)
        {
            // This request is created with new, while the start requests use
            // MessagePool.GetMessage. It is still disposed at the end of the block.
            using (var request = new InviteMeetingMembersRequest())
            {
                request.InitiatorId = _accountId;
                request.RoomId = roomId;
                request.FeatureSource = feature;
                request.Source = _loginSource;
                request.RecipientIds = recipientInfos;
                request.ClientLanguage = GetCurrentLanguage();
                var resultMessage = _clientLeaf.Send(request);
                if (resultMessage != null)
                {
                    var inviteMemberResult =
                    InviteMeetingMembersResult.Convert(resultMessage);
                    if (inviteMemberResult != null)
                    {
                        return new MeetingRequestResult(inviteMemberResult.State)
                        {
                            TerminalInfos = inviteMemberResult.LiveTerminals.Select(liveTerminal => new TerminalInfo
                            {
                                TerminalLiveEnabled = liveTerminal.TerminalLiveEnabled,
                                CameraLiveEnabled = liveTerminal.CameraLiveEnabled,
                                IsMergeChannel = liveTerminal.IsMergeChannel,
                                TerminalWidth = liveTerminal.TerminalWidth,
                                TerminalHeight = liveTerminal.TerminalHeight,
                                TerminalUrl = liveTerminal.TerminalUrl,
                                CameraWidth = liveTerminal.CameraWidth,
                                CameraHeight = liveTerminal.CameraHeight,
                                CameraUrl = liveTerminal.CameraUrl,
                                TerminalLiveProtocol = liveTerminal.LiveProtocol,
                                IntegerRoomId = liveTerminal.IntegerRoomId,
                                State = liveTerminal.State,
                                Id = liveTerminal.Id
                            }).ToList(),
                            MeetingMemberInfos = inviteMemberResult.Recipients.Select(member => new MeetingMemberInfo
                            {
                                OperationType = member.OperationType,
                                RoleType = member.RoleType,
                                RoomId = member.RoomId,
                                LoginSource = member.LoginSource,
                                State = member.State,
                                Id = member.Id,
                                Name = member.Name,
                                DisplayName = member.DisplayName,
                                Avatar = member.Avatar,
                                UserSign = member.UserSign,
                                PushUrl = member.PushUrl,
                                PullRtmpUrl = member.PullRtmpUrl,
                                PullFlvUrl = member.PullFlvUrl,
                                PullHlsUrl = member.PullHlsUrl
                            }).ToList()
                        };
                    }
                }
            }
            return new MeetingRequestResult(LiveStates.NotExisted);
        }

        /// <summary>
        /// Maps TranslateHelper.CurrentLanguage to the protocol's LanguageType by comparing it with
        /// enum member names. C# string switches compare exactly and case-sensitively, so "English"
        /// gives English, while "english" or any unlisted value gives Unknown.
        /// </summary>
        private LanguageType GetCurrentLanguage()
        {
            switch (TranslateHelper.CurrentLanguage)
            {
                case nameof(LanguageType.Chinese):
                    return LanguageType.Chinese;
                case nameof(LanguageType.English):
                    return LanguageType.English;
                case nameof(LanguageType.Portuguese):
                    return LanguageType.Portuguese;
                case nameof(LanguageType.Romanian):
                    return LanguageType.Romanian;
                default:
                    return LanguageType.Unknown;
            }
        }

        /// <summary>
        /// Leaves a meeting, using the same single-login test as RequestConsultationCall. The
        /// independent path ignores forceClosed and returns Inactived only on a CCR.OK reply. The
        /// meeting path returns whatever state the server sends. A successful return exits before
        /// IsMeeting is reset, so only the fallback path clears it.
        /// </summary>
        public MeetingRequestResult ExitMeeting(string roomId, bool forceClosed, string name = "", string terminalId = "")
        {
            if (_clientConfigurationManager.IsSingleLogin && _clientConfigurationManager.SingleMode != 1)
            {
                using (var request = new ExitIndependConversationRequest())
                {
                    request.RoomId = roomId;
                    request.InitiatorId = _accountId;
                    // name and terminalId default to empty strings and are sent only on the
                    // independent path.
                    request.InitiatorName = name;
                    request.ClientLanguage = this.GetCurrentLanguage();
                    request.Source = this._loginSource;
                    request.TerminalId = terminalId;
                    Message resultMessage = this._clientLeaf.Send(request);
                    if (resultMessage != null)
                    {
                        var result = ResultMessage.Convert(resultMessage);
                        // Only a reply equal to CCR.OK counts as a successful exit. Any other
                        // reply falls through to the fallback below.
                        if (result != null && result == CCR.OK)
                        {
                            return new MeetingRequestResult(LiveStates.Inactived);
                        }
                    }
                }
            }
            else
            {
                using (var request = new ExitMeetingRequest())
                {
                    request.UserId = _accountId;
                    request.RoomId = roomId;
                    // The recipient list holds just this account, so the request names only the
                    // caller as leaving.
                    request.RecipientIds = new List<string> { _accountId };
                    request.LoginSource = _loginSource;
                    request.ForceClosed = forceClosed;
                    request.ClientLanguage = GetCurrentLanguage();
                    var resultMessage = _clientLeaf.Send(request);
                    if (resultMessage != null)
                    {
                        var exitResult = ExitMeetingResult.Convert(resultMessage);
                        if (exitResult != null)
                        {
                            return new MeetingRequestResult(exitResult.State);
                        }
                    }
                }
            }
            // Reached when neither path returned. IsMeeting is cleared before reporting
            // NotExisted.
            IsMeeting = false;
            return new MeetingRequestResult(LiveStates.NotExisted);
        }

        /// <summary>
        /// Accepts an invitation as this account. The caller supplies the initiator, the feature
        /// source and the push live state to report to the server.
        /// </summary>
        public MeetingRequestResult AcceptMeeting(string roomId, FeatureSource featureSource, LiveStates liveStates, string initiatorId)
        {
            using (var request = new AcceptMeetingRequest())
            {
                request.RoomId = roomId;
                request.RecipientId = _accountId;
                request.FeatureSource = featureSource;
                request.InitiatorId = initiatorId;
                request.Source = _loginSource;
                request.PushLiveState = liveStates;
                request.ClientLanguage = GetCurrentLanguage();
                var resultMessage = _clientLeaf.Send(request);
                if (resultMessage != null)
                {
                    var acceptMeetingResult = AcceptMeetingResult.Convert(resultMessage);
                    if (acceptMeetingResult != null)
                    {
                        return new MeetingRequestResult(acceptMeetingResult.State);
                    }
                }
            }
            return new MeetingRequestResult(LiveStates.NotExisted);
        }

        /// <summary>
        /// Sends the rejection and discards any reply, so every normal return is NotExisted whether
        /// or not the server acknowledged. Exceptions from Send are not caught.
        /// </summary>
        public MeetingRequestResult RejectMeeting(string roomId, string initiatorId)
        {
            using (var request = new RejectMeetingRequest())
            {
                request.RoomId = roomId;
                request.RecipientId = _accountId;
                request.InitiatorId = initiatorId;
                request.LoginSource = _loginSource;
                request.ClientLanguage = GetCurrentLanguage();
                _clientLeaf.Send(request);
            }
            return new MeetingRequestResult(LiveStates.NotExisted);
        }

        /// <summary>
        /// Sends the equipment code and both doctors as given, without the stored account id.
        /// Returns the converted result, or null when there is no reply or it does not convert.
        /// Exceptions propagate to the awaiting caller.
        /// </summary>
        public async Task<CreateAndStartEmergencyConsultationResult> CreateAndStartEmergencyConsultationAsync(string equCode, string applyDoctor, string expertDoctor)
        {
            using (var request = new CreateAndStartEmergencyConsultationRequest())
            {
                request.EquCode = equCode;
                request.ApplyDoctor = applyDoctor;
                request.ExpertDoctor = expertDoctor;

                var resultMessage = await _clientLeaf.SendAsync(request);
                if (resultMessage != null)
                {
                    var result = CreateAndStartEmergencyConsultationResult.Convert(resultMessage);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Rejects as this account, which goes into ExpertId. Returns the server's IsSuccess, or
        /// false when there is no reply or it does not convert.
        /// </summary>
        public async Task<bool> RejectEmergencyConsultationAsync(string consultationId,string doctorId)
        {
            using (var request = new RejectEmergencyConsultationRequest())
            {
                request.ConsultationId = consultationId;
                request.ExpertId = _accountId;
                request.DoctorId = doctorId;

                var resultMessage = await _clientLeaf.SendAsync(request);
                if (resultMessage != null)
                {
                    var result = RejectEmergencyConsultationResult.Convert(resultMessage);
                    if (result != null)
                    {
                        return result.IsSuccess;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the rejection, the expert id comes from the caller rather than from the stored
        /// account. Returns false when there is no reply or it does not convert.
        /// </summary>
        public async Task<bool> CancelEmergencyConsulttationAsync(string consultationId, string expertId)
        {
            using (var request = new CancelEmergencyConsultationRequest())
            {
                request.ConsultationId = consultationId;
                request.ExpertId = expertId;

                var resultMessage = await _clientLeaf.SendAsync(request);
                if (resultMessage != null)
                {
                    var result = CancelEmergencyConsultationResult.Convert(resultMessage);
                    if (result != null)
                    {
                        return result.IsSuccess;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Asks the server to open this account's video in the room. Returns true only for a CCR.OK
        /// reply; any other reply, no reply or an exception yields false.
        /// </summary>
        public async Task<bool> OpenVideoUserAsync(string roomId)
        {
            try
            {
                using (var request = new OpenVideoUserRequest())
                {
                    request.RoomId = roomId;
                    request.UserId = _accountId;

                    // This call passes 10000 as SendAsync's second argument. The emergency
                    // consultation requests send without one.
                    var resultMessage = await _clientLeaf.SendAsync(request, 10000);
                    if (resultMessage != null)
                    {
                        var result = ResultMessage.Convert(resultMessage);
                        Logger.WriteLineInfo($"LiveMeeting OpenVideoUserAsync resultMessage:{result}");
                        if (result != null && result == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged at info level and swallowed, so callers only ever see
                // false.
                Logger.WriteLineInfo($"LiveMeeting OpenVideoUserAsync ex:{ex}");
            }
            return false;
        }

        /// <summary>
        /// Mirrors OpenVideoUserAsync with MuteVideoUserRequest, including the 10000 argument, the
        /// CCR.OK check and returning false on any exception.
        /// </summary>
        public async Task<bool> MuteVideoUserAsync(string roomId)
        {
            try
            {
                using (var request = new MuteVideoUserRequest())
                {
                    request.RoomId = roomId;
                    request.UserId = _accountId;

                    var resultMessage = await _clientLeaf.SendAsync(request, 10000);
                    if (resultMessage != null)
                    {
                        var result = ResultMessage.Convert(resultMessage);
                        Logger.WriteLineInfo($"LiveMeeting OpenVideoUserAsync resultMessage:{result}");
                        if (result != null && result == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"LiveMeeting OpenVideoUserAsync ex:{ex}");
            }
            return false;
        }

        /// <summary>
        /// Unsubscribes from the leaf and drops the reference. Event subscribers and the other
        /// fields stay as they are. A second call is harmless because of the null check. Request
        /// methods must not run after this, since they call the cleared leaf.
        /// </summary>
        public void Dispose()
        {
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }
            _clientLeaf = null;
        }

        /// <summary>
        /// Destroys a room on behalf of the given userId, which need not be the stored account. A
        /// null or empty roomId returns NotExisted without sending anything. Otherwise the blocking
        /// Send runs on the thread pool through Task.Run, so the caller's thread is not blocked.
        /// </summary>
        public async Task<MeetingRequestResult> DestroyMeetingRoom(string roomId, string userId)
        {
            try
            {
                if (string.IsNullOrEmpty(roomId))
                {
                    Logger.WriteLineError("MeetingClient chat room id is null while sending destroyed request to server");
                    return new MeetingRequestResult(LiveStates.NotExisted); ;
                }

                // Any exception inside the task, from Send or from reading the converted result,
                // is rethrown at this await and handled by the catch below, which turns it into
                // NotExisted.
                return await Task.Run(() =>
                {
                    using (var request = new DestroyMeetingRoomRequest())
                    {
                        request.RoomId = roomId;
                        request.UserId = userId;
                        var resultMessage = _clientLeaf.Send(request);
                        if (resultMessage != null)
                        {
                            // The reply is read with ExitMeetingResult and its State is returned
                            // directly as the room's resulting state.
                            var result = ExitMeetingResult.Convert(resultMessage);
                            return new MeetingRequestResult(result.State);
                        }
                    }
                    return new MeetingRequestResult(LiveStates.NotExisted);
                });
            }
            catch (Exception ex)
            {
                // The room id and the exception are logged so that a failed destroy can be traced.
                // The caller receives the same NotExisted result as for an empty id.
                Logger.WriteLineError(string.Format("Error happened while sending destroyed room request with room id {0} {1}", roomId, ex));
                return new MeetingRequestResult(LiveStates.NotExisted);
            }
        }
        #endregion 视频会诊
    }
}
