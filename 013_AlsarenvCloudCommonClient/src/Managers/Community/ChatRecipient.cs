/*
 * Handles the receiving side of a live chat. When the live-talking service reports an incoming
 * request, this class rings, builds a CurrentChatInfo and a chat table for the room under
 * ChatInfoLocker, and raises ChatRequestArrived for listeners. The answer then comes through
 * AcceptChat or RejectChat; both stop the ringing and set CurrentLiveStatus. AcceptChat relies on
 * the CurrentChatInfo stored by the arrival handler: it sends the acceptance, then starts the
 * connection keeper and the RTC chat and raises ChatAccepted. RejectChat tears down local video
 * and chat info before telling the service.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Vid2;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class ChatRecipient : ChatClient
    {
        /// <summary>
        /// Fetched once in the constructor and used here only to switch the screen to landscape
        /// when an UltraSonic login rejects a call.
        /// </summary>
        private IScreenStatusManager _screenStatusManager;

        public event EventHandler<CurrentChatInfo> ChatAccepted;

        /// <summary>
        /// Raised with true as the first step of AcceptChat, before the acceptance is sent.
        /// </summary>
        public event EventHandler<bool> CloseTerminal;

        public event EventHandler<ChatInitiatorInfo> ChatRequestArrived;

        public ChatRecipient(ChatLiveVideoProvider videoProvider):base(videoProvider)
        {
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            // Subscribing here means the instance handles incoming requests for its whole life,
            // until Dispose removes this handler.
            VCloudClientManger.LiveTalking.ChatRequestArrived += OnChatRequestArrived;
        }

        public ChatRequestResult RejectChat(string roomId)
        {
            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " reject chat request begin");
            var mediaHelper = PlatformManager.MediaHelper;
            mediaHelper.StopSound();
            this.CurrentLiveStatus = LiveStates.Refuse;

            // On UltraSonic logins the screen goes to landscape only when a terminal is involved.
            // The terminal is taken from the video provider or, failing that, from the pending
            // chat info.
            if(PlatformManager.LoginSource == LoginSource.UltraSonic)
            {
                var terminalInfo = this.VideoProvider.GetCurrentLivingTerminalInfo();
                if (terminalInfo == null)
                    terminalInfo = this.CurrentChatInfo?.TerminalInfo;

                if (terminalInfo != null)
                {
                    _screenStatusManager.ChangeScreenStatus(ScreenStatus.Landscape);
                }
            }

            // Local video is stopped and the chat info cleared before the service call, so the
            // local teardown is already done whatever RejectChat on the service returns or throws.
            this.StopChatVideo();
            lock (this.ChatInfoLocker)
            {
                this.CurrentChatInfo = null;
            }
            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " reject chat request end");

            return VCloudClientManger.LiveTalking.RejectChat(roomId);
        }

        public ChatRequestResult AcceptChat(string roomId)
        {
            try
            {
                this.CloseTerminal?.Invoke(this, true);

                this.CurrentLiveStatus = LiveStates.Accept;
                Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " accept chat request begin");
                var mediaHelper = PlatformManager.MediaHelper;
                mediaHelper.StopSound();
                // By default the terminal is the one the video provider is currently streaming,
                // while meeting calls use the terminal recorded in the request instead. Either
                // lookup may yield null.
                string terminalId = this.VideoProvider.GetCurrentLivingTerminalInfo()?.Id;

                if (this.CurrentChatInfo.Feature == FeatureSource.Meeting)
                {
                    terminalId = this.CurrentChatInfo.TerminalInfo?.Id;
                }
                ChatRequestResult result = VCloudClientManger.LiveTalking.AcceptChat(roomId, this.CurrentChatInfo.Feature, terminalId);
                if (result != null && result.State == LiveStates.OK)
                {
                    lock (this.ChatInfoLocker)
                    {
                        // A terminal that has already ended (Terminated or Retreated) keeps that
                        // status, so a late accept result cannot mark it live again.
                        if (this.CurrentChatInfo.TerminalLivingStatus != LiveStates.Terminated &&
                            this.CurrentChatInfo.TerminalLivingStatus != LiveStates.Retreated)
                        {
                            this.CurrentChatInfo.TerminalLivingStatus = result.TerminalLiveStatus;
                        }
                    }
                    var tableLocal = GetCurrentChatTable();
                    // Without a chat table the result is still returned, but no connection keeper,
                    // RTC chat or ChatAccepted event is started.
                    if (tableLocal != null)
                    {

                        PlatformManager.DeviceManager?.UpdateLiveTalkingDevices();

                        var currentChatInfo = GetCurrentChatInfo();
                        currentChatInfo.TerminalIntegerRoomId = result.TerminalIntegerRoomId;
                        // 创建线程服务用户处理自动终止视频通话
                        this.StartChatConnectionKeeper(tableLocal.Id, true);
                        this.StartRTCChat();

                        // The terminal stream is switched over to RTC only for live-talking calls
                        // whose terminal is currently streaming.
                        if (this.VideoProvider.GetCurrentLivingTerminalInfo() != null && currentChatInfo.Feature == FeatureSource.LiveTalking)
                        {
                            this.VideoProvider.SwitchTerminalLiveToRTC(currentChatInfo);
                        }
                        this.ChatAccepted?.Invoke(this, this.CurrentChatInfo);
                    }
                }
                Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " accept chat request end");
                return result;
            }
            catch (ConnectionTimeoutException touExcep)
            {
                Logger.WriteLineError(string.Format("ConnectionTimeoutException happened when accept chat{0}", touExcep));
            }
            catch (Exception excep)
            {
                Logger.WriteLineError(string.Format("Exception happened when accept chat{0}", excep));
            }
            // Any exception in the accept path ends here: the call is hung up and null is
            // returned. A null result can also come straight from the service without a hang-up.
            Hangup();
            return null;
        }

        private void OnChatRequestArrived(object sender, ChatInitiatorInfo e)
        {
            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " recieve chat request begin");
            // Create marks a ringing request; AcceptChat and RejectChat later move it to Accept or
            // Refuse.
            this.CurrentLiveStatus = LiveStates.Create;
            var mediaHelper = PlatformManager.MediaHelper;
            mediaHelper.PlaySound();
            var mode = e.Mode;
            var roomId = e.RoomId;
            var liveProtocol = e.LiveProtocol;
            var localData = AppManager.Instance.GetManager<IMessageManager>();
            // A local chat table is created for the room and filled with the members already
            // stored for that table id.
            var chatTable = localData.CreateChatTable(roomId);
            var store = AppManager.Instance.GetManager<ILocalDataManager>();
            chatTable.TableMembers =  store.GetMany<LocalTableMember>(m => m.TableId == chatTable.Id);
            lock (this.ChatInfoLocker)
            {
                var chatInfo = new CurrentChatInfo(ChatRole.Recipient,e.Id);
                chatInfo.AppId = e.AppId;
                chatInfo.ChatTable = chatTable;
                chatInfo.ChatMode = mode;
                chatInfo.LiveProtocol = e.LiveProtocol;
                chatInfo.Feature = e.FeatureSource;
                chatInfo.TerminalUrl = e.TerminalUrl;
                chatInfo.CameraUrl = e.CameraUrl;
                chatInfo.TerminalInfo = e.TerminalInfo;
                chatInfo.TerminalRoomId = e.TerminalRoomId;
                chatInfo.TerminalIntegerRoomId = e.TerminalIntegerRoomId;
                chatInfo.TerminalLiveProtocol = e.TerminalLiveProtocol;
                chatInfo.TerminalLivingStatus = e.TerminalLiveStatus;
                chatInfo.CameraUserId = e.CameraUserId;
                chatInfo.TerminalUserId = e.TerminalUserId;
                // TRtc calls need the integer room and signature, while other protocols use pull
                // and push URLs; the unused pair stays unset.
                if (liveProtocol == LiveProtocol.TRtc)
                {
                    chatInfo.IntegerRoomId = e.IntegerRoomId;
                    chatInfo.UserSign = e.UserSign;
                }
                else
                {
                    chatInfo.PullUrl = e.InitiatorPullUrl;
                    chatInfo.PushUrl = e.RecipientPushUrl;
                }
                // Registered for each arriving request, so a dropped connection during this chat
                // reaches OnDisconnected.
                VCloudClientManger.LiveTalking.Disconnected += this.OnDisconnected;
                this.CurrentChatInfo = chatInfo;
            }
            Logger.WriteLineInfo("ChatLive-- " + this.Account.Name + " recieve chat request end");
            // Raised outside the lock and after CurrentChatInfo is set, so handlers can already
            // read the new chat info.
            this.ChatRequestArrived?.Invoke(this, e);

        }

        public override void Dispose()
        {
            // Removes the handler that the constructor added.
            VCloudClientManger.LiveTalking.ChatRequestArrived -= this.OnChatRequestArrived;
        }
    }
}
