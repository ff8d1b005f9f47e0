/*
 * Connects one signed-in account to the server for live calls and training chats, in both
 * directions. Most request methods take a message from MessagePool or create one with new. They
 * fill it with the stored account id and login source and send it synchronously over the main
 * client leaf. They then turn the reply into a ChatRequestResult or TrainingChatLiveResultInfo, or
 * return an Unknown state when the reply is missing or cannot be converted. Pushed server messages
 * go the other way: OnMessageArrived tries every known notification type against each message and
 * raises the matching event with a data object built from it. Initialize must run before any
 * request, and Dispose reverses it; two URLs are cached, the live service URL per instance and the
 * live talking server URL in a static field shared by all instances.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Protocol.Messages.Rtc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Live talking related events and requests
    /// </summary>
    public class LiveTalking : ILiveTalking
    {
        /// <summary>
        /// Account id of the signed-in user, set by Initialize. Outgoing requests use it as the
        /// initiator, recipient, subscriber or leaving member. OnMessageArrived compares it with
        /// the recipient of interactive board notifications and drops those addressed to another
        /// account.
        /// </summary>
        private string _accountId;
        /// <summary>
        /// Main connection: every request goes out through it and every pushed message comes in
        /// through its MessageArrived event. It is null before Initialize and after Dispose, and
        /// any request method that calls Send on it needs it set.
        /// </summary>
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Login source read once from the platform manager in Initialize and copied into most
        /// outgoing requests, so a later change on the platform manager is not seen until
        /// Initialize runs again.
        /// </summary>
        private LoginSource _loginSource;
        /// <summary>
        /// Extra leaf built by CreateLiveTalkingClientLeaf and handed to the caller; it is kept
        /// here only so the next call can close it before building a replacement.
        /// </summary>
        private ClientLeaf _liveTalkingClientLeaf;
        /// <summary>
        /// Static, so a server URL fetched by any instance is reused by every instance until
        /// CreateLiveTalkingClientLeaf clears it while replacing an existing leaf.
        /// </summary>
        private static string _liveTalkingServerUrl;
        /// <summary>
        /// Per-instance cache of the live service URL. CheckLiveProtocolModel and GetLiveServiceUrl
        /// write it and Dispose clears it, so GetLiveServiceUrl only asks the server while it is
        /// null or empty.
        /// </summary>
        private string _liveServiceUrl;

        /// <summary>
        /// Occurred when server told that a chat has been ready, and clients can start to get media data.
        /// </summary>
        public event EventHandler<ChatSubscriberInfo> JoinChatNotifyArrived;

        /// <summary>
        /// Occurred when anybody initiate a chat to this client
        /// </summary>
        public event EventHandler<ChatInitiatorInfo> ChatRequestArrived;

        /// <summary>
        /// Occurred when server told that a chat has been rejected.
        /// </summary>
        public event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;

        /// <summary>
        /// Occurred when terminal connection of webrtc is disconnected
        /// </summary>
        public event EventHandler<string> RtcTerminalLiveDisconnected;

        /// <summary>
        /// Occurred when disconnected with server
        /// </summary>
        public event EventHandler<DisconnectedType> Disconnected;

        /// <summary>
        /// 教学互动板图片到达
        /// </summary>
        public event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;

        /// <summary>
        /// 清除教学互动板图片
        /// </summary>
        public event EventHandler<string> ClearInteractiveBoardArrived;

        /// <summary>
        /// 终端状态改变（开启、关闭摄像头等）通知
        /// </summary>
        public event EventHandler<LiveStates> TerminalStateChanged;

        /// <summary>
        /// 终端会话关闭通知
        /// </summary>
        public event EventHandler<string> TerminalRoomClosed;

        /// <summary>
        /// 开始理论培训接通通知
        /// </summary>
        public event EventHandler<TrainningChatInitiatorInfo> TrainningChatLiveNotificationArrived;

        /// <summary>
        /// 教师踢人通知
        /// </summary>
        public event EventHandler<MemberKickInfo> TrainningMemeberKicked;

        /// <summary>
        /// 理论培训接通中断
        /// </summary>
        public event EventHandler<TrainingChatLiveDisconnectInfo> TrainningChatLiveDisconnect;

        /// <summary>
        /// 学生接受接通
        /// </summary>
        public event EventHandler<TrainingChatRecipientInfo> TrainingAcceptChatNotificationArrived;

        /// <summary>
        /// 学生拒绝接通
        /// </summary>
        public event EventHandler<TrainingChatLiveDisconnectInfo> TrainingRejectChatNotificationArrived;

        /// <summary>
        /// 对方老师上线通知
        /// </summary>
        public event EventHandler<OtherTrainingMemberJoinRoomInfo> OtherTrainingMemberJoined;

        /// <summary>
        /// 心跳通知
        /// </summary>
        public event EventHandler<ChatMemberHearBeatInfo> HeatBeatStatusChanged;

        /// <summary>
        /// 互转直通知
        /// </summary>
        public event EventHandler<TrainingRoleStartPushNotification> TrainingRoleStartPushNotificationArrived;

        /// <summary>
        /// Returns the id stored by Initialize as it stands; null until Initialize runs and
        /// unchanged by Dispose.
        /// </summary>
        public string GetAccountId()
        {
            return _accountId;
        }

        /// <summary>
        /// Asks the server which live protocol model the recipient uses and returns true only when
        /// it is LiveProtocolModel.Plugin. On success, recipientOnline carries the server's online
        /// flag. A null reply, a reply that does not convert, or any exception gives false with
        /// recipientOnline set to null. The call also refreshes the cached live service URL as a
        /// side effect.
        /// </summary>
        public bool CheckLiveProtocolModel(string recipientId, out bool? recipientOnline)
        {
            try
            {
                using (var checkLiveTalkingModeRequest = MessagePool.GetMessage<CheckChatLiveModeRequest>())
                {
                    checkLiveTalkingModeRequest.RecipientId = recipientId;
                    // Send blocks until a reply message or null comes back; the reply is converted
                    // inside the using block, before the request is disposed.
                    var message = _clientLeaf.Send(checkLiveTalkingModeRequest);
                    if (message != null)
                    {
                        var convert = CheckChatLiveModeResult.Convert(message);
                        if (convert != null)
                        {
                            // The LiveUrl from this reply overwrites the cached live service URL,
                            // even with null or empty. A later GetLiveServiceUrl then returns it
                            // without sending its own request, unless the value is null or empty.
                            _liveServiceUrl = convert.LiveUrl;
                            recipientOnline = convert.RecipientOnline;
                            var liveProtocolModel = convert.LiveProtocolModel;
                            Logger.WriteLineInfo(
                                $"Check rtc talking mode recipientId:{recipientId}, url:{_liveServiceUrl},Online:{recipientOnline},Model:{liveProtocolModel}");
                            // Any other model gives false, which looks the same to the caller as a
                            // failed request, except that recipientOnline is set from the reply.
                            return liveProtocolModel == LiveProtocolModel.Plugin;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from Send or Convert are logged and swallowed; control then falls
                // through to the failure result below.
                Logger.WriteLineError($"Check talking mode error:{e}");
            }

            // Reached on a null reply, an unconvertible reply or an exception. The out parameter
            // must be assigned on every path that returns.
            recipientOnline = null;
            return false;
        }

        /// <summary>
        /// Must be called before any request method. It stores the account and leaf, reads the
        /// login source and subscribes OnMessageArrived to the leaf. With a null leaf nothing is
        /// subscribed and later Send calls throw. Calling it twice with the same leaf subscribes
        /// the handler twice, so each notification then raises its event twice.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            // GetManager is asked for the platform manager on each Initialize; the login source is
            // copied once here rather than read per request.
            _loginSource = AppManager.Instance.GetManager<IPlatformManager>().LoginSource;
            if (_clientLeaf != null)
                _clientLeaf.MessageArrived += OnMessageArrived;
        }

        /// <summary>
        /// Occurred when Duplex or LiveTalking message has been arrived.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            // Every message is run through every Convert below in turn, with no else and no early
            // return. Each branch runs only when its Convert returns non-null, so one message
            // could raise several events if more than one Convert accepted it. An exception in any
            // branch skips all later branches for that message and is logged by the catch at the
            // end.
            try
            {
                // On this path a ChatInitiatorInfo is built and ChatRequestArrived is raised for
                // every feature source. The StartChatNotification1 path below raises it only for
                // 理论培训Webrtc.
                var startChatNotification = StartChatNotification.Convert(e);
                if (startChatNotification != null)
                {
                    var liveProtocol = startChatNotification.LiveProtocol;
                    var chatInitiator = new ChatInitiatorInfo
                    {
                        AppId = startChatNotification.AppId,
                        Id = startChatNotification.InitiatorId,
                        RoomId = startChatNotification.RoomId,
                        Mode = startChatNotification.Mode,
                        LiveProtocol = liveProtocol,
                        FeatureSource = startChatNotification.FeatureSource,
                    };

                    // TRtc calls are joined by integer room and user signature. Every other
                    // protocol uses pull and push stream URLs, so only one of the two pairs is
                    // filled in on the event argument.
                    if (liveProtocol == LiveProtocol.TRtc)
                    {
                        chatInitiator.IntegerRoomId = startChatNotification.IntegerRoomId;
                        chatInitiator.UserSign = startChatNotification.UserSign;
                    }
                    else
                    {
                        chatInitiator.InitiatorPullUrl = startChatNotification.InitiatorPullUrl;
                        chatInitiator.RecipientPushUrl = startChatNotification.RecipientPushUrl;
                    }

                    // For 理论培训Webrtc calls, terminal and camera details are copied straight from
                    // RemoteDiagnosisTerminalInfo with no null check. If it is null, the first
                    // access throws, the catch logs it and ChatRequestArrived is not raised for
                    // this message.
                    if (startChatNotification.FeatureSource == FeatureSource.理论培训Webrtc)
                    {
                        chatInitiator.TerminalUrl = startChatNotification.RemoteDiagnosisTerminalInfo.TerminalUrl;
                        chatInitiator.CameraUrl = startChatNotification.RemoteDiagnosisTerminalInfo.CameraUrl;
                        chatInitiator.TerminalRoomId =
                            startChatNotification.RemoteDiagnosisTerminalInfo.TerminalRoomId;
                        chatInitiator.TerminalIntegerRoomId =
                            startChatNotification.RemoteDiagnosisTerminalInfo.TerminalIntegerRoomId;
                        chatInitiator.TerminalLiveProtocol =
                            startChatNotification.RemoteDiagnosisTerminalInfo.LiveProtocol;
                        chatInitiator.TerminalLiveStatus = startChatNotification.RemoteDiagnosisTerminalInfo.State;
                        // This path always uses the single-channel fields as given; it never looks
                        // up named channels, unlike HandleStartNotification1 and RequestChat.
                        chatInitiator.TerminalInfo = new TerminalInfo
                        {
                            TerminalLiveEnabled = startChatNotification.RemoteDiagnosisTerminalInfo.TerminalLiveEnabled,
                            CameraLiveEnabled = startChatNotification.RemoteDiagnosisTerminalInfo.CameraLiveEnabled,
                            IsMergeChannel = startChatNotification.RemoteDiagnosisTerminalInfo.IsMergeChannel,
                            TerminalWidth = startChatNotification.RemoteDiagnosisTerminalInfo.TerminalWidth,
                            TerminalHeight = startChatNotification.RemoteDiagnosisTerminalInfo.TerminalHeight,
                            CameraWidth = startChatNotification.RemoteDiagnosisTerminalInfo.CameraWidth,
                            CameraHeight = startChatNotification.RemoteDiagnosisTerminalInfo.CameraHeight,
                            Id = startChatNotification.RemoteDiagnosisTerminalInfo.TerminalId
                        };
                    }
                    // Handlers run synchronously with this instance as sender, before the log line
                    // below; an exception from a handler skips the log line and every later
                    // branch.
                    ChatRequestArrived?.Invoke(this, chatInitiator);
                    Logger.WriteLineInfo("StartChatNotification handled Id:" + chatInitiator.Id + ",RoomId:" +
                                         chatInitiator.RoomId);
                }

                var startChatNotification1 = StartChatNotification1.Convert(e);
                if (startChatNotification1 != null)
                {
                    // Handled in its own method because this notification may carry terminal data
                    // either as fixed fields or as a list of named channels.
                    HandleStartNotification1(startChatNotification1);
                }

                // An accepted chat is reported through JoinChatNotifyArrived, and the handler
                // receives only the subscriber id and room id.
                var acceptChatNotification = AcceptChatNotification.Convert(e);
                if (acceptChatNotification != null)
                {
                    var chatSubscriber = new ChatSubscriberInfo
                    {
                        Id = acceptChatNotification.SubscriberId,
                        RoomId = acceptChatNotification.RoomId
                    };
                    JoinChatNotifyArrived?.Invoke(this, chatSubscriber);
                    Logger.WriteLineInfo("AcceptChatNotification handled  Id:" + chatSubscriber.Id + ",RoomId:" +
                                         chatSubscriber.RoomId);
                }

                // A rejection carries the same two fields as an acceptance but goes to
                // RejectChatNotifyArrived.
                var rejectChatNotification = RejectChatNotification.Convert(e);
                if (rejectChatNotification != null)
                {
                    var chatSubscriber = new ChatSubscriberInfo
                    {
                        Id = rejectChatNotification.SubscriberId,
                        RoomId = rejectChatNotification.RoomId
                    };
                    RejectChatNotifyArrived?.Invoke(this, chatSubscriber);
                    Logger.WriteLineInfo("RejectChatNotification handled  Id:" + chatSubscriber.Id + ",RoomId:" +
                                         chatSubscriber.RoomId);
                }

                // Only the LiveStates value reaches handlers; the notification's room or terminal
                // identity is not passed on.
                var terminalStateNotification = TerminalStateNotification.Convert(e);
                if (terminalStateNotification != null)
                {
                    TerminalStateChanged?.Invoke(this, terminalStateNotification.State);
                    Logger.WriteLineInfo(
                        $"TerminalStateNotification handled with state {terminalStateNotification.State}");
                }

                // The sender passed on here is the object that raised MessageArrived, not this
                // instance, unlike most other events in this handler. The notification's own
                // fields are not read.
                var hangupNotification = HangupNotification.Convert(e);
                if (hangupNotification != null)
                {
                    Disconnected?.Invoke(sender, DisconnectedType.HangupByOther);
                    Logger.WriteLineInfo($"EndChatNotification handled");
                }

                // A cancel from the initiator is reported as Disconnected with
                // CancelledByInitiator; see OnHandleCancelStartChatNotification.
                var cancelStartChatNotification =
                    CancelStartChatNotification.Convert(e);
                if (cancelStartChatNotification != null)
                {
                    OnHandleCancelStartChatNotification(cancelStartChatNotification);
                }

                var interactNotification = InteractiveBoardNotification.Convert(e);
                // Board notifications addressed to another account are dropped. The event is
                // raised only when RecipientId equals the stored account id, and a null stored id
                // matches only a null RecipientId.
                if (interactNotification != null && interactNotification.RecipientId == _accountId)
                {
                    InteractiveBoardInfoArrived?.Invoke(this,
                        new InteractiveBoardInfo(interactNotification.SubscriberId, interactNotification.RecipientId,
                            interactNotification.ChatSubscriberId, interactNotification.JsonData));
                }

                var interactClearNotification = ClearInteractiveBoardNotification.Convert(e);
                // Uses the same recipient filter as the board data above. Handlers receive only
                // the chat subscriber id, not the sender or the full notification.
                if (interactClearNotification != null && interactClearNotification.RecipientId == _accountId)
                {
                    ClearInteractiveBoardArrived?.Invoke(this, interactClearNotification.ChatSubscriberId);
                }

                // A connect timeout is reported on two events with DisconnectedType.Timeout:
                // Disconnected, and TrainningChatLiveDisconnect with the room id. A subscriber to
                // both sees the timeout twice.
                var chatTimeoutNotification = ChatConnectTimeoutNotification.Convert(e);
                if (chatTimeoutNotification != null)
                {
                    Disconnected?.Invoke(sender, DisconnectedType.Timeout);
                    TrainningChatLiveDisconnect?.Invoke(sender,
                        new TrainingChatLiveDisconnectInfo
                        {
                            DisconnectedType = DisconnectedType.Timeout,
                            RoomId = chatTimeoutNotification.RoomId
                        });
                    Logger.WriteLineInfo($"ChatConnectTimeoutNotification handled");
                }

                // Reported as Disconnected with AcceptedInOtherDeivce. Nothing from the
                // notification itself is passed on.
                var acceptedInOtherDeviceNotification = AcceptedInOtherDeviceNotification.Convert(e);
                if (acceptedInOtherDeviceNotification != null)
                {
                    var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    Disconnected?.Invoke(sender, DisconnectedType.AcceptedInOtherDeivce);
                    Logger.WriteLineInfo($"AcceptInOtherDeviceNotification handled");
                }
                // Training start notifications are mapped field by field into
                // TrainningChatInitiatorInfo by HandleTrainingChatNotification, then logged here.
                var trainningChatLiveNotification = StartTrainningChatNotification.Convert(e);
                if (trainningChatLiveNotification != null)
                {
                    HandleTrainingChatNotification(trainningChatLiveNotification);
                    Logger.WriteLineInfo($"StartTrainningChatNotification handled");
                }

                // A kick is passed on as room id plus the member to be kicked by
                // HandleTeacherKickMemeberNotification.
                var trainingMemeberKickNotification = TeacherKickOffMemberNotification.Convert(e);
                if (trainingMemeberKickNotification != null)
                {
                    HandleTeacherKickMemeberNotification(trainingMemeberKickNotification);
                    Logger.WriteLineInfo($"TeacherKickOffMemberNotification handled");
                }

                // A training hangup becomes TrainningChatLiveDisconnect with HangupByOther, and
                // the notification's UserId becomes SourceUserId.
                var trainningChatLiveDisconnectNotification = TrainningChatHangupNotification.Convert(e);
                if (trainningChatLiveDisconnectNotification != null)
                {
                    var trainningChatLiveDisconnectInfo = new TrainingChatLiveDisconnectInfo
                    {
                        SourceUserId = trainningChatLiveDisconnectNotification.UserId,
                        RoomId = trainningChatLiveDisconnectNotification.RoomId,
                        DisconnectedType = DisconnectedType.HangupByOther
                    };
                    TrainningChatLiveDisconnect?.Invoke(this, trainningChatLiveDisconnectInfo);
                    Logger.WriteLineInfo($"TrainningChatHangupNotification handled");
                }

                // Training acceptance carries the guest training pull URL and size as received.
                // TrainingAcceptChatRequest is where this client sends its own width and height as
                // strings.
                var acceptTrainningChatNotification = AcceptTrainningChatNotification.Convert(e);
                if (acceptTrainningChatNotification != null)
                {
                    var trainningChatRecipientInfo = new TrainingChatRecipientInfo
                    {
                        Id = acceptTrainningChatNotification.SubscriberId,
                        RoomId = acceptTrainningChatNotification.RoomId,
                        TrainningRoleTypeInChatting = acceptTrainningChatNotification.TrainningRoleTypeInChatting,
                        GuestTrainingPullUrl = acceptTrainningChatNotification.GuestTrainingPullUrl,
                        GuestTrainingWidth = acceptTrainningChatNotification.GuestTrainingWidth,
                        GuestTrainingHeight = acceptTrainningChatNotification.GuestTrainingHeight
                    };
                    TrainingAcceptChatNotificationArrived?.Invoke(this, trainningChatRecipientInfo);
                    Logger.WriteLineInfo($"AcceptTrainningChatNotification handled");
                }

                // A training cancel is reported with CancelledByInitiator and the initiator id as
                // SourceUserId. The sender is passed through from MessageArrived rather than this
                // instance.
                var trainningChatLiveCancelNotification = TrainningChatLiveCancelNotification.Convert(e);
                if (trainningChatLiveCancelNotification != null)
                {
                    var trainningChatLiveDisconnectInfo = new TrainingChatLiveDisconnectInfo
                    {
                        SourceUserId = trainningChatLiveCancelNotification.InitiatorId,
                        RoomId = trainningChatLiveCancelNotification.RoomId,
                        DisconnectedType = DisconnectedType.CancelledByInitiator
                    };
                    TrainningChatLiveDisconnect?.Invoke(sender, trainningChatLiveDisconnectInfo);
                    Logger.WriteLineInfo($"TrainningChatLiveCancelNotification handled");
                }

                // A training rejection is split by its IsOnline flag in HandleGuestRejectTraining
                // into two disconnect types.
                var trainningChatLiveRejectNotification = TrainningChatLiveRejectNotification.Convert(e);
                if (trainningChatLiveRejectNotification != null)
                {
                    HandleGuestRejectTraining(trainningChatLiveRejectNotification);
                }

                // Another member joining is mapped into OtherTrainingMemberJoinRoomInfo and
                // raised; nothing is logged for it.
                var otherTrainingMemberJoinRoomNotification =
                    OtherTrainingMemberJoinRoomNotification.Convert(e);
                if (otherTrainingMemberJoinRoomNotification != null)
                {
                    HandleOtherTrainingMemberJoinRoomNotification(otherTrainingMemberJoinRoomNotification);
                }

                // Heartbeat status is forwarded per member by
                // HandleChatMemberHeartBeatNotification, and each one is logged here.
                var chatMemberHeartbeatStatusNotification =
                    ChatMemberHeartbeatStatusNotification.Convert(e);
                if (chatMemberHeartbeatStatusNotification != null)
                {
                    HandleChatMemberHeartBeatNotification(chatMemberHeartbeatStatusNotification);
                    Logger.WriteLineInfo($"ChatMemberHeartbeatStatusNotification handled");
                }

                // The converted notification object itself is passed to handlers, with no separate
                // info type and no log line.
                var trainingRoleStartPushNotification =
                    TrainingRoleStartPushNotification.Convert(e);
                if (trainingRoleStartPushNotification != null)
                {
                    TrainingRoleStartPushNotificationArrived?.Invoke(this, trainingRoleStartPushNotification);
                }
            }
            catch (Exception exception)
            {
                // Errors from any Convert or any handler are logged here rather than propagated
                // back to the leaf that raised MessageArrived.
                Logger.WriteLineError($"LiveTalking MessageArrived {exception}");
            }
        }

        /// <summary>
        /// Handles StartChatNotification1. The initiator info is always built, but
        /// ChatRequestArrived is raised only when FeatureSource is 理论培训Webrtc; for any other
        /// feature source the notification is dropped without an event or log line. Inside that
        /// case, IsMultiChannels decides whether terminal data is read from named channels or from
        /// fixed fields.
        /// </summary>
        private void HandleStartNotification1(StartChatNotification1 startChatNotification)
        {
            var liveProtocol = startChatNotification.LiveProtocol;
            var chatInitiator = new ChatInitiatorInfo
            {
                AppId = startChatNotification.AppId,
                Id = startChatNotification.InitiatorId,
                RoomId = startChatNotification.RoomId,
                Mode = startChatNotification.Mode,
                LiveProtocol = liveProtocol,
                FeatureSource = startChatNotification.FeatureSource,
            };

            // Same protocol split as in OnMessageArrived: TRtc fills the integer room and user
            // signature, and every other protocol fills the two stream URLs.
            if (liveProtocol == LiveProtocol.TRtc)
            {
                chatInitiator.IntegerRoomId = startChatNotification.IntegerRoomId;
                chatInitiator.UserSign = startChatNotification.UserSign;
            }
            else
            {
                chatInitiator.InitiatorPullUrl = startChatNotification.InitiatorPullUrl;
                chatInitiator.RecipientPushUrl = startChatNotification.RecipientPushUrl;
            }

            if (startChatNotification.FeatureSource == FeatureSource.理论培训Webrtc)
            {
                TerminalInfo terminalInfo = null;

                var remoteDiagnosisTerminalMultiLiveInfo = startChatNotification.RemoteDiagnosisTerminalInfo;
                // IsMultiChannels is false when terminal info is absent, so a null terminal info
                // picks neither layout below and no terminal field is set.
                var isMultiChannels = remoteDiagnosisTerminalMultiLiveInfo != null &&
                                      remoteDiagnosisTerminalMultiLiveInfo.IsMultiChannels;

                // Channels are matched by Name against the enum member's ToString(). A missing
                // list or no matching name gives null, which the code below reads as that channel
                // being off. If several channels share a name, only the first is used.
                var terminalPullUrl =
                    remoteDiagnosisTerminalMultiLiveInfo?.Channels?.FirstOrDefault(c =>
                        c.Name == LiveChannelCategory.终端.ToString());
                var cameraPullUrl =
                    remoteDiagnosisTerminalMultiLiveInfo?.Channels?.FirstOrDefault(c =>
                        c.Name == LiveChannelCategory.摄像头.ToString());
                if (remoteDiagnosisTerminalMultiLiveInfo != null)
                {
                    if (isMultiChannels)
                    {
                        // Multi-channel layout: a channel's presence alone decides whether it is
                        // enabled, and IsMergeChannel is true when PullDataMode is
                        // 终端和摄像头混合成1路RTMP. Example: Channels holding only a 终端 channel of 1920 by
                        // 1080 gives TerminalLiveEnabled true, width 1920 and height 1080,
                        // CameraLiveEnabled false, and camera width and height 0.
                        terminalInfo = new TerminalInfo
                        {
                            TerminalLiveEnabled = terminalPullUrl != null,
                            CameraLiveEnabled = cameraPullUrl != null,
                            IsMergeChannel =
                                remoteDiagnosisTerminalMultiLiveInfo.PullDataMode ==
                                LiveDataMode.终端和摄像头混合成1路RTMP,
                            TerminalWidth = terminalPullUrl == null ? 0 : terminalPullUrl.Width,
                            TerminalHeight = terminalPullUrl == null ? 0 : terminalPullUrl.Height,
                            CameraWidth = cameraPullUrl == null ? 0 : cameraPullUrl.Width,
                            CameraHeight = cameraPullUrl == null ? 0 : cameraPullUrl.Height,
                            Id = remoteDiagnosisTerminalMultiLiveInfo.TerminalId
                        };
                    }
                    else
                    {
                        // Single-channel layout: the enabled flags, merge flag, sizes and terminal
                        // id are copied from the fixed fields unchanged.
                        terminalInfo = new TerminalInfo
                        {
                            TerminalLiveEnabled = remoteDiagnosisTerminalMultiLiveInfo.TerminalLiveEnabled,
                            CameraLiveEnabled = remoteDiagnosisTerminalMultiLiveInfo.CameraLiveEnabled,
                            IsMergeChannel = remoteDiagnosisTerminalMultiLiveInfo.IsMergeChannel,
                            TerminalWidth = remoteDiagnosisTerminalMultiLiveInfo.TerminalWidth,
                            TerminalHeight = remoteDiagnosisTerminalMultiLiveInfo.TerminalHeight,
                            CameraWidth = remoteDiagnosisTerminalMultiLiveInfo.CameraWidth,
                            CameraHeight = remoteDiagnosisTerminalMultiLiveInfo.CameraHeight,
                            Id = remoteDiagnosisTerminalMultiLiveInfo.TerminalId
                        };
                    }

                    // With multiple channels, the URLs come from each channel's RtmpUrl; otherwise
                    // they come from the fixed TerminalUrl and CameraUrl. In the example above,
                    // TerminalUrl is the 终端 channel's RtmpUrl and CameraUrl is null because no
                    // camera channel exists.
                    chatInitiator.TerminalUrl = isMultiChannels
                        ? terminalPullUrl?.RtmpUrl
                        : remoteDiagnosisTerminalMultiLiveInfo?.TerminalUrl;
                    chatInitiator.CameraUrl = isMultiChannels
                        ? cameraPullUrl?.RtmpUrl
                        : remoteDiagnosisTerminalMultiLiveInfo?.CameraUrl;
                    chatInitiator.TerminalRoomId =
                        startChatNotification.RemoteDiagnosisTerminalInfo.TerminalRoomId;
                    chatInitiator.TerminalIntegerRoomId =
                        startChatNotification.RemoteDiagnosisTerminalInfo.TerminalIntegerRoomId;
                    chatInitiator.TerminalLiveProtocol =
                        startChatNotification.RemoteDiagnosisTerminalInfo.LiveProtocol;
                    chatInitiator.TerminalLiveStatus = startChatNotification.RemoteDiagnosisTerminalInfo.State;
                    chatInitiator.TerminalInfo = terminalInfo;
                    // A missing channel gives an empty string user id here, whereas RequestChat
                    // leaves it null. In the single-channel layout, both user ids are empty unless
                    // Channels still holds matching names.
                    chatInitiator.TerminalUserId = terminalPullUrl == null ? string.Empty : terminalPullUrl.UserId;
                    chatInitiator.CameraUserId = cameraPullUrl == null ? string.Empty : cameraPullUrl.UserId;
                }
                // Raised even when terminal info was null. In that case none of the terminal
                // fields on the initiator info are set, so handlers must allow for null
                // TerminalInfo and URLs.
                ChatRequestArrived?.Invoke(this, chatInitiator);
                Logger.WriteLineInfo("StartChatNotification handled Id:" + chatInitiator.Id + ",RoomId:" +
                                     chatInitiator.RoomId);
            }
        }

        /// <summary>
        /// Copies room, member id and LiveStates into ChatMemberHearBeatInfo and raises
        /// HeatBeatStatusChanged with this instance as sender. The caller writes the log line.
        /// </summary>
        private void HandleChatMemberHeartBeatNotification(
            ChatMemberHeartbeatStatusNotification chatMemberHeartBeatStatusNotification)
        {
            HeatBeatStatusChanged?.Invoke(this, new ChatMemberHearBeatInfo
            {
                RoomId = chatMemberHeartBeatStatusNotification.RoomId,
                HeatbeatMemberId =
                    chatMemberHeartBeatStatusNotification.HeartBeatMemberId,
                HeartBeatStatus = chatMemberHeartBeatStatusNotification.LiveStates
            });
        }

        /// <summary>
        /// Turns a training rejection into disconnect info with the notification's SubscriberId as
        /// SourceUserId. IsOnline true gives RejecteByInitiator and false gives NotOnline, so a
        /// handler can tell an explicit refusal from an absent recipient.
        /// </summary>
        private void HandleGuestRejectTraining(
            TrainningChatLiveRejectNotification trainningChatLiveRejectNotification)
        {
            var trainingChatLiveDisconnectInfo = new TrainingChatLiveDisconnectInfo
            {
                RoomId = trainningChatLiveRejectNotification.RoomId,
                SourceUserId = trainningChatLiveRejectNotification.SubscriberId
            };

            if (trainningChatLiveRejectNotification.IsOnline)
            {
                trainingChatLiveDisconnectInfo.DisconnectedType = DisconnectedType.RejecteByInitiator;
            }
            else
            {
                trainingChatLiveDisconnectInfo.DisconnectedType = DisconnectedType.NotOnline;
            }

            TrainingRejectChatNotificationArrived?.Invoke(this, trainingChatLiveDisconnectInfo);
            Logger.WriteLineInfo($"TrainningChatLiveRejectNotification handled");
        }

        /// <summary>
        /// Copies the joining member's pull URL, name, id and role. OtherRoomMemberPullUrl becomes
        /// OtherRoomPullUrl on the info object.
        /// </summary>
        private void HandleOtherTrainingMemberJoinRoomNotification(
            OtherTrainingMemberJoinRoomNotification otherTrainingMemberJoinRoomNotification)
        {
            var otherTrainingMemberJoinRoomInfo = new OtherTrainingMemberJoinRoomInfo
            {
                OtherRoomPullUrl = otherTrainingMemberJoinRoomNotification.OtherRoomMemberPullUrl,
                OtherRoomMemberName = otherTrainingMemberJoinRoomNotification.OtherRoomMemberName,
                OtherRoomMemberId = otherTrainingMemberJoinRoomNotification.OtherRoomMemberId,
                OtherTrainingChatRole = otherTrainingMemberJoinRoomNotification
                    .OtherTrainingChatRole
            };

            OtherTrainingMemberJoined?.Invoke(this, otherTrainingMemberJoinRoomInfo);
        }

        /// <summary>
        /// Passes room id and the member to be kicked to TrainningMemeberKicked. The role carried
        /// by the kick request is not part of the info.
        /// </summary>
        private void HandleTeacherKickMemeberNotification(TeacherKickOffMemberNotification trainingMemeberKickNotification)
        {
            var memeberKickInfo = new MemberKickInfo
            {
                RoomId = trainingMemeberKickNotification.RoomId,
                MemberTobeKicked = trainingMemeberKickNotification.MemberTobeKicked
            };

            TrainningMemeberKicked?.Invoke(this, memeberKickInfo);
        }

        /// <summary>
        /// Copies room, initiator, stream URLs, both role types and mode one to one into
        /// TrainningChatInitiatorInfo; the caller logs after the event returns.
        /// </summary>
        private void HandleTrainingChatNotification(StartTrainningChatNotification trainningChatLiveNotification)
        {
            var trainingChatInitiatorInfo = new TrainningChatInitiatorInfo
            {
                RoomId = trainningChatLiveNotification.RoomId,
                InitiatorId = trainningChatLiveNotification.InitiatorId,
                InitiatorName = trainningChatLiveNotification.InitiatorName,
                InitiatorPullUrl = trainningChatLiveNotification.InitiatorPullUrl,
                RecipientPushUrl = trainningChatLiveNotification.RecipientPushUrl,
                GuestTrainingPushUrl = trainningChatLiveNotification.GuestTrainingPushUrl,
                TrainningRoleTypeInChatting = trainningChatLiveNotification.TrainningRoleTypeInChatting,
                RecipientTypeInChatting = trainningChatLiveNotification.RecipientTypeInChatting,
                Mode = trainningChatLiveNotification.Mode
            };

            TrainningChatLiveNotificationArrived?.Invoke(this, trainingChatInitiatorInfo);
        }

        /// <summary>
        /// Raises Disconnected with the notification object as sender, unlike the other
        /// Disconnected raises, which pass the MessageArrived sender.
        /// </summary>
        private void OnHandleCancelStartChatNotification(
            CancelStartChatNotification cancelStartChatNotification)
        {
            Disconnected?.Invoke(cancelStartChatNotification, DisconnectedType.CancelledByInitiator);
            Logger.WriteLineInfo($"RtcChatConnectTimeoutNotification handled");
        }

        /// <summary>
        /// Builds a new TCP client leaf to the live talking server and returns it to the caller. On
        /// a repeat call, the previous leaf is closed and the static URL cleared, so the URL is
        /// fetched again over the main leaf. On the first call, a URL already cached by any
        /// instance is reused without a request. It calls Send on the main leaf, so Initialize must
        /// have run.
        /// </summary>
        public ClientLeaf CreateLiveTalkingClientLeaf()
        {
            if (_liveTalkingClientLeaf != null)
            {
                _liveTalkingClientLeaf.Close();
                _liveTalkingServerUrl = null;
            }
            // GetLiveTalkingServerUrl returns string.Empty on an exception and may return null or
            // empty when the reply does not convert; the leaf is still constructed with that
            // value.
            var url = GetLiveTalkingServerUrl(_clientLeaf);
            _liveTalkingClientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.None, new TcpCreator(url));
            return _liveTalkingClientLeaf;
        }

        /// <summary>
        /// Asks the server to cancel an RTC chat, with InitiatorType always set to AccountType.终端
        /// whatever the caller is. Returns true only when a reply arrives and ResultMessage.Convert
        /// yields CCR.OK. There is no try/catch, so exceptions from Send reach the caller.
        /// </summary>
        public bool CancelRequestRtcChat(string roomId, string initiatorId, string recipientId, bool isTerminal)
        {
            using (var rtcCancelChatRequest = MessagePool.GetMessage<RtcCancelChatRequest>())
            {
                rtcCancelChatRequest.RoomId = roomId;
                rtcCancelChatRequest.InitiatorId = initiatorId;
                rtcCancelChatRequest.RecipientId = recipientId;
                rtcCancelChatRequest.InitiatorType = AccountType.终端;
                rtcCancelChatRequest.IsTerminal = isTerminal;
                var result = _clientLeaf.Send(rtcCancelChatRequest);
                if (result != null && ResultMessage.Convert(result) == CCR.OK)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the cached static URL, requesting it over the given leaf only when the cache is
        /// null or empty. A reply that does not convert leaves the cache unchanged and its current
        /// value is returned. An exception is logged and gives string.Empty without touching the
        /// cache.
        /// </summary>
        private string GetLiveTalkingServerUrl(ClientLeaf clientLeaf)
        {
            try
            {
                if (string.IsNullOrEmpty(_liveTalkingServerUrl))
                {
                    using (var getLiveTalkingServerUrlRequest = MessagePool.GetMessage<GetLiveTalkingServerUrlRequest>())
                    {
                        var message = clientLeaf.Send(getLiveTalkingServerUrlRequest);
                        var getLiveTalkingServerUrlResult = GetLiveTalkingServerUrlResult.Convert(message);
                        if (getLiveTalkingServerUrlResult != null)
                        {
                            _liveTalkingServerUrl = getLiveTalkingServerUrlResult.ServerUrl;
                        }
                    }
                }

                return _liveTalkingServerUrl;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get live talking server url error {e}");
            }

            return string.Empty;
        }

        /// <summary>
        /// Starts a chat as initiator with the stored account id and login source. The reply is
        /// converted with LiveChatResult1, and terminal stream data is mapped the same two ways as
        /// in HandleStartNotification1, except TerminalInfo.Id comes from the terminalId argument.
        /// A null or unconvertible reply gives a result with LiveStates.Unknown; exceptions are not
        /// caught here.
        /// </summary>
        public ChatRequestResult RequestChat(
            string chatTableId, string targetId, LiveTalkingMode liveTalkingMode,
            FeatureSource featureSource, string terminalId = "")
        {
            using (var startChatRequest = MessagePool.GetMessage<StartChatRequest1>())
            {
                startChatRequest.RoomId = chatTableId;
                startChatRequest.InitiatorId = _accountId;
                startChatRequest.RecipientId = targetId;
                startChatRequest.Mode = liveTalkingMode;
                startChatRequest.FeatureSource = featureSource;
                startChatRequest.TerminalId = terminalId;
                startChatRequest.Source = _loginSource;
                // The ?. makes InitiatorName null when there is no current account detail, instead
                // of throwing. The training methods below read Name without it and throw in that
                // case.
                startChatRequest.InitiatorName = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail
                    ?.Name;
                var message = _clientLeaf.Send(startChatRequest);
                if (message != null)
                {
                    var convert = LiveChatResult1.Convert(message);
                    if (convert != null)
                    {
                        TerminalInfo terminalInfo = null;

                        var remoteDiagnosisTerminalMultiLiveInfo = convert.TerminalMultiLiveInfo;
                        // Same rule as HandleStartNotification1: no terminal info means no
                        // multi-channel layout, and the named-channel lookups below then both give
                        // null.
                        var isMultiChannels = remoteDiagnosisTerminalMultiLiveInfo != null &&
                                              remoteDiagnosisTerminalMultiLiveInfo.IsMultiChannels;

                        var terminalPullUrl =
                            remoteDiagnosisTerminalMultiLiveInfo?.Channels?.FirstOrDefault(c =>
                                c.Name == LiveChannelCategory.终端.ToString());
                        var cameraPullUrl =
                            remoteDiagnosisTerminalMultiLiveInfo?.Channels?.FirstOrDefault(c =>
                                c.Name == LiveChannelCategory.摄像头.ToString());
                        // When the reply has no terminal info, TerminalInfo stays null and the
                        // terminal URLs below come out null.
                        if (remoteDiagnosisTerminalMultiLiveInfo != null)
                        {
                            if (isMultiChannels)
                            {
                                terminalInfo = new TerminalInfo
                                {
                                    TerminalLiveEnabled = terminalPullUrl != null,
                                    CameraLiveEnabled = cameraPullUrl != null,
                                    IsMergeChannel =
                                        remoteDiagnosisTerminalMultiLiveInfo.PullDataMode ==
                                        LiveDataMode.终端和摄像头混合成1路RTMP,
                                    TerminalWidth = terminalPullUrl == null ? 0 : terminalPullUrl.Width,
                                    TerminalHeight = terminalPullUrl == null ? 0 : terminalPullUrl.Height,
                                    CameraWidth = cameraPullUrl == null ? 0 : cameraPullUrl.Width,
                                    CameraHeight = cameraPullUrl == null ? 0 : cameraPullUrl.Height,
                                    Id = terminalId
                                };
                            }
                            else
                            {
                                terminalInfo = new TerminalInfo
                                {
                                    TerminalLiveEnabled = remoteDiagnosisTerminalMultiLiveInfo.TerminalLiveEnabled,
                                    CameraLiveEnabled = remoteDiagnosisTerminalMultiLiveInfo.CameraLiveEnabled,
                                    IsMergeChannel = remoteDiagnosisTerminalMultiLiveInfo.IsMergeChannel,
                                    TerminalWidth = remoteDiagnosisTerminalMultiLiveInfo.TerminalWidth,
                                    TerminalHeight = remoteDiagnosisTerminalMultiLiveInfo.TerminalHeight,
                                    CameraWidth = remoteDiagnosisTerminalMultiLiveInfo.CameraWidth,
                                    CameraHeight = remoteDiagnosisTerminalMultiLiveInfo.CameraHeight,
                                    Id = terminalId
                                };
                            }
                        }

                        // The reply's State goes through the constructor. TerminalRoomId is filled
                        // from the terminal info's TerminalId. TerminalIntegerRoomId prefers the
                        // terminal info's value and falls back to the reply's top-level value.
                        // TerminalLiveProtocol falls back to Unknown, and missing channels leave
                        // TerminalUserId and CameraUserId null.
                        var chatRequestResult = new ChatRequestResult(convert.State)
                        {
                            AppId = convert.AppId,
                            LiveProtocol = convert.LiveProtocol,
                            TerminalLiveStatus = convert.TerminalLiveStatus,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            RecipientPullUrl = convert.RecipientPullUrl,
                            TerminalUrl = isMultiChannels
                                ? terminalPullUrl?.RtmpUrl
                                : remoteDiagnosisTerminalMultiLiveInfo?.TerminalUrl,
                            CameraUrl = isMultiChannels
                                ? cameraPullUrl?.RtmpUrl
                                : remoteDiagnosisTerminalMultiLiveInfo?.CameraUrl,
                            TerminalInfo = terminalInfo,
                            TerminalRoomId = convert.TerminalMultiLiveInfo?.TerminalId,
                            TerminalLiveProtocol = convert.TerminalMultiLiveInfo != null
                                ? convert.TerminalMultiLiveInfo.LiveProtocol
                                : LiveProtocol.Unknown,
                            TerminalIntegerRoomId = convert.TerminalMultiLiveInfo != null
                                ? convert.TerminalMultiLiveInfo.TerminalIntegerRoomId
                                : convert.TerminalIntegerRoomId,
                            IntegerRoomId = convert.IntegerRoomId,
                            UserSign = convert.UserSign,
                            TerminalUserId = terminalPullUrl?.UserId,
                            CameraUserId = cameraPullUrl?.UserId
                        };

                        // The reply's TerminalLiveStatus is replaced by the terminal info's state
                        // only when that state is Error or TerminalDown. Example: top-level status
                        // says the terminal is live but the terminal info says TerminalDown, so
                        // the result reports TerminalDown. Any other terminal info state keeps the
                        // top-level value.
                        if (convert.TerminalMultiLiveInfo?.State == LiveStates.Error ||
                            convert.TerminalMultiLiveInfo?.State == LiveStates.TerminalDown)
                            chatRequestResult.TerminalLiveStatus = convert.TerminalMultiLiveInfo == null
                                ? LiveStates.Unknown
                                : convert.TerminalMultiLiveInfo.State;
                        return chatRequestResult;
                    }
                }
            }

            // Fallback for a null reply or one LiveChatResult1 cannot convert, so callers always
            // get a result object, never null.
            return new ChatRequestResult(LiveStates.Unknown);
        }

        /// <summary>
        /// Rejects an incoming chat with the stored account as recipient. Only the state and live
        /// protocol are taken from the reply, with Unknown when there is no usable reply.
        /// </summary>
        public ChatRequestResult RejectChat(string chatTableId)
        {
            using (var rejectChatRequest = MessagePool.GetMessage<RejectChatRequest>())
            {
                rejectChatRequest.RoomId = chatTableId;
                rejectChatRequest.RecipientId = _accountId;
                rejectChatRequest.LoginSource = _loginSource;
                var message = _clientLeaf.Send(rejectChatRequest);
                if (message != null)
                {
                    var convert = LiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        var chatRequestResult = new ChatRequestResult(convert.State)
                        {
                            LiveProtocol = convert.LiveProtocol
                        };
                        return chatRequestResult;
                    }
                }
            }

            return new ChatRequestResult(LiveStates.Unknown);
        }

        /// <summary>
        /// Hangs up with the stored account as subscriber and login source attached. Reply handling
        /// matches RejectChat: state and protocol, or Unknown.
        /// </summary>
        public ChatRequestResult CancelLiveTalking(string chatTableId)
        {
            using (var hangupRequest = MessagePool.GetMessage<HangupRequest>())
            {
                hangupRequest.RoomId = chatTableId;
                hangupRequest.SubscriberId = _accountId;
                hangupRequest.LoginSource = _loginSource;
                var message = _clientLeaf.Send(hangupRequest);
                if (message != null)
                {
                    var convert = LiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        var chatRequestResult = new ChatRequestResult(convert.State)
                        {
                            LiveProtocol = convert.LiveProtocol
                        };
                        return chatRequestResult;
                    }
                }
            }

            return new ChatRequestResult(LiveStates.Unknown);
        }

        /// <summary>
        /// Accepts a chat with the stored account as recipient. FeatureSource defaults to 无效 and
        /// terminalId to an empty string, and both are forwarded as given. Besides state and
        /// protocol, the result carries the reply's TerminalIntegerRoomId and TerminalLiveStatus,
        /// or Unknown when no usable reply comes back.
        /// </summary>
        public ChatRequestResult AcceptChat(string chatTableId, FeatureSource featureSource = FeatureSource.无效,
            string terminalId = "")
        {
            using (var acceptChatRequest = MessagePool.GetMessage<AcceptChatRequest>())
            {
                acceptChatRequest.RoomId = chatTableId;
                acceptChatRequest.RecipientId = _accountId;
                acceptChatRequest.TerminalId = terminalId;
                acceptChatRequest.Source = _loginSource;
                acceptChatRequest.FeatureSource = featureSource;

                var message = _clientLeaf.Send(acceptChatRequest);
                if (message != null)
                {
                    var convert = LiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new ChatRequestResult(convert.State)
                        {
                            LiveProtocol = convert.LiveProtocol,
                            TerminalIntegerRoomId = convert.TerminalIntegerRoomId,
                            TerminalLiveStatus = convert.TerminalLiveStatus,
                        };
                    }
                }
            }

            return new ChatRequestResult(LiveStates.Unknown);
        }

        /// <summary>
        /// Unsubscribes from the main leaf, drops it and clears the cached live service URL. The
        /// static server URL and the extra leaf are left as they are, and neither leaf is closed
        /// here. After this, request methods that call Send on the main leaf throw
        /// NullReferenceException until Initialize runs again.
        /// </summary>
        public void Dispose()
        {
            _liveServiceUrl = string.Empty;
            if (_clientLeaf != null)
                _clientLeaf.MessageArrived -= OnMessageArrived;
            _clientLeaf = null;
        }

        /// <summary>
        /// Returns the cached live service URL, asking the server only when the cache is null or
        /// empty. A null or unconvertible reply leaves the cache as it was, so the result may be
        /// null or empty and the next call asks again.
        /// </summary>
        public string GetLiveServiceUrl()
        {
            if (string.IsNullOrEmpty(_liveServiceUrl))
            {
                using (var getLiveServiceUrlRequest = MessagePool.GetMessage<GetLiveServiceUrlRequest>())
                {
                    var message = _clientLeaf.Send(getLiveServiceUrlRequest);
                    if (message != null)
                    {
                        var convert = GetLiveServiceUrlResult.Convert(message);
                        if (convert != null)
                        {
                            _liveServiceUrl = convert.Url;
                        }
                    }
                }
            }

            return _liveServiceUrl;
        }

        /// <summary>
        /// 发送我的交互板数据（图片）
        /// </summary>
        /// <param name="userIds"></param>
        /// <param name="chatSubscriberId"></param>
        /// <param name="jsonData"></param>
        public void SendMyInteractiveBoardData(List<string> userIds, string chatSubscriberId, string jsonData)
        {
            // userIds is changed in place: the caller's list loses this account's id, and the same
            // list object becomes RecipientIds. Remove takes out only the first occurrence, so a
            // duplicated own id is still sent. Example: ["a", own, "b"] goes to ["a", "b"], and
            // [own] sends nothing. A null list throws inside the try and is only logged.
            try
            {
                userIds.Remove(_accountId);
                // A null jsonData sends nothing, while an empty string is still sent. The reply
                // from Send is not read.
                if (jsonData != null && userIds.Count > 0)
                {
                    using (var request = MessagePool.GetMessage<InteractiveBoardRequest>())
                    {
                        request.SubscriberId = _accountId;
                        request.RecipientIds = userIds;
                        request.ChatSubscriberId = chatSubscriberId;
                        request.JsonData = jsonData;
                        _clientLeaf.Send(request);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Send My InteractiveBoard Data error {ex}");
            }
        }

        /// <summary>
        /// 发送我的交互板的清除动作
        /// </summary>
        /// <param name="userIds"></param>
        /// <param name="chatSubscriberId"></param>
        public void ClearInteractiveBoardData(List<string> userIds, string chatSubscriberId)
        {
            try
            {
                // Same in-place removal and null handling as SendMyInteractiveBoardData, without
                // the jsonData check. With no remaining recipients nothing is sent, and the reply
                // is not read.
                userIds.Remove(_accountId);
                if (userIds.Count > 0)
                {
                    using (var request = MessagePool.GetMessage<ClearInteractiveBoardRequest>())
                    {
                        request.SubscriberId = _accountId;
                        request.RecipientIds = userIds;
                        request.ChatSubscriberId = chatSubscriberId;
                        _clientLeaf.Send(request);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Send My InteractiveBoard Data error {ex}");
            }
        }

        /// <summary>
        /// Withdraws a chat this account started, with InitiatorId set to the stored account id.
        /// The result mapping matches RejectChat.
        /// </summary>
        public ChatRequestResult CancelChatRequest(string roomId)
        {
            using (var cancelStartChatRequest = MessagePool.GetMessage<CancelStartChatRequest>())
            {
                cancelStartChatRequest.RoomId = roomId;
                cancelStartChatRequest.InitiatorId = _accountId;
                cancelStartChatRequest.LoginSource = _loginSource;
                var message = _clientLeaf.Send(cancelStartChatRequest);
                if (message != null)
                {
                    var convert = LiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        var chatRequestResult = new ChatRequestResult(convert.State)
                        {
                            LiveProtocol = convert.LiveProtocol
                        };
                        return chatRequestResult;
                    }
                }
            }

            return new ChatRequestResult(LiveStates.Unknown);
        }

        #region 理论培训直通模式

        /// <summary>
        /// Starts a training chat. The current account name is read with no null check, so a null
        /// CurrentAccountDetail throws before anything is sent. roleType is sent as this side's
        /// role and recipientRoleType as the recipient's. The reply gives state plus push, guest,
        /// student and teacher URLs, or Unknown when there is no usable reply.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingStartChatRequest(string roomId, string recipient,
            LiveTalkingMode liveTalkingMode, TrainningRoleTypeInChatting roleType,
            TrainningRoleTypeInChatting recipientRoleType)
        {
            var initiatorName = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Name;
            using (var startTrainningChatRequest = MessagePool.GetMessage<StartTrainningChatRequest>())
            {
                startTrainningChatRequest.RoomId = roomId;
                startTrainningChatRequest.InitiatorId = _accountId;
                startTrainningChatRequest.LoginSource = _loginSource;
                startTrainningChatRequest.RecipientId = recipient;
                startTrainningChatRequest.Mode = liveTalkingMode;
                startTrainningChatRequest.InitiatorName = initiatorName;
                startTrainningChatRequest.TrainningRoleType = roleType;
                startTrainningChatRequest.TrainningRecipientRoleType = recipientRoleType;
                var message = _clientLeaf.Send(startTrainningChatRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            GuestPullUrl = convert.GuestPullUrl,
                            StudentPullUrl = convert.StudentPullUrl,
                            TeacherPullUrl = convert.TeacherPullUrl,
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Sends a TrainingRoleStartPushNotification built with new rather than taken from
        /// MessagePool, and reads a TrainningLiveChatResult reply. The result carries
        /// GuestTrainingPushUrl and no StudentPullUrl, unlike the other training results. The same
        /// message type arriving as a push raises TrainingRoleStartPushNotificationArrived in
        /// OnMessageArrived.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingCurrentRoleStartPushNotification(string roomId, string recipientId,
            TrainningRoleTypeInChatting roleType)
        {
            using (var trainingRoleStartPushNotification =
                new TrainingRoleStartPushNotification())
            {
                trainingRoleStartPushNotification.RoomId = roomId;
                trainingRoleStartPushNotification.RecipientId = recipientId;
                trainingRoleStartPushNotification.TrainningRecipientRoleType = roleType;
                var message = _clientLeaf.Send(trainingRoleStartPushNotification);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            GuestPullUrl = convert.GuestPullUrl,
                            TeacherPullUrl = convert.TeacherPullUrl,
                            GuestTrainingPushUrl = convert.GuestTrainingPushUrl
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Asks whether a training connection exists for the given user and role in the room. The
        /// result holds the state and a copy of the reply's OnlineMembers. If that list is null,
        /// CreateOnlineMemberList throws and, with no catch here, the exception reaches the caller.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingIsConnectionExists(string roomId, string roleId,
            TrainningRoleTypeInChatting trainningRoleTypeInChatting)
        {
            using (var verificationTrainingConnectRequest =
                new VerificationTrainingConnectRequest())
            {
                verificationTrainingConnectRequest.RoomId = roomId;
                verificationTrainingConnectRequest.UserId = roleId;
                verificationTrainingConnectRequest.TrainningRoleTypeInChatting = trainningRoleTypeInChatting;
                var message = _clientLeaf.Send(verificationTrainingConnectRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            OnlineMemberList = CreateOnlineMemberList(convert.OnlineMembers)
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Copies the read-only list into a new List of the same order and length, so callers can
        /// change the result without touching the reply; an empty input gives an empty list.
        /// </summary>
        private List<string> CreateOnlineMemberList(IReadOnlyList<string> onlineMembers)
        {
            var ls = new List<string>();
            foreach (string a in onlineMembers)
            {
                ls.Add(a);
            }

            return ls;
        }

        /// <summary>
        /// Accepts a training chat with this account as recipient. Width and height are passed as
        /// strings unchanged, and the role is always TrainningRoleTypeInChatting.Consultation
        /// whatever the room uses. The name is read without a null check, as in
        /// TrainingStartChatRequest.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingAcceptChatRequest(string roomId, string width, string height)
        {
            var name = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Name;
            using (var acceptTrainningChatRequest =
                new AcceptTrainningChatRequest())
            {
                acceptTrainningChatRequest.RecipientId = _accountId;
                acceptTrainningChatRequest.RecipientName = name;
                acceptTrainningChatRequest.RoomId = roomId;
                acceptTrainningChatRequest.Source = _loginSource;
                acceptTrainningChatRequest.GuestTrainingHeight = height;
                acceptTrainningChatRequest.GuestTrainingWidth = width;
                acceptTrainningChatRequest.TrainningRoleTypeInChatting = TrainningRoleTypeInChatting.Consultation;
                var message = _clientLeaf.Send(acceptTrainningChatRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            GuestPullUrl = convert.GuestPullUrl,
                            StudentPullUrl = convert.StudentPullUrl,
                            TeacherPullUrl = convert.TeacherPullUrl,
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Destroys the training room identified by roomId; only the reply's state is returned, or
        /// Unknown.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingDestroyChatRequest(string roomId)
        {
            using (var destroyChatRequest = new DestroyChatRequest())
            {
                destroyChatRequest.RoomId = roomId;
                var message = _clientLeaf.Send(destroyChatRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Asks the server to remove memeberTobeKicked under the given role. Returns state and the
        /// four URLs from the reply, or Unknown when there is no usable reply.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingTeacherKickMemeberRequest(string roomId, string memeberTobeKicked,
            TrainningRoleTypeInChatting trainningRoleTypeInChatting)
        {
            using (var teacherKickChatMemberRequest =
                new TeacherKickChatMemberRequest())
            {
                teacherKickChatMemberRequest.RoomId = roomId;
                teacherKickChatMemberRequest.MemberTobeKicked = memeberTobeKicked;
                teacherKickChatMemberRequest.TrainingRoleTypeInChatting = trainningRoleTypeInChatting;
                var message = _clientLeaf.Send(teacherKickChatMemberRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            GuestPullUrl = convert.GuestPullUrl,
                            StudentPullUrl = convert.StudentPullUrl,
                            TeacherPullUrl = convert.TeacherPullUrl,
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Leaves a training chat. MemberToLeave is always the stored account id, and the role is
        /// forwarded as given.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingHangupRequest(string roomId,
            TrainningRoleTypeInChatting roleTypeInChatting)
        {
            using (var trainningChatHangupRequest =
                new TrainningChatHangupRequest())
            {
                trainningChatHangupRequest.RoomId = roomId;
                trainningChatHangupRequest.MemberToLeave = _accountId;
                trainningChatHangupRequest.TrainingRoleTypeInChatting = roleTypeInChatting;
                var message = _clientLeaf.Send(trainningChatHangupRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            GuestPullUrl = convert.GuestPullUrl,
                            StudentPullUrl = convert.StudentPullUrl,
                            TeacherPullUrl = convert.TeacherPullUrl,
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Cancels a training chat this account started, sending the stored account as initiator
        /// with the login source.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingChatLiveCancel(string roomId)
        {
            using (var trainingChatLiveCancelRequest =
                new TrainingChatLiveCancelRequest())
            {
                trainingChatLiveCancelRequest.RoomId = roomId;
                trainingChatLiveCancelRequest.InitiatorId = _accountId;
                trainingChatLiveCancelRequest.LoginSource = _loginSource;
                var message = _clientLeaf.Send(trainingChatLiveCancelRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            GuestPullUrl = convert.GuestPullUrl,
                            StudentPullUrl = convert.StudentPullUrl,
                            TeacherPullUrl = convert.TeacherPullUrl,
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Rejects a training chat as recipient, sending isOnline as given. When a
        /// TrainningChatLiveRejectNotification with this flag arrives, HandleGuestRejectTraining
        /// turns true into RejecteByInitiator and false into NotOnline.
        /// </summary>
        public TrainingChatLiveResultInfo TrainingChatLiveReject(string roomId, bool isOnline)
        {
            using (var trainingChatLiveRejectRequest =
                new TrainningChatLiveRejectRequest())
            {
                trainingChatLiveRejectRequest.RoomId = roomId;
                trainingChatLiveRejectRequest.RecipientId = _accountId;
                trainingChatLiveRejectRequest.LoginSource = _loginSource;
                trainingChatLiveRejectRequest.IsOnline = isOnline;
                var message = _clientLeaf.Send(trainingChatLiveRejectRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State,
                            InitiatorPushUrl = convert.InitiatorPushUrl,
                            GuestPullUrl = convert.GuestPullUrl,
                            StudentPullUrl = convert.StudentPullUrl,
                            TeacherPullUrl = convert.TeacherPullUrl,
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        /// <summary>
        /// Creates a training room with this account as initiator. The name is read without a null
        /// check, so a missing account detail throws before sending. Only the reply's state is
        /// returned, or Unknown.
        /// </summary>
        public TrainingChatLiveResultInfo CreateTrainingChatRoom(string roomId)
        {
            var name = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Name;
            using (var createTrainingChatRoomRequest = new CreateTrainingChatRoomRequest())
            {
                createTrainingChatRoomRequest.RoomId = roomId;
                createTrainingChatRoomRequest.InitiatorId = _accountId;
                createTrainingChatRoomRequest.InitiatorName = name;
                var message = _clientLeaf.Send(createTrainingChatRoomRequest);
                if (message != null)
                {
                    var convert = TrainningLiveChatResult.Convert(message);
                    if (convert != null)
                    {
                        return new TrainingChatLiveResultInfo
                        {
                            State = convert.State
                        };
                    }
                }
            }

            return new TrainingChatLiveResultInfo {State = LiveStates.Unknown};
        }

        #endregion
    }
}
