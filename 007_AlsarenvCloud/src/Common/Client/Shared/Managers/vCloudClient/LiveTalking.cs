/*
 * Handles real-time chat for one account: requests go out over the ClientLeaf passed to
 * Initialize, and notifications arriving on that same leaf become events. Initialize must run
 * before any request method, since they all send through _clientLeaf; Dispose unhooks the handler
 * and drops the leaf. Two server URLs are cached. The RTC URL is filled either by
 * CheckLiveProtocolModel or lazily by GetRtcServerUrl. The live-talking URL is static, so it is
 * shared by all instances, and it is used to build a separate single-mode TCP leaf. Interactive
 * board data goes out to the other participants, and incoming board notifications are raised only
 * when addressed to this account.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Chat;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Protocol.Messages.Rtc;
using Alsaren.vCloud.Protocol.Messages.Terminal;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    public class LiveTalking : ILiveTalking
    {
        /// <summary>
        /// Set by Initialize; used as the sender id on board requests and as the filter for
        /// incoming board notifications.
        /// </summary>
        private string _accountId;
        private ClientLeaf _clientLeaf;

        /// <summary>
        /// Owned here: CreateLiveTalkingClientLeaf closes the previous instance before building a
        /// new one.
        /// </summary>
        private ClientLeaf _liveTalkingClientLeaf;
        
        /// <summary>
        /// Static, so a URL fetched by one instance is reused by every other until a leaf
        /// replacement clears it.
        /// </summary>
        private static string _liveTalkingServerUrl;
        /// <summary>
        /// Cache filled by CheckLiveProtocolModel or GetRtcServerUrl and emptied by Dispose.
        /// </summary>
        private string _rtcServerUrl;
        
        public event EventHandler<string> TerminalIsLivingInOtherRoom;

        public event EventHandler<DisconnectedType> Disconnected;
        
        public event EventHandler<ChatSubscriberInfo> JoinChatNotifyArrived;
        
        public event EventHandler<ChatInitiatorInfo> ChatRequestArrived;
        
        public event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;
        public event EventHandler<RtcTerminalOccupiedInfo> RtmpReplaced;
        
        public event EventHandler<string> RtcTerminalLiveDisconnected;

        public event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;

        public event EventHandler<string> ClearInteractiveBoardArrived;

        /// <summary>
        /// Sends a mode check for the recipient and returns true only when the server reports the
        /// RTC protocol. The reply's LiveUrl is cached into _rtcServerUrl even when the mode is not
        /// RTC, so a later GetRtcServerUrl returns it without asking again.
        /// </summary>
        public bool CheckLiveProtocolModel(string recipientId,out bool? recipientOnline)
        {
            try
            {
                using (var request = MessagePool.GetMessage<CheckChatLiveModeRequest>())
                {
                    request.RecipientId = recipientId;
                    var message = _clientLeaf.Send(request);
                    if (message != null)
                    {
                        var result = CheckChatLiveModeResult.Convert(message);
                        if (result != null)
                        {
                            _rtcServerUrl = result.LiveUrl;
                            recipientOnline = result.RecipientOnline;
                            var liveProtocolModel = result.LiveProtocolModel;
                            Logger.WriteLineInfo($"Check rtc talking mode recipientId:{recipientId}, url:{_rtcServerUrl},Online:{recipientOnline},Model:{liveProtocolModel}");
                            return liveProtocolModel ==
                                   LiveProtocolModel.RTC; //是否允许rtc呼叫。 如果是先发先到模式，则不允许呼叫。
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Check talking mode error:{ex}");
            }
            // Reached on a null reply, an unconvertible reply or an exception; the out parameter
            // must be assigned on every path, and null here means the online state is unknown.
            recipientOnline = null;
            return false;
        }

        /// <summary>
        /// Dispose removes the handler from whichever leaf was set last, so pair each Initialize
        /// with a Dispose.
        /// </summary>
        public void Initialize(string accountId, ClientLeaf clientLeaf)
        {
            _accountId = accountId;
            _clientLeaf = clientLeaf;
            if (_clientLeaf != null)
            {
                _clientLeaf.MessageArrived += OnMessageArrived;
            }
        }

        /// <summary>
        /// Tries every notification type's Convert on the same message in turn, using independent
        /// ifs rather than else-if. Each match is acknowledged with CCR.OK before its event is
        /// raised. Handlers run synchronously, so an exception thrown by a subscriber lands in the
        /// catch below, is logged, and skips every later check for that message.
        /// </summary>
        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            try
            {
                var notification = RtcChatNotification.Convert(e.Message);
                if (notification != null)
                {
                    // Replying first means the sender gets its acknowledgement even if a
                    // subscriber throws afterwards.
                    e.Reply(CCR.OK);
                    var chatInfo = new ChatInitiatorInfo()
                    {
                        Id = notification.InitiatorId,
                        RoomId = notification.RoomId,
                        OnlyAudio = notification.OnlyAudio
                    };
                    ChatRequestArrived?.Invoke(this, chatInfo);
                    Logger.WriteLineInfo("RtcChatNotification handled Id:" + chatInfo.Id + ",RoomId:" + chatInfo.RoomId);
                    
                }
                var remoteDiagnosisNotification = RtcRemoteDiagnosisNotification.Convert(e.Message);
                if (remoteDiagnosisNotification != null)
                {
                    e.Reply(CCR.OK);
                    // Remote diagnosis reuses ChatRequestArrived with a derived info type that
                    // adds TerminalId and forces OnlyAudio to false; subscribers tell the two
                    // apart by the runtime type.
                    var chatInfo = new RemoteDiagnosisChatInitiatorInfo()
                    {
                        Id = remoteDiagnosisNotification.InitiatorId,
                        RoomId = remoteDiagnosisNotification.RoomId,
                        OnlyAudio = false,
                        TerminalId = remoteDiagnosisNotification.TerminalId
                    };
                    ChatRequestArrived?.Invoke(this, chatInfo);
                    Logger.WriteLineInfo("RtcRemoteDiagnosisNotification handled Id:" + chatInfo.Id + ",RoomId:" + chatInfo.RoomId);
                }

                var joinNotification = RtcJoinChatNotification.Convert(e.Message);
                if (joinNotification != null)
                {
                    e.Reply(CCR.OK);
                    var subscriberInfo = new ChatSubscriberInfo()
                    {
                        Id = joinNotification.SubscriberId,
                        SubscriberType = joinNotification.SubscriberType,
                        RoomId = joinNotification.RoomId
                    };
                    JoinChatNotifyArrived?.Invoke(this, subscriberInfo);
                    Logger.WriteLineInfo("RtcJoinChatNotification handled  Id:" + subscriberInfo.Id + ",SubscriberType:" +subscriberInfo.SubscriberType.ToString() + ",RoomId:" + subscriberInfo.RoomId);
                }

                var rejectNotification = RtcRejectChatNotification.Convert(e.Message);
                if (rejectNotification != null)
                {
                    e.Reply(CCR.OK);
                    var subscriberInfo = new ChatSubscriberInfo()
                    {
                        Id = rejectNotification.SubscriberId,
                        SubscriberType = rejectNotification.SubscriberType,
                        RoomId = rejectNotification.RoomId
                    };
                    RejectChatNotifyArrived?.Invoke(this, subscriberInfo);
                    Logger.WriteLineInfo("RtcRejectChatNotification handled  Id:" + subscriberInfo.Id + ",SubscriberType:" +subscriberInfo.SubscriberType.ToString() + ",RoomId:" + subscriberInfo.RoomId);
                }

                // Three notifications map onto Disconnected with different reasons: dismissal
                // gives ByServer, cancellation gives CancelledByOther and connect timeout gives
                // Timeout. These events, like RtcTerminalLiveDisconnected, pass the leaf as
                // sender, while the chat events pass this instance.
                var rtcChatDismissedNotification = RtcChatDismissedNotification.Convert(e.Message);
                if (rtcChatDismissedNotification != null)
                {
                    e.Reply(CCR.OK);
                    Disconnected?.Invoke(sender, DisconnectedType.ByServer);
                    Logger.WriteLineInfo("RtcChatDismissedNotification handled");
                }
                
                var rtcCancelChatNotification = RtcCancelChatNotification.Convert(e.Message);
                if (rtcCancelChatNotification != null)
                {
                    e.Reply(CCR.OK);
                    Disconnected?.Invoke(sender, DisconnectedType.CancelledByOther);
                    Logger.WriteLineInfo(" RtcCancelChatNotification handled");
                }
                
                var rtcTerminalDisconnectNotification = RtcTerminalDisconnectNotification.Convert(e.Message);
                if (rtcTerminalDisconnectNotification != null)
                {
                    e.Reply(CCR.OK);
                    RtcTerminalLiveDisconnected?.Invoke(sender, rtcTerminalDisconnectNotification.TerminalId);
                    Logger.WriteLineInfo(" RtcTerminalDisconnectNotification handled");
                }

                var rtcChatConnectTimeoutNotification = RtcChatConnectTimeoutNotification.Convert(e.Message);
                if (rtcChatConnectTimeoutNotification != null)
                {
                    e.Reply(CCR.OK);
                    Disconnected?.Invoke(sender, DisconnectedType.Timeout);
                    Logger.WriteLineInfo("RtcChatConnectTimeoutNotification handled");
                }
                
                // The handler copies TerminalId and Members into the event argument.
                var rtpmReplacedNotification = RTMPIsReplacedNotification.Convert(e.Message);
                if (rtpmReplacedNotification != null)
                {
                    e.Reply(CCR.OK);
                    OnHandleUserRtmpReplacedNotification(rtpmReplacedNotification);
                }

                var terminalIsLivingInOtherRoomNotification =
                    TerminalIsLivingInOtherRoomNotification.Convert(e.Message);
                if (terminalIsLivingInOtherRoomNotification != null)
                {
                    e.Reply(CCR.OK);
                    OnHandleTerminalIsLivingInOtherRoomNotification(terminalIsLivingInOtherRoomNotification);
                }
                
                var interactiveBoardNotification =
                    InteractiveBoardNotification.Convert(e.Message);
                if (interactiveBoardNotification != null)
                {
                    // The acknowledgement is sent even for board data addressed to another
                    // account; only the event depends on RecipientId matching _accountId.
                    e.Reply(CCR.OK);
                    if (interactiveBoardNotification.RecipientId == _accountId)
                    {
                        InteractiveBoardInfoArrived?.Invoke(this,
                            new InteractiveBoardInfo(interactiveBoardNotification.SubscriberId,
                                interactiveBoardNotification.RecipientId, interactiveBoardNotification.ChatSubscriberId,
                                interactiveBoardNotification.JsonData));
                    }
                }
                var clearInteractiveBoardNotification =
                    ClearInteractiveBoardNotification.Convert(e.Message);
                if (clearInteractiveBoardNotification != null)
                {
                    // Same rule as board data: always acknowledged, raised only for this account,
                    // carrying just the ChatSubscriberId.
                    e.Reply(CCR.OK);
                    if (clearInteractiveBoardNotification.RecipientId == _accountId)
                    {
                        ClearInteractiveBoardArrived?.Invoke(this, clearInteractiveBoardNotification.ChatSubscriberId);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LiveTalking MessageArrived {ex}");
            }
        }

        /// <summary>
        /// Replacing an existing leaf closes it and clears the static URL, so the lookup below asks
        /// the server again. On a first call the URL may already be cached by another instance. The
        /// URL passed to TcpCreator is whatever the lookup returns, which is empty after an
        /// exception.
        /// </summary>
        public ClientLeaf CreateLiveTalkingClientLeaf()
        {
            if (_liveTalkingClientLeaf !=null)
            {
                _liveTalkingClientLeaf.Close();
                _liveTalkingServerUrl = null;
            }
            string liveTalkingServerUrl = GetLiveTalkingServerUrl(_clientLeaf);
            _liveTalkingClientLeaf = new ClientLeaf(new LeafIdContext(),LeafMode.Single,new TcpCreator(liveTalkingServerUrl));
            return _liveTalkingClientLeaf;
        }
        
        /// <summary>
        /// The initiator type is always sent as User. Returns true only when the reply converts to
        /// CCR.OK. There is no catch here, so a send exception reaches the caller.
        /// </summary>
        public bool CancelRequestRtcChat(string roomId, string initiatorId, string recipientId, bool isTerminal)
        {
            using (var request = MessagePool.GetMessage<RtcCancelChatRequest>())
            {
                request.RoomId = roomId;
                request.InitiatorId = initiatorId;
                request.RecipientId = recipientId;
                request.InitiatorType = AccountType.User;
                request.IsTerminal = isTerminal;
                var message = _clientLeaf.Send(request);
                if (message != null)
                {
                    var result = ResultMessage.Convert(message);
                    if (result == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void OnHandleUserRtmpReplacedNotification(RTMPIsReplacedNotification rtpmReplacedNotification)
        {
            var rtcTerminalOccupiedInfo = new RtcTerminalOccupiedInfo()
            {
                TerminalId = rtpmReplacedNotification.TerminalId,
                Members = rtpmReplacedNotification.Memebers
            };
            RtmpReplaced?.Invoke(this, rtcTerminalOccupiedInfo);
        }

        /// <summary>
        /// Asks the server only while the cache is null or empty. A null result leaves the cache
        /// unchanged, so the return value stays null or empty. Any exception returns string.Empty
        /// without touching the cache.
        /// </summary>
        private string GetLiveTalkingServerUrl(ClientLeaf clientLeaf)
        {
            try
            {
                if (string.IsNullOrEmpty(_liveTalkingServerUrl))
                {
                    using (var request = MessagePool.GetMessage<GetLiveTalkingServerUrlRequest>())
                    {
                        var result =
                            GetLiveTalkingServerUrlResult.Convert(clientLeaf.Send(request));
                        if (result != null)
                        {
                            _liveTalkingServerUrl = result.ServerUrl;
                        }
                    }
                }
                return _liveTalkingServerUrl;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get live talking server url error {ex}");
            }
            return string.Empty;
        }

        /// <summary>
        /// Wraps the chat table, sender, target and mode in a pooled LiveTalkingMessage carried by
        /// the request. Returns true only for a CCR.OK reply; a null reply, any other result or an
        /// exception gives false.
        /// </summary>
        public bool StartLiveTalking(string chatTableId, string senderId, string targetId,
            LiveTalkingMode liveTalkingMode)
        {
            try
            {
                using (var request = MessagePool.GetMessage<StartLiveTalkingRequest>())
                {
                    var liveTalkingMessage = MessagePool.GetMessage<LiveTalkingMessage>();
                    liveTalkingMessage.ChatTableId = chatTableId;
                    liveTalkingMessage.SenderId = senderId;
                    liveTalkingMessage.TargetId = targetId;
                    liveTalkingMessage.LiveTalkingMode = liveTalkingMode;
                    request.LiveTalkingMessage = liveTalkingMessage;

                    var message = _clientLeaf.Send(request);
                    if (message != null)
                    {
                        var result = ResultMessage.Convert(message);
                        if (result != null)
                        {
                            if (result == CCR.OK)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"User {senderId} start chat {chatTableId} live talking error:{ex}");
            }

            return false;
        }

        /// <summary>
        /// Reject, cancel and accept all ignore the reply and only log exceptions, so callers get
        /// no indication of success.
        /// </summary>
        public void RejectLiveTalking(string chatTableId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<RejectLiveTalkingRequest>())
                {
                    request.ChatTableId = chatTableId;
                    _clientLeaf.Send(request);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"User reject chat {chatTableId} live talking error:{ex}");
            }
        }

        /// <summary>
        /// Unlike reject and accept, this request also names the sender.
        /// </summary>
        public void CancelLiveTalking(string chatTableId, string senderId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<CancelLiveTalkingRequest>())
                {
                    request.ChatTableId = chatTableId;
                    request.SenderId = senderId;
                    _clientLeaf.Send(request);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"User {senderId} cancel chat {chatTableId} live talking error:{ex}");
            }
        }

        public void AcceptLiveTalking(string chatTableId)
        {
            try
            {
                using (var request = MessagePool.GetMessage<AcceptLiveTalkingRequest>())
                {
                    request.ChatTableId = chatTableId;
                    _clientLeaf.Send(request);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"User accept chat {chatTableId} live talking error:{ex}");
            }
        }

        /// <summary>
        /// Clearing the RTC URL makes the next GetRtcServerUrl ask the server again. After this,
        /// request methods need a fresh Initialize because _clientLeaf is null.
        /// </summary>
        public void Dispose()
        {
            _rtcServerUrl = string.Empty;
            if (_clientLeaf!=null)
            {
                _clientLeaf.MessageArrived -= OnMessageArrived;
            }
            _clientLeaf = null;
        }

        /// <summary>
        /// Returns the cached URL when present; otherwise it asks the server once. A null reply or
        /// result leaves the cache as it was, so the return may be null or empty. There is no
        /// catch, so send exceptions reach the caller.
        /// </summary>
        public string GetRtcServerUrl()
        {
            if (string.IsNullOrEmpty(_rtcServerUrl))
            {
                using (var request = MessagePool.GetMessage<GetRtcServerUrlRequest>())
                {
                    var message = _clientLeaf.Send(request);
                    if (message != null)
                    {
                        var result = GetRtcServerUrlResult.Convert(message);
                        if (result != null)
                        {
                            _rtcServerUrl = result.Url;
                        }
                    }
                }
            }

            return _rtcServerUrl;
        }

        private void OnHandleTerminalIsLivingInOtherRoomNotification(
            TerminalIsLivingInOtherRoomNotification terminalIsLivingInOtherRoomNotification)
        {
            TerminalIsLivingInOtherRoom?.Invoke(this, terminalIsLivingInOtherRoomNotification.TerminalId);
        }

        public void SendMyInteractiveBoardData(List<string> userIds, string chatSubscriberId, string jsonData)
        {
            // Removes this account's id from the caller's own list, even when nothing is sent
            // afterwards. List.Remove drops only the first occurrence: ["me","a"] becomes ["a"],
            // so one recipient remains and the request is sent.
            userIds.Remove(_accountId);
            // Nothing is sent when the JSON is null or empty, or when no other recipient remains.
            if (!string.IsNullOrEmpty(jsonData))
            {
                if (userIds.Count>0)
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
        }

        /// <summary>
        /// 清除对方自己的电子白板数据
        /// </summary>
        public void ClearInteractiveBoardData(List<string> userIds,string chatSubscriberId)
        {
            // Same recipient rule as SendMyInteractiveBoardData: the caller's list loses this
            // account's first occurrence, and the request goes out only if anyone else remains.
            // There is no data check.
            userIds.Remove(_accountId);
            if (userIds.Count>0)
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
    }
}
