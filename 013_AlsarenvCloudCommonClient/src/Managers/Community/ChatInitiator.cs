/*
 * Drives the calling side of a live chat. RequestChat asks the LiveTalking service to open a chat
 * with the other member of a chat table. On an OK result it stores a CurrentChatInfo under
 * ChatInfoLocker and plays a ringing sound. The join and reject handlers are attached in the base
 * class's OnCurrentChatTableChanged hook and detached in OnCurrentChatTableChanging, each only
 * while chat info is set. A join notification starts the RTC connection, the connection keeper and
 * the live watcher, then moves the status to Chatting. A rejection or CancelChatRequest clears the
 * chat info and stops the sound.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    using System;
    using System.Linq;
    using Alsaren.IUS.Common.Log;
    using Alsaren.vCloud.Common.Client.Common.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;

    public class ChatInitiator : ChatClient
    {
        /// <summary>
        /// Resolved once in the constructor and used only to show hint messages when a request does
        /// not succeed.
        /// </summary>
        private IUIManager _uiManager;

        /// <summary>
        /// Raised with the stored chat info once the recipient has joined and the RTC chat, keeper
        /// and watcher have been started.
        /// </summary>
        public event EventHandler<CurrentChatInfo> JoinChatNotifyArrived;

        /// <summary>
        /// Forwards the subscriber info from the service's rejection notification after the local
        /// chat info has been cleared.
        /// </summary>
        public event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;

        public ChatInitiator(ChatLiveVideoProvider videoProvider)
            : base(videoProvider)
        {
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
        }

        /// <summary>
        /// Subscribes only when chat info exists, which matches the null check in
        /// OnCurrentChatTableChanging. If the two checks see different states, a handler can be
        /// left attached or added twice, and each notification would then be handled twice.
        /// </summary>
        protected override void OnCurrentChatTableChanged()
        {
            if (this.CurrentChatInfo != null)
            {
                VCloudClientManger.LiveTalking.JoinChatNotifyArrived += this.OnJoinChatNotifyArrived;
                VCloudClientManger.LiveTalking.RejectChatNotifyArrived += this.OnRejectChatNotifyArrived;
            }

            base.OnCurrentChatTableChanged();
        }

        protected override void OnCurrentChatTableChanging()
        {
            if (this.CurrentChatInfo != null)
            {
                VCloudClientManger.LiveTalking.JoinChatNotifyArrived -= this.OnJoinChatNotifyArrived;
                VCloudClientManger.LiveTalking.RejectChatNotifyArrived -= this.OnRejectChatNotifyArrived;
            }

            base.OnCurrentChatTableChanging();
        }

        /// <summary>
        /// The recipient is the first table member whose id differs from this account, so the table
        /// must contain another member. terminalInfo may be null, and only its Id is sent. The
        /// service result is returned as is, including null or non-OK states.
        /// </summary>
        public ChatRequestResult RequestChat(LocalChatTable chatTable, FeatureSource featureSource, TerminalInfo terminalInfo, LiveTalkingMode mode = LiveTalkingMode.Reverse)
        {
            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " start chat begin");
            string recipientId = chatTable.TableMembers.FirstOrDefault(f => f.MemberId != this.Account.Id).MemberId;
            string chatTableId = chatTable.Id;
            var chatResult = VCloudClientManger.LiveTalking.RequestChat(chatTableId, recipientId, mode, featureSource, terminalInfo?.Id);
            // Only an OK result creates chat state. The status stays Requesting until the join
            // notification moves it to Chatting.
            if (chatResult != null && chatResult.State == LiveStates.OK)
            {
                // The sound keeps playing while waiting. It is stopped by the join or reject
                // handler, by CancelChatRequest, or by the failure branch below.
                this.PlatformManager.MediaHelper.PlaySound();
                this.CurrentLiveStatus = LiveStates.Requesting;

                // The chat info is fully built before it is assigned under ChatInfoLocker, the
                // same lock CancelChatRequest takes when clearing it.
                lock (this.ChatInfoLocker)
                {
                    var chatInfo = new CurrentChatInfo(ChatRole.Initiator, recipientId)
                    {
                        AppId = chatResult.AppId,
                        LiveProtocol = chatResult.LiveProtocol,
                        ChatTable = chatTable,
                        ChatMode = mode,
                        Feature = featureSource,
                        TerminalIntegerRoomId = chatResult.TerminalIntegerRoomId,
                        TerminalRoomId = chatResult.TerminalRoomId,
                        TerminalLivingStatus = chatResult.TerminalLiveStatus,
                        TerminalUserId = chatResult.TerminalUserId,
                        CameraUserId = chatResult.CameraUserId,
                    };

                    // The TRtc protocol connects by integer room id and user sign. Other
                    // protocols use URLs: this side pushes to its own URL and pulls the
                    // recipient's.
                    if (chatInfo.LiveProtocol == LiveProtocol.TRtc)
                    {
                        chatInfo.IntegerRoomId = chatResult.IntegerRoomId;
                        chatInfo.UserSign = chatResult.UserSign;
                    }
                    else
                    {
                        chatInfo.PushUrl = chatResult.InitiatorPushUrl;
                        chatInfo.PullUrl = chatResult.RecipientPullUrl;
                    }

                    // These terminal and camera fields are copied whichever protocol branch was
                    // taken above.
                    chatInfo.TerminalInfo = chatResult.TerminalInfo;
                    chatInfo.TerminalUrl = chatResult.TerminalUrl;
                    chatInfo.CameraUrl = chatResult.CameraUrl;
                    chatInfo.TerminalLiveProtocol = chatResult.TerminalLiveProtocol;
                    chatInfo.TerminalUserId = chatResult.TerminalUserId;
                    chatInfo.CameraUserId = chatResult.CameraUserId;
                    // OnDisconnected is attached only after the server has accepted the request.
                    VCloudClientManger.LiveTalking.Disconnected += this.OnDisconnected;
                    this.CurrentChatInfo = chatInfo;
                }
            }

            // Hints are skipped on iOS. An offline recipient gets its own message key, and any
            // other non-OK state shows its enum name. A null result passes null as the message.
            if (AppManager.Instance.GetManager<IPlatformManager>().OSType != OSType.IOS)
            {
                if (chatResult != null && chatResult.State == LiveStates.RecipientOffline)
                {
                    this._uiManager.ShowHintMessage("RecipientOffline");
                }
                else if (chatResult?.State != LiveStates.OK)
                {
                    this._uiManager.ShowHintMessage(chatResult?.State.ToString());
                }
            }

            // This also covers a null result, because a null State is never equal to OK.
            if (chatResult?.State != LiveStates.OK)
            {
                this.PlatformManager.MediaHelper.StopSound();
            }

            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " start chat end");

            return chatResult;
        }

        /// <summary>
        /// The status becomes Canceling even when there is no chat info. A cancel is sent to the
        /// server, by RoomId, only if chat info exists.
        /// </summary>
        public void CancelChatRequest()
        {
            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " cancel chat begin");
            this.CurrentLiveStatus = LiveStates.Canceling;
            this.PlatformManager.MediaHelper.StopSound();
            var currentInfo = this.GetCurrentChatInfo();
            if (currentInfo != null)
            {
                VCloudClientManger.LiveTalking.CancelChatRequest(currentInfo.RoomId);

                lock (this.ChatInfoLocker)
                {
                    this.CurrentChatInfo = null;
                }
            }

            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " cancel chat end");
        }

        /// <summary>
        /// Runs only while a chat table is current. The order is: stop the ringing, refresh
        /// devices, start the keeper for the room, start RTC, and for EndoScope chats with a living
        /// terminal switch that terminal's live to RTC. It then starts the watcher and finally sets
        /// Chatting and raises the event. Any exception is treated as an ExceptionHappend
        /// disconnect followed by Hangup.
        /// </summary>
        private void OnJoinChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            try
            {
                Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " recieve subscribers begin");

                this.PlatformManager.MediaHelper.StopSound();
                var roomId = e.RoomId;

                if (this.GetCurrentChatTable() != null)
                {
                    this.PlatformManager.DeviceManager?.UpdateLiveTalkingDevices();
                    this.StartChatConnectionKeeper(roomId, true);

                    this.StartRTCChat();

                    if (this.VideoProvider.GetCurrentLivingTerminalInfo() != null)
                    {
                        var chatingInfo = this.GetCurrentChatInfo();
                        if (chatingInfo.Feature == FeatureSource.EndoScope)
                        {
                            this.VideoProvider.SwitchTerminalLiveToRTC(chatingInfo);
                        }
                    }

                    this.VideoProvider.StartLiveWatcher();

                    this.CurrentLiveStatus = LiveStates.Chatting;
                    this.JoinChatNotifyArrived?.Invoke(this, this.CurrentChatInfo);
                }

                Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " recieve subscribers end");
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Error happend while recipient joinning room {ex}");
                this.OnDisconnected(this, DisconnectedType.ExceptionHappend);
                this.Hangup();
            }
        }

        /// <summary>
        /// Sets the status to Rejected and drops the chat info before raising the event, so
        /// listeners already see no current chat. The sound is stopped last.
        /// </summary>
        private void OnRejectChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " is rejected.");
            this.CurrentLiveStatus = LiveStates.Rejected;
            this.CurrentChatInfo = null;
            this.RejectChatNotifyArrived?.Invoke(this, e);
            this.PlatformManager.MediaHelper.StopSound();
        }
    }
}
