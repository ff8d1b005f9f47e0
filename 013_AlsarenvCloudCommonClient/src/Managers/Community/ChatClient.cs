/*
 * Base class for one live chat session: it holds the current chat info, runs a
 * ChatConnectionKeeper heartbeat for the room, and turns keeper or server heartbeat failures into
 * a disconnect. Assigning CurrentChatInfo drives the session: OnCurrentChatTableChanging runs
 * against the old value and disposes the keeper and unhooks live-talking handlers, then
 * OnCurrentChatTableChanged hooks terminal-state and heartbeat-status handlers for the new one. A
 * disconnect clears the chat, stops sound and video, and raises Disconnected. Three lock objects
 * guard the chat info, terminal requests and keeper replacement, and video work goes through the
 * ChatLiveVideoProvider given by the derived class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Live;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public abstract class ChatClient : IDisposable
    {
        public event EventHandler<LiveStatusData> StatusChanged;


        public LiveStates CurrentLiveStatus { get; set; }

        public event EventHandler<VideoFrameData> VideoFrameReceived;

        public event EventHandler<DisconnectedType> Disconnected;

        /// <summary>
        /// Reads the current account from the account manager on every access and caches it in
        /// _account; the heartbeat handlers read _account directly, so they see the value from the
        /// last read of this property, such as the one in StartChatConnectionKeeper.
        /// </summary>
        protected AccountDetail Account
        {
            get
            {
                _account = AppManager.Instance.
                    GetManager<IAccountManager>().CurrentAccountDetail;

                return _account;
            }
        }



        /// <summary>
        /// The setter does nothing when the same reference is assigned; otherwise the changing hook
        /// sees the old value and the changed hook sees the new one, so assigning null tears down
        /// the session's keeper and handlers.
        /// </summary>
        protected CurrentChatInfo CurrentChatInfo
        {
            get { return _currentChatTable; }
            set
            {
                if (_currentChatTable != value)
                {
                    OnCurrentChatTableChanging();
                    _currentChatTable = value;
                    OnCurrentChatTableChanged();
                }
            }
        }

        protected readonly IvCloudClientManager VCloudClientManger;

        protected readonly ChatLiveVideoProvider VideoProvider;

        protected readonly IUIManager UIManager;

        /// <summary>
        /// Taken by GetCurrentChatInfo and by OnDisconnected around the clear of the chat info.
        /// </summary>
        protected object ChatInfoLocker = new object();

        /// <summary>
        /// Only waited on and never set in this class, so each WaitOne on it lasts its full
        /// timeout.
        /// </summary>
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);

        /// <summary>
        /// Serialises OpenTerminalWhernChat against OnTerminalStateChanged, so a terminal request
        /// and an RtcTransfer push are not handled at the same time.
        /// </summary>
        private object _requestTerminalLock = new object();

        private ChatConnectionKeeper _connectionKeeper;

        /// <summary>
        /// Guards creation and disposal of _connectionKeeper; StartChatConnectionKeeper and
        /// OnCurrentChatTableChanging both take it.
        /// </summary>
        private object _connectionKeeperLock = new object();

        protected readonly IPlatformManager PlatformManager;

        private CurrentChatInfo _currentChatTable;

        private ConsultationInfo _consultationInfo;

        private AccountDetail _account;

        protected ChatClient(ChatLiveVideoProvider videoProvider)
        {
            VideoProvider = videoProvider;

            _connectionKeeperCheckerQuene = new List<string>();

            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();

            VCloudClientManger = AppManager.Instance.GetManager<IvCloudClientManager>();

            UIManager = AppManager.Instance.GetManager<IUIManager>();
        }


        /// <summary>
        /// Holds _requestTerminalLock for the whole provider call and passes an empty string as the
        /// provider's third argument; the result is whatever state the provider reports.
        /// </summary>
        public LiveStates OpenTerminalWhernChat(CurrentChatInfo currentChat, string messageId, bool isManuallyRetry = false)
        {
            lock (_requestTerminalLock)
            {
                return VideoProvider.OpenTerminalWhenChat(currentChat, messageId, string.Empty, isManuallyRetry);
            }
        }

        public CurrentChatInfo GetCurrentChatInfo()
        {
            lock (ChatInfoLocker)
            {
                return CurrentChatInfo;
            }
        }

        /// <summary>
        /// Returns null when there is no current chat.
        /// </summary>
        protected LocalChatTable GetCurrentChatTable()
        {
            var chatTable = GetCurrentChatInfo();

            return chatTable?.ChatTable;
        }

        /// <summary>
        /// Milliseconds (23 s) that each leaf-close check waits before deciding whether the
        /// keeper's heartbeat has recovered.
        /// </summary>
        private const int ConnectKeeperReconnectTimeout = 23000;
        /// <summary>
        /// One token per leaf-close check still waiting; only its count matters: non-zero means a
        /// relogin subscription is active, and it also suppresses keeper recreation on a server
        /// heartbeat warning.
        /// </summary>
        private List<string> _connectionKeeperCheckerQuene;

        /// <summary>
        /// Replaces _connectionKeeper without disposing the previous one; RecreateConnectionKeeper
        /// and the chat-change hook dispose it first. The keeper constructor connects to the live
        /// service and throws if it cannot. isDelayStart false sends the first heartbeat at once
        /// instead of after 5 s.
        /// </summary>
        protected void StartChatConnectionKeeper(string roomId, bool isDelayStart = true)
        {
            lock (_connectionKeeperLock)
            {
                _connectionKeeper = new ChatConnectionKeeper(roomId, Account.Id);
                _connectionKeeper.Offlined += OnOfflined;
                _connectionKeeper.ClientLeafClosed += OnConnectionKeeperLeafClose;
                _connectionKeeper.Start(isDelayStart);
            }
        }

        /// <summary>
        /// Handles the keeper's leaf closing on its first heartbeat failure, and acts only when the
        /// cloud client is also disconnected. While any check is pending it listens for
        /// AccountRelogin, so a relogin inside the window recreates the keeper. Example: closes at
        /// 0 s and 5 s give a count of 2; at 23 s the count drops to 1 and nothing happens; at 28 s
        /// it reaches 0, the relogin handler is removed, and if the keeper still has no live
        /// heartbeat a hint is shown and the session goes offline.
        /// </summary>
        private async void OnConnectionKeeperLeafClose(object sender, EventArgs e)
        {
            if (!VCloudClientManger.IsConnected)
            {
                Logger.WriteLineInfo("ChatClient, connection keeper client leaf close event handled");

                if (_connectionKeeperCheckerQuene.Count == 0)
                {
                    VCloudClientManger.AccountRelogin += OnAccountRelogin;
                }

                _connectionKeeperCheckerQuene.Add(Guid.NewGuid().ToString());

                await Task.Delay(ConnectKeeperReconnectTimeout);
                var currentQuene = _connectionKeeperCheckerQuene.FirstOrDefault();
                _connectionKeeperCheckerQuene.Remove(currentQuene);

                if (_connectionKeeperCheckerQuene.Count == 0)
                {
                    VCloudClientManger.AccountRelogin -= OnAccountRelogin;

                    if (_connectionKeeper != null && !_connectionKeeper.HeartBeatAlive)
                    {
                        UIManager.ShowHintMessage("ChatLiveHeartbeatDown");
                        OnOfflined(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Recreates the keeper for the current room without the start delay once the cloud client
        /// has logged in again; without a room there is nothing to keep alive.
        /// </summary>
        private void OnAccountRelogin(object sender, EventArgs e)
        {
            //connection keep not got response either client or server, recreate connection keeper to retry
            var roomId = CurrentChatInfo?.RoomId;
            if (!string.IsNullOrEmpty(roomId))
            {
                Logger.WriteLineInfo("ChatClient, connection keeper recreated from client side");
                RecreateConnectionKeeper(roomId);
            }
            else
            {
                Logger.WriteLineInfo("ChatClient, should not recreat connection keeper since current chat info is empty ");
            }
        }

        /// <summary>
        /// Keeper construction throws when the live service cannot be reached; then, if a chat is
        /// still set, this thread blocks for 5 s and the session ends as a server disconnect.
        /// </summary>
        private void RecreateConnectionKeeper(string roomId)
        {
            try
            {
                DisposeFormerConnectionKeeper();
                this.StartChatConnectionKeeper(roomId, false);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ChatClient recreate connection keeper ex: {ex}, room id: {roomId}");
                if (CurrentChatInfo != null)
                {
                    _waitEvent.WaitOne(TimeSpan.FromSeconds(5));
                    OnOfflined(null, null);
                }
            }
        }

        /// <summary>
        /// Every keeper-driven offline path ends here and is reported as DisconnectedType.ByServer.
        /// </summary>
        private void OnOfflined(object sender, EventArgs e)
        {
            Logger.WriteLineInfo("Connection keeper offline is coming");
         
            OnDisconnected(sender, DisconnectedType.ByServer);
        }

        /// <summary>
        ///     这个event有2次消息来源：1，服务器心跳；2， [客户端本地心跳 断开后]触发
        /// </summary>
        protected void OnDisconnected(object sender, DisconnectedType e)
        {
            try
            {
                // Clearing the chat info runs OnCurrentChatTableChanging, which disposes the
                // keeper and unhooks the live-talking handlers before subscribers are told.
                lock (ChatInfoLocker)
                {
                    Logger.WriteLineInfo("Current chat info is set to null on reson: " + e.ToString());
                    CurrentChatInfo = null;
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Chatlient- error happended while disconnectting: {exception}");
            }
            finally
            {
                // The finally block runs the sound, event and video teardown even when clearing
                // the chat throws.
                PlatformManager.MediaHelper.StopSound();

                Disconnected?.Invoke(sender, e);
                //sleep for  100 ms to ensure keep controller ui is closed   before terminal video manager closed
                Thread.Sleep(100);
                // StopChatVideo acts only for RtcAccepted or RtcSpeaking, so it must run before
                // the status is overwritten with Hangup.
                StopChatVideo();
                CurrentLiveStatus = LiveStates.Hangup;
            }
        }

        /// <summary>
        /// Hooks terminal-state and heartbeat-status pushes for a new non-null chat;
        /// OnCurrentChatTableChanging removes them when the chat is replaced or cleared, which
        /// keeps one subscription per chat.
        /// </summary>
        protected virtual void OnCurrentChatTableChanged()
        {
            if (CurrentChatInfo == null)
            {
            }
            else
            {
                VCloudClientManger.LiveTalking.TerminalStateChanged += OnTerminalStateChanged;
                VCloudClientManger.LiveTalking.HeatBeatStatusChanged += OnHeartBeatStatusChanged;

                Logger.WriteLineInfo("ChatClient OnCurrentChatTableChanged tableID: " + CurrentChatInfo.RoomId);
            }
        }


        /// <summary>
        /// Shows a hint for every status, and the hint text is empty for statuses other than
        /// warning or loss. A loss reported for any member stops the keeper and ends the session. A
        /// warning about this account recreates the keeper unless a leaf-close check is already
        /// waiting for relogin.
        /// </summary>
        private void OnHeartBeatStatusChanged(object sender, ChatMemberHearBeatInfo e)
        {
            UIManager.ShowHintMessage(GetNetworkStatusHintMessage(e));

            var isSelf = _account.Id == e.HeatbeatMemberId;

            switch (e.HeartBeatStatus)
            {
                case LiveStates.HeartBeatLose:
                    _connectionKeeper?.Stop();
                    this.OnOfflined(this, null);
                    break;
                case LiveStates.HeartBeatWarning:
                    if (isSelf && _connectionKeeperCheckerQuene.Count == 0)
                    {
                        Logger.WriteLineInfo("ChatClient, connection keeper recreated from server side");
                        RecreateConnectionKeeper(e.RoomId);
                    }
                    break;
            }
        }


        /// <summary>
        /// Unhooks both events first so the old keeper's offline and leaf-close signals no longer
        /// reach this client, then stops it and drops the reference.
        /// </summary>
        private void DisposeFormerConnectionKeeper()
        {
            if (_connectionKeeper != null)
            {
                _connectionKeeper.Offlined -= OnOfflined;
                _connectionKeeper.ClientLeafClosed -= OnConnectionKeeperLeafClose;
                _connectionKeeper.Stop();
                _connectionKeeper = null;
            }
        }

        /// <summary>
        /// Returns a resource key, choosing the self or other variant by comparing the member id
        /// with the cached account id; any other status gives an empty string.
        /// </summary>
        private string GetNetworkStatusHintMessage(ChatMemberHearBeatInfo chatMemberHearBeatInfo)
        {
            var isSelf = _account.Id == chatMemberHearBeatInfo.HeatbeatMemberId;
            switch (chatMemberHearBeatInfo.HeartBeatStatus)
            {
                case LiveStates.HeartBeatWarning:
                    return isSelf ? "ChatLiveHeartbeatWarning" : "OtherChatLiveHeartbeatWarning";

                case LiveStates.HeartBeatLose:
                    return isSelf ? "ChatLiveHeartbeatDown" : "OtherChatLiveHeartbeatDown";
            }

            return string.Empty;
        }

        /// <summary>
        /// Provider errors are logged and swallowed, so callers get no signal that video failed to
        /// start.
        /// </summary>
        protected void StartRTCChat()
        {
            try
            {
                VideoProvider.StartChatVideo(CurrentChatInfo);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Error happened while start rtc chat {ex}");
            }
        }

        /// <summary>
        /// Only RtcTransfer is handled: it marks the chat as transferred and connects to the
        /// terminal's room through the provider. The room id is cast to uint, and a zero room id or
        /// an empty terminal id skips the connect.
        /// </summary>
        private void OnTerminalStateChanged(object sender, LiveStates e)
        {
            Logger.WriteLineInfo("Begin handle terminal state changed");
            lock (_requestTerminalLock)
            {
                if (e == LiveStates.RtcTransfer)
                {
                    var chat = GetCurrentChatInfo();
                    if (chat == null)
                    {
                        Logger.WriteLineError("Chat info is null while terminal status is pushing.");
                        return;
                    }
                    chat.TerminalLivingStatus = LiveStates.RtcTransfer;
                    var integerRoomId = (uint)chat.TerminalIntegerRoomId;
                    var terminalId = chat.TerminalInfo?.Id;
                    Logger.WriteLineInfo($"Handling terminal state changed {terminalId}, {integerRoomId}");
                    if (!string.IsNullOrEmpty(terminalId) && integerRoomId != 0)
                    {
                        VideoProvider.ConnectTerminalRoom(integerRoomId, terminalId);
                        Logger.WriteLineError("Start cross room chatting.");
                    }
                    else
                    {
                        Logger.WriteLineError(
                            "Can not get terminal id or integer terminal room id. " +
                            $"TerminalId: {terminalId}, TerminalIntegerRoomId:{integerRoomId}");
                    }
                }
            }
        }


        /// <summary>
        /// Runs while the old chat is still set, so nothing happens when the old value is null;
        /// otherwise it disposes the keeper under its lock, stops sound and unhooks the
        /// live-talking handlers.
        /// </summary>
        protected virtual void OnCurrentChatTableChanging()
        {
            if (CurrentChatInfo == null)
            {

            }
            else
            {

                Logger.WriteLineInfo("ChatClient OnCurrentChatTableChanging");

                lock (_connectionKeeperLock)
                {
                    if (_connectionKeeper != null)
                    {
                        DisposeFormerConnectionKeeper();
                        Logger.WriteLineInfo("Chat Client Close connection keeper");
                    }
                }


                PlatformManager.MediaHelper.StopSound();

                VCloudClientManger.LiveTalking.Disconnected -= OnDisconnected;
                VCloudClientManger.LiveTalking.HeatBeatStatusChanged -= OnHeartBeatStatusChanged;
                VCloudClientManger.LiveTalking.TerminalStateChanged -= OnTerminalStateChanged;

            }

        }

        /// <summary>
        /// With no chat it returns an Unknown result without contacting the server. Otherwise it
        /// cancels live talking for the room, clears the chat (tearing down the keeper and
        /// handlers), stops video, sets HangedUp and returns the server's result.
        /// </summary>
        public ChatRequestResult Hangup()
        {
            Logger.WriteLineInfo("ChatLive-- " + Account.Name + " hangup begin");
            var currentChat = GetCurrentChatInfo();
            if (currentChat == null)
            {
                return new ChatRequestResult(LiveStates.Unknown);
            }

            var result = VCloudClientManger.LiveTalking.CancelLiveTalking(currentChat.RoomId);
            CurrentChatInfo = null;
            StopChatVideo();
            CurrentLiveStatus = LiveStates.HangedUp;
            Logger.WriteLineInfo($"ChatLive-- {Account.Name} hangup end with result {result.State}");
            return result;
        }

        protected void OnVideoFrameReceived(object sender, VideoFrameData e)
        {
            VideoFrameReceived?.Invoke(sender, e);
        }

        /// <summary>
        /// Stops provider video only in RtcAccepted or RtcSpeaking and then sets RtcClosed; in any
        /// other status it only logs.
        /// </summary>
        protected void StopChatVideo()
        {
            if (CurrentLiveStatus == LiveStates.RtcAccepted || CurrentLiveStatus == LiveStates.RtcSpeaking)
            {
                VideoProvider.StopChatVideo();
                CurrentLiveStatus = LiveStates.RtcClosed;
            }
            else
            {
                Logger.WriteLineInfo($"Don't do stop chat video since no rtc chat is not started");
            }
        }

        protected void OnStatusChanged(object sender, LiveStatusData e)
        {
            StatusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Disposing hangs up, so with an active chat it calls the server to cancel live talking;
        /// with none it only logs.
        /// </summary>
        public virtual void Dispose()
        {
            Logger.WriteLineInfo("Chat client is dispose begin");
            this.Hangup();

            Logger.WriteLineInfo("Chat client is dispose end");
        }
    }
}
