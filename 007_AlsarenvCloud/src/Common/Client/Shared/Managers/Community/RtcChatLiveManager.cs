using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Plugins.CartSystem;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    class RtcChatLiveManager : ClientManager, IRtcChatLiveManager
    {
        /// <summary>
        /// Raised by OnTerminalIsLivingInOtherRoom, and only when the reported id equals
        /// TerminalInfo.Id.
        /// </summary>
        public event EventHandler TerminalIsLivingInOtherRoom;
        /// <summary>
        /// Carries the room id when the other side answers OtherIsBusy or TalkIsBusy. In that case
        /// no hint message is shown.
        /// </summary>
        public event EventHandler<string> OtherIsBusy;
        public event EventHandler<ChatInitiatorInfo> ChatRequestArrived;
        public event EventHandler<ChatSubscriberInfo> JoinChatNotifyArrived;
        public event EventHandler<CollectionChangedArgs<ChatVideo>> ChatVideoCollectionChanged;
        public event EventHandler<DisconnectedType> Disconnected;
        public event EventHandler<ChatSubscriberInfo> RejectChatNotifyArrived;
        public event EventHandler<RtcTerminalOccupiedInfo> RtmpReplaced;
        public event EventHandler<RefreshStatusInfo> RefreshStatusChanged;
        public event EventHandler<InteractiveBoardInfo> InteractiveBoardInfoArrived;
        /// <summary>
        /// Null until the first board message arrives, so readers must allow for null. It holds at
        /// most one entry per SubscriberId and ChatSubscriberId pair, because
        /// OnInteractiveBoardInfoArrived updates an existing entry in place instead of adding a
        /// second one.
        /// </summary>
        public List<InteractiveBoardInfo> InteractiveBoards { get; private set; }
        public event EventHandler<string> ClearInteractiveBoardArrived;

        private readonly IvCloudClientManager _vCloudClientManger;
        private readonly IAccountManager _accountManager;
        private readonly ILiveUSManager _liveUSManager;
        private readonly ILiveTalkingManager _liveTalkingManager;
        /// <summary>
        /// Backing field of CurrentLivingTableId. ExitChat empties it, and CloseTerminalChatVideo
        /// keeps cart terminal videos whose room equals it.
        /// </summary>
        private string _currentLiveChatTableId;
        /// <summary>
        /// Stores the audio-only choice of the last RequestChat. RequestRemoteDiagnosisChat sets it
        /// to false.
        /// </summary>
        private bool _onlyAudio;
        /// <summary>
        /// The single list of live streams. Every Add or Remove goes through its callback, which
        /// raises ChatVideoCollectionChanged.
        /// </summary>
        private readonly NotificationList<ChatVideo> _chatVideos;
        /// <summary>
        /// Read and written through the RtcClient property, so each assignment also moves the event
        /// subscriptions and disposes the previous connection.
        /// </summary>
        private RtcClient _rtcClient;
        private IUIManager _uiManager;
        /// <summary>
        /// Works as a flag for the terminal refresh loop: non-null means a refresh is running.
        /// Setting it back to null makes IsStopRefreshProcess end the loop at its next check.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// True from an incoming chat request until JoinChat, RejectChat or a disconnect clears it.
        /// While it is true, RequestChat and RequestRemoteDiagnosisChat refuse to start an outgoing
        /// call.
        /// </summary>
        private bool _isInReceiption;
        /// <summary>
        /// Read once in the constructor and stays false when no configuration manager is
        /// registered. It switches on the cart rules in JoinChat, OnJoinChatNotifyArrived and
        /// RequestTerminalLive.
        /// </summary>
        private bool _isCartSystem;

        /// <summary>
        /// Returns a new list built by ToList, so callers can enumerate it while the manager keeps
        /// adding and removing entries.
        /// </summary>
        public IReadOnlyList<ChatVideo> ChatVideos => _chatVideos.ToList();

        public string CurrentLivingTableId
        {
            get => _currentLiveChatTableId;
            set => _currentLiveChatTableId = value;
        }

        public string TerminalLiveMessageId { get; set; }

        public TerminalInfo TerminalInfo { get; set; }

        /// <summary>
        /// The managers are looked up once here. _vCloudClientManger is dereferenced straight away
        /// to subscribe, so it must be registered before this manager is created.
        /// </summary>
        public RtcChatLiveManager()
        {
            _chatVideos = new NotificationList<ChatVideo>(OnCollectionChangedCallback, 4);
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _vCloudClientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
            var clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            if (clientConfigurationManager != null)
            {
                _isCartSystem = clientConfigurationManager.IsCartSystemVersion;
            }
            _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            // These seven subscriptions are removed again in OnDisposeManagedResource.
            _vCloudClientManger.LiveTalking.ChatRequestArrived += OnChatRequestArrived;
            _vCloudClientManger.LiveTalking.JoinChatNotifyArrived += OnJoinChatNotifyArrived;
            _vCloudClientManger.LiveTalking.Disconnected += OnClientDisconnected;
            _vCloudClientManger.LiveTalking.RtcTerminalLiveDisconnected += OnRtcTerminalLiveDisconnected;
            _vCloudClientManger.LiveTalking.RejectChatNotifyArrived += OnRejectChatNotifyArrived;
            _vCloudClientManger.LiveTalking.InteractiveBoardInfoArrived += OnInteractiveBoardInfoArrived;
            _vCloudClientManger.LiveTalking.ClearInteractiveBoardArrived += OnClearInteractiveBoardArrived;
        }

        /// <summary>
        /// Empties the whole board cache whatever the payload is, then forwards the payload string
        /// to subscribers unchanged.
        /// </summary>
        private void OnClearInteractiveBoardArrived(object sender, string e)
        {
            InteractiveBoards?.Clear();
            ClearInteractiveBoardArrived?.Invoke(this, e);
        }

        /// <summary>
        /// Upserts by pair. For example, a second message for subscriber S and chat subscriber C
        /// overwrites the JsonData of the cached entry instead of adding one. The event still
        /// forwards the newly received object, not the cached one.
        /// </summary>
        private void OnInteractiveBoardInfoArrived(object sender, InteractiveBoardInfo e)
        {
            if (InteractiveBoards == null)
            {
                InteractiveBoards = new List<InteractiveBoardInfo>();
            }

            var board = InteractiveBoards.FirstOrDefault(x => x.SubscriberId == e.SubscriberId && x.ChatSubscriberId == e.ChatSubscriberId);
            if (board != null)
                board.JsonData = e.JsonData;
            else
                InteractiveBoards.Add(e);

            InteractiveBoardInfoArrived?.Invoke(this, e);
        }

        /// <summary>
        /// Ignores reports about any terminal other than the one stored in TerminalInfo, and does
        /// nothing when TerminalInfo is null.
        /// </summary>
        private void OnTerminalIsLivingInOtherRoom(object sender, string e)
        {
            if (TerminalInfo != null && TerminalInfo.Id == e)
            {
                TerminalIsLivingInOtherRoom(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Attempt counter for RefreshChatVideo, from 0 up to 3. Success, cancellation, an offline
        /// terminal, an exception and CloseRtcTerminalVideo all set it back to 0.
        /// </summary>
        int _tryConnectionTimes = 0;

        /// <summary>
        /// Reacts only when the first TerminalVideo in the list belongs to the terminal id in e.
        /// Other terminals and RTMP streams are ignored.
        /// </summary>
        async void OnRtcTerminalLiveDisconnected(object sender, string e)
        {
            var terminalVideo =
                _chatVideos.ToArray().Where(c => c is TerminalVideo).FirstOrDefault() as
                    TerminalVideo;
            if (terminalVideo == null || terminalVideo?.Terminal.Id != e)
                return;
            // When a refresh is already running, that loop handles the drop, so no second one is
            // started.
            if (_cancellationTokenSource == null)
            {
                // Runs on a worker thread because the 3-second pause and RefreshChatVideo, which
                // can sleep 15 seconds per attempt, would otherwise block the thread that raised
                // the event.
                await Task.Run(() =>
                    {
                        Thread.Sleep(3000);
                        _uiManager.ShowHintMessage("UrtTerminalDisconencted");
                        // Marks the video as failed before the refresh. RefreshChatVideo reports
                        // Success only after the video itself turns back to Success.
                        terminalVideo.CurrentRefreshStatus = RefreshStatus.Fail;
                        Logger.WriteLineInfo($"Refresh is called due to the terminal client disconnected");
                        RefreshChatVideo();
                    }
                );
            }
        }

        private void OnRTMPReplaced(object sender, RtcTerminalOccupiedInfo e)
        {
            RtmpReplaced?.Invoke(this, e);
        }

        /// <summary>
        /// Handles disconnects from both the LiveTalking client and the current RtcClient. The
        /// receiving state is cleared and the chat is torn down.
        /// </summary>
        private void OnClientDisconnected(object sender, DisconnectedType e)
        {
            _isInReceiption = false;
            // Terminal streams are closed only for DisconnectedType.ByClient. For any other type,
            // ExitChat runs with exitTerminal false, so TerminalVideo and RtmpTerminalVideo
            // entries stay in the list.
            ExitChat("OnClientDisconnected" + e.ToString(), e == DisconnectedType.ByClient);
            Disconnected?.Invoke(this, e);
        }

        private void OnCollectionChangedCallback(object sender, CollectionChangedArgs<ChatVideo> e)
        {
            ChatVideoCollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// A terminal joining the room needs no action here. For a user joining, this is where the
        /// remote video that RequestChat added but did not start gets started.
        /// </summary>
        private void OnJoinChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            var roomId = e.RoomId;
            var recipientId = e.Id;
            var role = e.SubscriberType;
            if (role == AccountType.Terminal)
            {
                return;
            }
            // In a cart system build, a peer joining stops and removes every RTC and RTMP terminal
            // stream before the remote video starts. Unlike the close methods, no stop or quit
            // request is sent to the server here.
            if (_isCartSystem)
            {
                var currentTerminalVideos = _chatVideos.ToArray().Where(x => x is TerminalVideo);
                foreach (var terminalVideo in currentTerminalVideos)
                {
                    terminalVideo.Stop();
                    _chatVideos.Remove(terminalVideo);
                }
                var rtmpTerminalVideos = _chatVideos.ToArray().Where(x => x is RtmpTerminalVideo);
                foreach (var rtmpTerminalVideo in rtmpTerminalVideos)
                {
                    rtmpTerminalVideo.Stop();
                    _chatVideos.Remove(rtmpTerminalVideo);
                }
            }
            // Picks the first plain remote video of the joined room. Terminal videos are excluded
            // even though the filter tests for RemoteVideo.
            var remotevidio = _chatVideos.FirstOrDefault(x => x is RemoteVideo && !(x is TerminalVideo)
                                                              && x.RoomId == roomId);
            if (remotevidio != null)
            {

                remotevidio.Start();
            }
            JoinChatNotifyArrived?.Invoke(this, e);
        }

        private void OnChatRequestArrived(object sender, ChatInitiatorInfo e)
        {
            // Set before the event is raised, so a handler that tries RequestChat is already
            // refused.
            _isInReceiption = true;
            ChatRequestArrived?.Invoke(this, e);
        }

        private void OnRejectChatNotifyArrived(object sender, ChatSubscriberInfo e)
        {
            // Leaves any terminal stream running (exitTerminal false) and removes only the chat
            // streams.
            ExitChat("OnRejectChatNotifyArrived", false);
            RejectChatNotifyArrived?.Invoke(this, e);
        }

        /// <summary>
        /// Accepts an incoming request. Returns true only when the server answers OK, and on any
        /// other path leaves no new video in the list.
        /// </summary>
        public bool JoinChat(string roomId, string initiatorId, bool onlyAudio = false)
        {
            try
            {
                _isInReceiption = false;

                // Camera preview and the self and preview lives are shut down before the chat
                // streams are created. JoinChat reads these objects without null checks, unlike
                // RequestChat.
                if (SystemSettingViewModel.CameraPreviewer.IsActive)
                {
                    SystemSettingViewModel.CameraPreviewer.IsActive = false;
                }

                if (_liveTalkingManager.SelfCameraLive.IsLive)
                {
                    _liveTalkingManager.SelfCameraLive.Dispose();
                }

                if (_liveTalkingManager.CameraPreviewLive.IsLive)
                {
                    _liveTalkingManager.CameraPreviewLive.Dispose();
                }

                // Any earlier local or remote chat stream is stopped and removed, so at most one
                // of each exists after a join.
                var localVideo = _chatVideos.FirstOrDefault(x => x is LocalVideo);
                if (localVideo != null)
                {
                    localVideo.Stop();
                    _chatVideos.Remove(localVideo);
                }
                var remoteVideo = _chatVideos.FirstOrDefault(x => x is RemoteVideo && !(x is TerminalVideo));
                if (remoteVideo != null)
                {
                    remoteVideo.Stop();
                    _chatVideos.Remove(remoteVideo);
                }

                var terminalVideos = _chatVideos.ToArray().Where(x => x is TerminalVideo);
                foreach (var terminalVideo in terminalVideos)
                {
                    // In a cart system build every RTC terminal is closed. Otherwise only
                    // terminals in other rooms are closed. For example, joining room A keeps a
                    // terminal video in room A and closes one in room B.
                    if (_isCartSystem || roomId != terminalVideo.RoomId)
                    {
                        CloseRtcTerminalVideo(terminalVideo);
                        // Clearing RtcClient disposes the connection the closed terminal used, so
                        // the check below builds a new client bound to roomId. A terminal in the
                        // same room keeps the existing client.
                        RtcClient = null;
                        TerminalInfo = null;
                        TerminalLiveMessageId = string.Empty;
                    }
                }

                var rtmpTerminalVideos = _chatVideos.ToArray().Where(x => x is RtmpTerminalVideo);
                foreach (var rtmpTerminalVideo in rtmpTerminalVideos)
                {
                    if (_isCartSystem || roomId != rtmpTerminalVideo.RoomId)
                    {
                        CloseRtmpTerminalVideo(rtmpTerminalVideo);
                        TerminalInfo = null;
                        TerminalLiveMessageId = string.Empty;
                    }
                }

                var _uiManager = AppManager.Instance.GetManager<IUIManager>();
                AccountDetail account = _accountManager.CurrentAccountDetail;
                // A missing account is reported with the same RtcUrlIsEmpty hint as a missing
                // server URL.
                if (account == null)
                {
                    _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                    return false;
                }
                var accountId = account.Id;
                if (RtcClient == null)
                {
                    var url = _vCloudClientManger.LiveTalking.GetLiveServiceUrl();
                    if (string.IsNullOrEmpty(url))
                    {
                        _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                        return false;
                    }

                    RtcClient = new RtcClient(url, roomId);
                }

                // Both videos are started only once the server answers OK. If the join fails, they
                // are never started nor added to the list.
                var localvideo = new LocalVideo(roomId, accountId, onlyAudio);
                var remotevideo = new RemoteVideo(roomId, account.Id, initiatorId, onlyAudio);
                ChatRequestResult result = RtcClient.RequestJoinRtcChatLive(roomId, accountId, onlyAudio);

                if (result != null)
                {
                    // Both streams are started and added only here. Unlike RequestChat, the remote
                    // stream starts right away, because the initiator is already in the room.
                    if (result.State == LiveStates.OK)
                    {
                        localvideo.Start(true);
                        remotevideo.Start(true);
                        _chatVideos.Add(localvideo);
                        _chatVideos.Add(remotevideo);
                        // Clears boards left over from an earlier chat, so GetInteractiveBoardInfo
                        // does not return them for this one.
                        InteractiveBoards?.Clear();
                        Logger.WriteLineInfo("RtcChatLiveManager - RequestJoinRtcChatLive success");
                        return true;
                    }
                    else if (result.State == LiveStates.FriendsAccountIsOffline)
                    {
                        return false;
                    }
                    _uiManager.ShowHintMessage(result.State.ToString());
                }
                else
                {
                    _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                }

                return false;
            }
            catch (Exception ex)
            {
                // Any exception discards and disposes the connection through the setter, even when
                // a terminal stream was using it.
                RtcClient = null;
                Logger.WriteLineError($"JoinChat ex:{ex}");
                return false;
            }
        }

        /// <summary>
        /// Sends a rejection for the room, creating a client if needed. With no signed-in account
        /// it only clears the receiving state.
        /// </summary>
        public void RejectChat(string roomId)
        {
            try
            {
                _isInReceiption = false;

                var account = _accountManager.CurrentAccountDetail;
                if (account != null)
                {
                    var _uiManager = AppManager.Instance.GetManager<IUIManager>();
                    if (RtcClient == null)
                    {
                        var url = _vCloudClientManger.LiveTalking.GetLiveServiceUrl();
                        if (string.IsNullOrEmpty(url))
                        {
                            _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                            return;
                        }

                        RtcClient = new RtcClient(url, roomId);
                    }

                    ChatRequestResult result = RtcClient.RequestRejectRtcChatLive(roomId, account.Id);
                    if (result != null && result.State == LiveStates.OK)
                    {
                        Logger.WriteLineInfo("RtcChatLiveManager - RejectChat success");
                    }
                    else
                    {
                        // Shows the returned state name as a hint whenever the answer is not OK.
                        _uiManager.ShowHintMessage(result.State.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                RtcClient = null;
                Logger.WriteLineError($"RequestChat ex:{ex}");
            }
        }

        /// <summary>
        /// Starts an outgoing call. It is refused while an incoming request is pending, so the user
        /// cannot call out and be called at the same time.
        /// </summary>
        public bool RequestChat(string roomId, string recipientId, bool onlyAudio = false)
        {
            if (_isInReceiption)
            {
                _uiManager.ShowHintMessage("InChatReceiption");
                return false;
            }

            var account = _accountManager.CurrentAccountDetail;
            // Both videos are built before the try block so the catch can check whether they were
            // already added and remove them.
            var localvideo = new LocalVideo(roomId, account.Id, onlyAudio);
            var remotevideo = new RemoteVideo(roomId, account.Id, recipientId, onlyAudio);
            try
            {
                var localVideo = _chatVideos.FirstOrDefault(x => x is LocalVideo);
                if (localVideo != null)
                {
                    localVideo.Stop();
                    _chatVideos.Remove(localVideo);
                }

                var remoteVideo = _chatVideos.FirstOrDefault(x => x is RemoteVideo && !(x is TerminalVideo));
                if (remoteVideo != null)
                {
                    remoteVideo.Stop();
                    _chatVideos.Remove(remoteVideo);
                }

                // Same device release as in JoinChat, but with null checks, so a missing previewer
                // or live object is skipped.
                if (SystemSettingViewModel.CameraPreviewer?.IsActive == true)
                {
                    SystemSettingViewModel.CameraPreviewer.IsActive = false;
                }
                if (_liveTalkingManager?.SelfCameraLive?.IsLive == true)
                {
                    _liveTalkingManager.SelfCameraLive.Dispose();
                }

                if (_liveTalkingManager?.CameraPreviewLive?.IsLive == true)
                {
                    _liveTalkingManager.CameraPreviewLive.Dispose();
                }

                _onlyAudio = onlyAudio;
                var _uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (RtcClient == null)
                {
                    var url = _vCloudClientManger.LiveTalking.GetLiveServiceUrl();
                    if (string.IsNullOrEmpty(url))
                    {
                        _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                        return false;
                    }

                    RtcClient = new RtcClient(url, roomId);
                }

                ChatRequestResult result = RtcClient.RequestRtcChatLive(roomId, account.Id, AccountType.User, recipientId, onlyAudio);

                // On OK only the local stream starts. The remote one is added stopped and is
                // started by OnJoinChatNotifyArrived once the recipient joins this room.
                if (result != null && result.State == LiveStates.OK)
                {
                    localvideo.Start(true);
                    _chatVideos.Add(localvideo);
                    _chatVideos.Add(remotevideo);
                    InteractiveBoards?.Clear();
                    Logger.WriteLineInfo("RtcChatLiveManager - RequestRtcChatLive success");
                    return true;
                }

                if (result != null)
                {
                    // A busy callee is reported through the OtherIsBusy event instead of a hint.
                    if (result.State == LiveStates.OtherIsBusy || result.State == LiveStates.TalkIsBusy)
                    {
                        OtherIsBusy?.Invoke(this, roomId);
                        return false;
                    }
                    _uiManager.ShowHintMessage(result.State.ToString());
                }
                else
                {
                    _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                }

                return false;
            }
            catch (Exception ex)
            {
                if (_chatVideos.Contains(localvideo))
                {
                    localvideo.Stop();
                    _chatVideos.Remove(localvideo);
                }
                if (_chatVideos.Contains(remotevideo))
                {
                    remotevideo.Stop();
                    _chatVideos.Remove(remotevideo);
                }
                // The connection is kept when a TerminalVideo still streams over it. Otherwise it
                // is disposed so the next request builds a fresh one.
                if (!_chatVideos.Any(x => x is TerminalVideo))
                {
                    RtcClient = null;
                }

                Logger.WriteLineError($"RequestChat ex:{ex}");
                return false;
            }
        }

        /// <summary>
        /// Same flow as RequestChat, but it always records _onlyAudio as false and sends terminalId
        /// along with the request. It does not add a terminal stream itself.
        /// </summary>
        public bool RequestRemoteDiagnosisChat(string roomId, string recipientId, string terminalId)
        {
            if (_isInReceiption)
            {
                _uiManager.ShowHintMessage("InChatReceiption");
                return false;
            }

            var account = _accountManager.CurrentAccountDetail;
            var localvideo = new LocalVideo(roomId, account.Id);
            var remotevideo = new RemoteVideo(roomId, account.Id, recipientId);
            try
            {
                var localVideo = _chatVideos.FirstOrDefault(x => x is LocalVideo);
                if (localVideo != null)
                {
                    localVideo.Stop();
                    _chatVideos.Remove(localVideo);
                }

                var remoteVideo = _chatVideos.FirstOrDefault(x => x is RemoteVideo && !(x is TerminalVideo));
                if (remoteVideo != null)
                {
                    remoteVideo.Stop();
                    _chatVideos.Remove(remoteVideo);
                }

                if (SystemSettingViewModel.CameraPreviewer?.IsActive == true)
                {
                    SystemSettingViewModel.CameraPreviewer.IsActive = false;
                }
                if (_liveTalkingManager?.SelfCameraLive?.IsLive == true)
                {
                    _liveTalkingManager.SelfCameraLive.Dispose();
                }

                if (_liveTalkingManager?.CameraPreviewLive?.IsLive == true)
                {
                    _liveTalkingManager.CameraPreviewLive.Dispose();
                }

                _onlyAudio = false;
                var _uiManager = AppManager.Instance.GetManager<IUIManager>();
                if (RtcClient == null)
                {
                    var url = _vCloudClientManger.LiveTalking.GetLiveServiceUrl();
                    if (string.IsNullOrEmpty(url))
                    {
                        _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                        return false;
                    }

                    RtcClient = new RtcClient(url, roomId);
                }

                ChatRequestResult result = RtcClient.RequestRemoteDiagnosisChatLive(roomId, account.Id, recipientId, terminalId);

                if (result != null && result.State == LiveStates.OK)
                {
                    localvideo.Start(true);
                    _chatVideos.Add(localvideo);
                    _chatVideos.Add(remotevideo);
                    InteractiveBoards?.Clear();
                    // Logs the same success text as RequestChat.
                    Logger.WriteLineInfo("RtcChatLiveManager - RequestRtcChatLive success");
                    return true;
                }

                if (result != null)
                {
                    if (result.State == LiveStates.OtherIsBusy || result.State == LiveStates.TalkIsBusy)
                    {
                        OtherIsBusy?.Invoke(this, roomId);
                        return false;
                    }
                    _uiManager.ShowHintMessage(result.State.ToString());
                }
                else
                {
                    _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
                }

                return false;
            }
            catch (Exception ex)
            {
                if (_chatVideos.Contains(localvideo))
                {
                    localvideo.Stop();
                    _chatVideos.Remove(localvideo);
                }
                if (_chatVideos.Contains(remotevideo))
                {
                    remotevideo.Stop();
                    _chatVideos.Remove(remotevideo);
                }
                if (!_chatVideos.Any(x => x is TerminalVideo))
                {
                    RtcClient = null;
                }

                Logger.WriteLineError($"RequestChat ex:{ex}");
                return false;
            }
        }

        /// <summary>
        /// Assigning the same instance does nothing. Assigning a different value unhooks and
        /// disposes the old client before storing the new one, then hooks the new one. Assigning
        /// null therefore closes the connection.
        /// </summary>
        RtcClient RtcClient
        {
            get => _rtcClient;
            set
            {
                if (_rtcClient != value)
                {
                    if (_rtcClient != null)
                    {
                        _rtcClient.Disconnected -= OnClientDisconnected;
                        _vCloudClientManger.LiveTalking.RtcTerminalLiveDisconnected -= OnRtcTerminalLiveDisconnected;
                        _rtcClient.Dispose();
                    }
                    _rtcClient = value;
                    if (_rtcClient != null)
                    {
                        _rtcClient.Disconnected += OnClientDisconnected;
                        // The terminal disconnect handler is also added and removed here, next to
                        // the one added in the constructor, and follows each client assignment.
                        _vCloudClientManger.LiveTalking.RtcTerminalLiveDisconnected += OnRtcTerminalLiveDisconnected;
                    }
                }
            }
        }

        protected override void OnDisposeManagedResource()
        {
            // Clearing RtcClient first disposes the connection and removes its handlers, then the
            // constructor subscriptions are undone before the base cleanup.
            RtcClient = null;
            _vCloudClientManger.LiveTalking.ChatRequestArrived -= OnChatRequestArrived;
            _vCloudClientManger.LiveTalking.JoinChatNotifyArrived -= OnJoinChatNotifyArrived;
            _vCloudClientManger.LiveTalking.Disconnected -= OnClientDisconnected;
            _vCloudClientManger.LiveTalking.RejectChatNotifyArrived -= OnRejectChatNotifyArrived;
            _vCloudClientManger.LiveTalking.RtcTerminalLiveDisconnected -= OnRtcTerminalLiveDisconnected;
            _vCloudClientManger.LiveTalking.InteractiveBoardInfoArrived -= OnInteractiveBoardInfoArrived;
            _vCloudClientManger.LiveTalking.ClearInteractiveBoardArrived -= OnClearInteractiveBoardArrived;
            base.OnDisposeManagedResource();
        }

        /// <summary>
        /// Logs "ExitChat" as the caller.
        /// </summary>
        public void ExitChat(bool exitTerminal = true) => ExitChat(nameof(ExitChat), exitTerminal);

        /// <summary>
        /// Tears down the chat streams and, when exitTerminal is true, the terminal streams too. An
        /// empty list returns at once without touching _currentLiveChatTableId or the refresh
        /// state.
        /// </summary>
        public void ExitChat(string callerDescription, bool exitTerminal = true)
        {
            Logger.WriteLineInfo("The chat exiting is called by: " + callerDescription);
            if (_chatVideos.Count == 0)
            {
                Logger.WriteLineInfo("Exiting chat while there is no terminal in list.");
                return;
            }
            _currentLiveChatTableId = string.Empty;
            // Clearing the flag makes a running RefreshChatVideo stop at its next check.
            _cancellationTokenSource = null;
            // When no terminal stream exists, the connection is disposed at once, because nothing
            // else uses it after the chat streams go.
            if (!_chatVideos.Any(c => c is RtmpTerminalVideo || c is TerminalVideo))
            {
                RtcClient = null;
            }
            if (exitTerminal)
            {
                var rtcTerminalVideos = _chatVideos.ToArray().Where(x => x is TerminalVideo);
                foreach (var rtcTerminalVideo in rtcTerminalVideos)
                {
                    CloseRtcTerminalVideo(rtcTerminalVideo);
                }
                // After the RTC terminals are closed, the client is discarded, so the next request
                // starts a new connection.
                if (RtcClient != null)
                {
                    RtcClient = null;
                }

                var rtmpTerminalVideos = _chatVideos.ToArray().Where(x => x is RtmpTerminalVideo);
                foreach (var rtmpTerminalVideo in rtmpTerminalVideos)
                {
                    CloseRtmpTerminalVideo(rtmpTerminalVideo);
                }
            }
            // Removes the remote chat streams but not the terminal streams, which are handled by
            // the branch above.
            var remoteVideos = _chatVideos.ToArray().Where(f => f is RemoteVideo && !(f is TerminalVideo) && !(f is RtmpTerminalVideo));
            foreach (var remoteVideo in remoteVideos)
            {
                remoteVideo.Stop();
                _chatVideos.Remove(remoteVideo);
                Logger.WriteLineInfo(" RemoteVideo are removed succeccfully.");
            }
            // Cart terminal videos are closed through the RTMP quit path whatever exitTerminal is.
            var cartTerminalVideos = _chatVideos.ToArray().Where(x => x is CartTerminalVideo);
            foreach (var cartTerminalVideo in cartTerminalVideos)
            {
                CloseCartTerminalVideo(cartTerminalVideo);
            }
            // Example: with LocalVideo, RemoteVideo and TerminalVideo in the list and exitTerminal
            // false, the client is kept, RemoteVideo goes above, LocalVideo goes here, and only
            // TerminalVideo remains.
            var chatbasedVideos = !exitTerminal ? _chatVideos.ToArray().Where(c => !(c is TerminalVideo) && !(c is RtmpTerminalVideo))
                                : _chatVideos.ToArray();
            foreach (var video in chatbasedVideos)
            {
                Logger.WriteLineInfo(" chatvideo " + video.GetType().Name + " are removed begin.");
                video.Stop();
                _chatVideos.Remove(video);
                Logger.WriteLineInfo(" chatvideo " + video.GetType().Name + " are removed end.");
            }
        }

        /// <summary>
        /// Uses the same quit-and-remove path as an RTMP terminal.
        /// </summary>
        private void CloseCartTerminalVideo(ChatVideo video)
        {
            Logger.WriteLineInfo("Begin quit cart terminal chatting");
            CloseRtmpTerminalVideo(video);
        }

        /// <summary>
        /// Asks the ultrasonic live manager to quit the stream for the video's ChatSubscriberId.
        /// The finally block stops and removes the video even when quitting throws.
        /// </summary>
        private void CloseRtmpTerminalVideo(ChatVideo video)
        {
            try
            {
                Logger.WriteLineInfo("Begin quit rtmp chatting");
                _liveUSManager.UltrasonicMachineLive.QuitLive(video.ChatSubscriberId, FeatureSource.Community);
                Logger.WriteLineInfo("Quit rtmp chatting succeccfully.");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RtmpTerminalVideo close ex:{ex}");
            }
            finally
            {
                video.Stop();
                _chatVideos.Remove(video);
                Logger.WriteLineInfo("RtmpTerminalVideo removed succeccfully.");
            }
        }

        /// <summary>
        /// For a TerminalVideo, tells the server to stop the terminal live, marks it not live and
        /// raises ClearRefresh. Any exception, including a missing account, discards the
        /// connection. The video is always stopped and removed.
        /// </summary>
        private void CloseRtcTerminalVideo(ChatVideo video)
        {
            try
            {
                if (video is TerminalVideo terminalVideo)
                {
                    var accountDetail = _accountManager.CurrentAccountDetail;
                    if (accountDetail == null)
                    {
                        throw new ArgumentNullException("CurrentAccountDetail");
                    }
                    var roomId = video.RoomId;
                    RtcClient.RequestStopTerminalLive(roomId, terminalVideo.Terminal.Id, accountDetail.Id);
                    (video as TerminalVideo).IsLive = false;
                    RefreshStatusChanged.Invoke(this, new RefreshStatusInfo()
                    {
                        MessageId = string.Empty,
                        RefreshStatus = RefreshStatus.ClearRefresh,
                        CurrentAttempt = 0,
                        RoomId = roomId,
                        TerminalId = string.Empty
                    });
                }
            }
            catch (Exception ex)
            {
                RtcClient = null;
                Logger.WriteLineError($"rtc Terminal close ex:{ex}");
            }
            finally
            {
                video.Stop();
                // Detaches the refresh handler from the first TerminalVideo still in the list,
                // before this video is removed.
                var rtcTerminalVideo = _chatVideos.FirstOrDefault(c => c is TerminalVideo) as TerminalVideo;
                rtcTerminalVideo.RefreshCaseHappend -= OnRefreshCaseHappend;
                _chatVideos.Remove(video);
                // Resetting the flag and the counter ends any refresh loop for the closed terminal
                // at its next check.
                _cancellationTokenSource = null;
                _tryConnectionTimes = 0;
            }
        }

        /// <summary>
        /// The interface version always passes isRemoteDiagnosis as false.
        /// </summary>
        void IRtcChatLiveManager.RequestTerminalLive(string roomId, string terminalId, string messageId, bool isRetry) =>
            RequestTerminalLive(roomId, terminalId, messageId, isRetry);

        /// <summary>
        /// Starts a terminal stream in the room. Unless isRetry is set, it refuses when any
        /// terminal stream already exists, so at most one runs. Terminals that support RTC go
        /// through ConnectionRtcTerminal, and the rest go through the ultrasonic RTMP live.
        /// </summary>
        public void RequestTerminalLive(string roomId, string terminalId, string messageId, bool isRetry = false, bool isRemoteDiagnosis = false)
        {
            if (!_vCloudClientManger.IsConnected)
            {
                _uiManager.ShowHintMessage("ConnectServerFailed");
                return;
            }

            Logger.WriteLineInfo($"RequestTerminalLive begin");

            if (_chatVideos.Any(c => c is TerminalVideo || c is RtmpTerminalVideo) && !isRetry)
            {
                _uiManager.ShowHintMessage("TerminalLivingOnChatTable");
                return;
            }

            // A terminal with no live info is treated as offline and reported through
            // RefreshStatusChanged instead of a hint.
            var terminalInfo = GetTeminalInfo(terminalId);
            if (terminalInfo != null)
            {
                TerminalInfo = terminalInfo;
                TerminalLiveMessageId = messageId;
                // This removal only finds something on a retry, because a non-retry call with an
                // existing terminal stream returned above.
                var currentTerminalVideo = _chatVideos.FirstOrDefault(c => c is TerminalVideo || c is RtmpTerminalVideo);
                var rtcTerminalVideo = currentTerminalVideo as TerminalVideo;
                if (rtcTerminalVideo != null)
                {
                    rtcTerminalVideo.Stop();
                    rtcTerminalVideo.RefreshCaseHappend -= OnRefreshCaseHappend;
                }
                _chatVideos.Remove(currentTerminalVideo);

                if (_isCartSystem)
                {
                    var localTerminalInfo = AppManager.Instance.GetManager<IVBoxControlManager>();
                    // The local terminal is matched by name, ignoring case. It is added as a
                    // CartTerminalVideo directly, with no server request, and only when none
                    // exists yet.
                    if (!string.IsNullOrEmpty(localTerminalInfo?.TerminalName) &&
                        localTerminalInfo.TerminalName.Equals(terminalInfo.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        if (_chatVideos.Any(c => c.GetType() == typeof(CartTerminalVideo)))
                        {
                            _uiManager.ShowHintMessage("CartSystemIsLiving");
                            return;
                        }
                        var cartTerminalVideo = new CartTerminalVideo(roomId, terminalId, terminalInfo);
                        _chatVideos.Add(cartTerminalVideo);
                        return;
                    }
                    else if (_chatVideos.Any(c => c.GetType() == typeof(RemoteVideo)))
                    {
                        _uiManager.ShowHintMessage("CartSystemIsLiving");
                        return;
                    }
                }
                var accountDetail = _accountManager.CurrentAccountDetail;
                var isSupportRtc = terminalInfo.IsSupportRtc;
                if (isSupportRtc)
                {
                    var terminalVideo = new TerminalVideo(roomId, accountDetail.Id, terminalInfo);
                    var url = GetRtcServerUrl();
                    if (!string.IsNullOrEmpty(url))
                    {
                        // ConnectionRtcTerminal adds the video on success. Passing isRetry |
                        // isRemoteDiagnosis makes a ServiceIsBusy answer count as success, so a
                        // retry against a busy service still adds the video and marks it live.
                        var state = ConnectionRtcTerminal(terminalVideo, url, false, isRetry | isRemoteDiagnosis);
                    }
                    Logger.WriteLineInfo($"RequestTerminalLive end");
                }
                else
                {
                    // A null player adds nothing, and no hint is shown here.
                    var usLivePlayer = _liveUSManager.UltrasonicMachineLive.RequestLive(terminalInfo, FeatureSource.Community, messageId, roomId);
                    if (usLivePlayer != null)
                    {
                        var rtmpTerminalVideo = new RtmpTerminalVideo(roomId, terminalId, usLivePlayer);
                        _chatVideos.Add(rtmpTerminalVideo);
                    }
                }
            }
            else
            {
                RefreshStatusChanged?.Invoke(this, new RefreshStatusInfo()
                {
                    MessageId = messageId,
                    RefreshStatus = RefreshStatus.TerminalIsOffline,
                    CurrentAttempt = 2,
                    RoomId = roomId,
                    TerminalId = terminalId
                });
            }
        }

        /// <summary>
        /// Shows the RtcUrlIsEmpty hint when the URL is missing but still returns it, so callers
        /// must check for empty themselves.
        /// </summary>
        private string GetRtcServerUrl()
        {
            var url = _vCloudClientManger.LiveTalking.GetLiveServiceUrl();
            if (string.IsNullOrEmpty(url))
            {
                _uiManager.ShowHintMessage(LiveStates.RtcUrlIsEmpty.ToString());
            }

            return url;
        }

        /// <summary>
        /// Raised by the TerminalVideo. Fail runs the refresh loop on the raising thread. Success
        /// clears the running flag and reports Success with the current attempt count.
        /// </summary>
        private void OnRefreshCaseHappend(object sender, RefreshStatus e)
        {
            try
            {
                if (e == RefreshStatus.Fail)
                {
                    RefreshChatVideo();
                }
                else if (e == RefreshStatus.Success)
                {
                    var rtcTerminalVideo = _chatVideos.FirstOrDefault(c => c is TerminalVideo) as TerminalVideo;
                    _cancellationTokenSource = null;
                    RefreshStatusChanged.Invoke(this, new RefreshStatusInfo()
                    {
                        MessageId = TerminalLiveMessageId,
                        RefreshStatus = RefreshStatus.Success,
                        CurrentAttempt = _tryConnectionTimes,
                        RoomId = rtcTerminalVideo.RoomId,
                        TerminalId = rtcTerminalVideo.Terminal.Id
                    });
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"Refresh erro: {exception}");
            }
            finally
            {
                // For Fail, this runs only after RefreshChatVideo returns, so the counter starts
                // at 0 for the next refresh.
                _tryConnectionTimes = 0;
            }
        }

        /// <summary>
        /// Retries the RTC terminal connection at most three times, each followed by a 15-second
        /// wait, so it can block its thread for about 45 seconds. A non-null flag means another
        /// loop owns the refresh.
        /// </summary>
        private void RefreshChatVideo()
        {
            try
            {
                if (_cancellationTokenSource != null)
                {
                    Logger.WriteLineInfo("Now is refreshing, do nothing for current refresh");
                    return; //now, is refreshing, so do nothing at current time
                }
                _cancellationTokenSource = new CancellationTokenSource();
                var rtcTerminalVideo = _chatVideos.FirstOrDefault(c => c is TerminalVideo) as TerminalVideo;
                var url = GetRtcServerUrl();
                if (string.IsNullOrEmpty(url))
                {
                    Logger.WriteLineInfo("Refresh is cancelled due to url is empty.");
                    return;
                }

                // Example: attempts 0, 1 and 2 each report Fail and raise the counter, and the
                // third one clears the flag and sets the counter to 0. The condition holds again,
                // but the next IsStopRefreshProcess sees the null flag and breaks.
                while (_tryConnectionTimes < 3)
                {
                    if (IsStopRefreshProcess("Cancelled at the begining of refreshing in refresh process while loop"))
                    {
                        break;
                    }

                    Logger.WriteLineInfo($"Try connection terminal {_tryConnectionTimes}");
                    var state = ConnectionRtcTerminal(rtcTerminalVideo, url, true);
                    // An offline terminal ends the refresh at once. It is reported as
                    // TerminalIsOffline and the refresh state is reset.
                    if (state == LiveStates.TerminalOffLine)
                    {
                        RefreshStatusChanged?.Invoke(this, new RefreshStatusInfo()
                        {
                            MessageId = TerminalLiveMessageId,
                            RefreshStatus = RefreshStatus.TerminalIsOffline,
                            CurrentAttempt = 2,
                            RoomId = rtcTerminalVideo.RoomId,
                            TerminalId = rtcTerminalVideo.Terminal.Id
                        });
                        _cancellationTokenSource = null;
                        _tryConnectionTimes = 0;
                        break;
                    }
                    if (IsStopRefreshProcess("Cancelled after ConnectionRtcTerminal in refresh process while loop"))
                    {
                        break;
                    }
                    // Before the wait, an attempt whose video has not yet reached Success is
                    // reported with status None and the attempt number.
                    if (rtcTerminalVideo.CurrentRefreshStatus != RefreshStatus.Success)
                    {
                        RefreshStatusChanged.Invoke(this, new RefreshStatusInfo()
                        {
                            MessageId = TerminalLiveMessageId,
                            RefreshStatus = RefreshStatus.None,
                            CurrentAttempt = _tryConnectionTimes,
                            RoomId = rtcTerminalVideo.RoomId,
                            TerminalId = rtcTerminalVideo.Terminal.Id
                        });
                    }
                    // Gives the restarted terminal stream time to report its state before
                    // CurrentRefreshStatus is checked.
                    Thread.Sleep(15000);
                    if (IsStopRefreshProcess("Cancelled after sleep 15000 ms in refresh process while loop"))
                    {
                        break;
                    }
                    // Success needs both a TerminalIsLiving answer and a video that has reported
                    // Success. An OK answer alone counts as a failed attempt here.
                    if (state == LiveStates.TerminalIsLiving
                        && rtcTerminalVideo.CurrentRefreshStatus == RefreshStatus.Success)
                    {
                        RefreshStatusChanged.Invoke(this, new RefreshStatusInfo()
                        {
                            MessageId = TerminalLiveMessageId,
                            RefreshStatus = RefreshStatus.Success,
                            CurrentAttempt = _tryConnectionTimes,
                            RoomId = rtcTerminalVideo.RoomId,
                            TerminalId = rtcTerminalVideo.Terminal.Id
                        });
                        break;
                    }
                    RefreshStatusChanged.Invoke(this, new RefreshStatusInfo()
                    {
                        MessageId = TerminalLiveMessageId,
                        RefreshStatus = RefreshStatus.Fail,
                        CurrentAttempt = _tryConnectionTimes,
                        RoomId = rtcTerminalVideo.RoomId,
                        TerminalId = rtcTerminalVideo.Terminal.Id
                    });
                    _tryConnectionTimes += 1;
                    if (_tryConnectionTimes >= 3)
                    {
                        _cancellationTokenSource = null;
                        _tryConnectionTimes = 0;
                    }
                }
            }
            catch (Exception exception)
            {
                _cancellationTokenSource = null;
                _tryConnectionTimes = 0;
                Logger.WriteLineError($"Exception happened while refresh terminal:{exception}");
            }
        }

        /// <summary>
        /// Returns true when the flag was cleared elsewhere or its token was cancelled, and resets
        /// the counter in both cases, so every checkpoint in the loop ends the refresh the same
        /// way.
        /// </summary>
        private bool IsStopRefreshProcess(string cancellationInfo)
        {
            try
            {
                if (_cancellationTokenSource == null)
                {
                    Logger.WriteLineInfo($"Task is cancelled at-:{cancellationInfo}-: and the current refresh times is {_tryConnectionTimes}");
                    _tryConnectionTimes = 0;
                    return true;
                }
                // ThrowIfCancellationRequested throws OperationCanceledException when cancelled.
                // The catch below turns that into true.
                _cancellationTokenSource?.Token.ThrowIfCancellationRequested();
            }
            catch (Exception)
            {
                Logger.WriteLineInfo($"Task is cancelled at-:{cancellationInfo}-: and the current refresh times is {_tryConnectionTimes}");
                _tryConnectionTimes = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requests the terminal live on the shared client, creating one for the video's room if
        /// needed. On a refresh it first stops the terminal live, and it checks for cancellation
        /// between steps, returning Cancelled. Exceptions are mapped to timeout or error states.
        /// </summary>
        private Alsaren.vCloud.Protocol.Infrastructures.LiveStates ConnectionRtcTerminal(TerminalVideo terminalVideo, string url,
            bool isRefresh = false, bool isIgnoreServiceBusy = false)
        {
            try
            {
                if (isRefresh && IsStopRefreshProcess("Cancelled while begin connect rtc terminal"))
                {
                    return LiveStates.Cancelled;
                }
                if (RtcClient == null)
                {
                    RtcClient = new RtcClient(url, terminalVideo.RoomId);
                }
                if (isRefresh)
                {
                    var accountDetail = _accountManager.CurrentAccountDetail;
                    if (accountDetail == null)
                    {
                        throw new ArgumentNullException("CurrentAccountDetail");
                    }
                    RtcClient.RequestStopTerminalLive(terminalVideo.RoomId, terminalVideo.Terminal.Id, accountDetail.Id);
                }
                if (isRefresh && IsStopRefreshProcess("Cancelled while begin connect rtc terminal"))
                {
                    return LiveStates.Cancelled;
                }
                // Reads CurrentAccountDetail again here, so this throws without a signed-in
                // account and ends in the TerminalRequestError branch.
                var result = RtcClient.RequestTerminalLive(terminalVideo.RoomId, terminalVideo.Terminal.Id,
                    _accountManager.CurrentAccountDetail.Id, TerminalLiveMessageId);
                if (isRefresh && IsStopRefreshProcess("Cancelled while begin connect rtc terminal"))
                {
                    return LiveStates.Cancelled;
                }
                if (result.State == LiveStates.TerminalIsLiving
                    || result.State == LiveStates.OK
                    || result.State == LiveStates.ServiceIsBusy & isIgnoreServiceBusy)
                {
                    // On a refresh the same video is already in the list, so this check keeps it
                    // from being added twice and its handler from being attached twice.
                    if (!_chatVideos.Contains(terminalVideo))
                    {
                        _chatVideos.Add(terminalVideo);
                        terminalVideo.RefreshCaseHappend += OnRefreshCaseHappend;
                    }
                    Logger.WriteLineInfo($"Reqeust terminal live success:{result.State.ToString()}");
                    terminalVideo.IsLive = true;
                }
                else if (result.State != LiveStates.OK)
                {
                    // A refused request clears the stored terminal and message id, and discards
                    // the connection unless a chat stream still uses it.
                    TerminalInfo = null;
                    TerminalLiveMessageId = string.Empty;
                    _uiManager.ShowHintMessage(result.State.ToString());
                    UnRegisterTerminalChatRooms();
                }

                if (isRefresh && IsStopRefreshProcess("Cancelled while begin connect rtc terminal"))
                {
                    return LiveStates.Cancelled;
                }

                return result.State;
            }
            catch (ConnectionTimeoutException)
            {
                // A timeout is shown to the user as TerminalIsLivingInOtherRoom.
                Logger.WriteLineInfo("Check is terminal living in other room time out");
                _uiManager.ShowHintMessage("TerminalIsLivingInOtherRoom");
                UnRegisterTerminalChatRooms();
                return LiveStates.TerminalRequestTimeout;
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Request terminal failed: {ex}");
                UnRegisterTerminalChatRooms();
                return LiveStates.TerminalRequestError;
            }
        }


        /// <summary>
        /// Changes the object returned by GetTerminalLiveInfo: it sets the requested id and copies
        /// Name and Description from the known terminals when one matches. Returns null when there
        /// is no live info.
        /// </summary>
        private TerminalInfo GetTeminalInfo(string terminalId)
        {
            var terminalTable = _liveUSManager.GetTerminalLiveInfo(terminalId);
            if (terminalTable != null)
            {
                terminalTable.Id = terminalId;
                var terminalInfo = _liveUSManager.Terminals.FirstOrDefault(x => x.Id == terminalId);
                if (terminalInfo != null)
                {
                    terminalTable.Name = terminalInfo.Name;
                    terminalTable.Description = terminalInfo.Description;
                }
            }

            return terminalTable;
        }

        /// <summary>
        /// The interface version starts the close without awaiting it.
        /// </summary>
        void IRtcChatLiveManager.CloseTerminalChatVideo() => _ = CloseTerminalChatVideo();

        /// <summary>
        /// Closes RTC, RTMP and cart terminal streams one after another on worker threads, working
        /// on snapshots of ChatVideos. Cart terminals in the CurrentLivingTableId room are kept.
        /// </summary>
        public async Task CloseTerminalChatVideo()
        {
            try
            {
                Logger.WriteLineInfo("Begin close terminal chat video.");
                if (ChatVideos.Count == 0)
                {
                    return;
                }
                var rtcTerminalVideos = ChatVideos.Where(c => c is TerminalVideo).ToArray();
                foreach (var rtc in rtcTerminalVideos)
                {
                    await Task.Run(() => CloseRtcTerminalVideo(rtc));
                }
                var rtmpTerminalVideos = ChatVideos.Where(c => c is RtmpTerminalVideo).ToArray();
                foreach (var rtmp in rtmpTerminalVideos)
                {
                    await Task.Run(() => CloseRtmpTerminalVideo(rtmp));
                }
                var cartTerminalVideos = ChatVideos.Where(c => c.RoomId != CurrentLivingTableId && c is CartTerminalVideo).ToArray();
                foreach (var video in cartTerminalVideos)
                {
                    await Task.Run(() => CloseCartTerminalVideo(video));
                }
                Logger.WriteLineInfo("End close terminal chat video.");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Close terminal failed: {ex}");
                // The finally block still runs after this return, so the terminal state is cleared
                // even after a failure.
                return;
            }
            finally
            {
                // Always clears the stored terminal and message id, then disposes the connection
                // on a worker thread through the RtcClient setter.
                TerminalInfo = null;
                TerminalLiveMessageId = string.Empty;
                await Task.Run(() =>
                {
                    RtcClient = null;
                    return RtcClient;
                });
            }
        }

        /// <summary>
        /// Keeps the connection while any local or remote chat stream is in the list, and disposes
        /// it otherwise.
        /// </summary>
        private void UnRegisterTerminalChatRooms()
        {
            if (!_chatVideos.Any(x => x is RemoteVideo || x is LocalVideo))
            {
                RtcClient = null;
            }
        }

        /// <summary>
        /// Copies member names onto the first local and first remote video whose ChatSubscriberId
        /// matches a member id. Videos without a matching member keep their current description.
        /// </summary>
        public void UpdateChatVideoDescription(LocalChatTable localChatTable)
        {
            var localVideo = _chatVideos.FirstOrDefault(r => r is LocalVideo);
            if (localVideo != null)
            {
                var tableMember = localChatTable.TableMembers.FirstOrDefault(r => r.MemberId == localVideo.ChatSubscriberId);
                if (tableMember != null)
                {
                    localVideo.Description = tableMember.MemberName;
                }
            }
            var remoteVideo = _chatVideos.FirstOrDefault(r => r is RemoteVideo);
            if (remoteVideo != null)
            {
                var tableMember = localChatTable.TableMembers.FirstOrDefault(r => r.MemberId == remoteVideo.ChatSubscriberId);
                if (tableMember != null)
                {
                    remoteVideo.Description = tableMember.MemberName;
                }
            }
        }

        /// <summary>
        /// The local board cache is not updated by sending. It changes only when board messages
        /// arrive.
        /// </summary>
        public void SendMyInteractiveBoardData(List<string> userIds, string chatSubscriberId, string jsonData)
        {
            _vCloudClientManger.LiveTalking.SendMyInteractiveBoardData(userIds, chatSubscriberId, jsonData);
        }

        public void ClearInteractiveBoardData(List<string> userIds, string chatSubscriberId)
        {
            _vCloudClientManger.LiveTalking.ClearInteractiveBoardData(userIds, chatSubscriberId);
        }

        /// <summary>
        /// Returns null when no board has arrived yet or no cached entry matches the pair.
        /// </summary>
        public InteractiveBoardInfo GetInteractiveBoardInfo(string subscriberId, string chatSubscriberId)
        {
            var board = InteractiveBoards?.FirstOrDefault(x => x.SubscriberId == subscriberId && x.ChatSubscriberId == chatSubscriberId);
            return board;
        }

        /// <summary>
        /// Prefers the RTC terminal id. For an RTMP stream it returns the ChatSubscriberId, the
        /// same value CloseRtmpTerminalVideo passes to QuitLive. Returns null when no terminal
        /// stream exists.
        /// </summary>
        public string GetLivingTerminalId()
        {
            var terminalVideo = _chatVideos.FirstOrDefault(x => x is TerminalVideo) as TerminalVideo;
            if (terminalVideo != null)
            {
                return terminalVideo.Terminal.Id;
            }
            else
            {
                var rtmpTerminalVideo = _chatVideos.FirstOrDefault(x => x is RtmpTerminalVideo) as RtmpTerminalVideo;
                if (rtmpTerminalVideo != null)
                {
                    return rtmpTerminalVideo.ChatSubscriberId;
                }
            }

            return null;
        }
    }
}
