/*
 * Manages the audio and video of a live chat. It opens either an RTC room or an RTMP pusher and
 * puller for the chat itself, can play a terminal's live stream alongside it, and re-raises frames
 * and status changes through its own events. StartChatVideo and StopChatVideo bracket a session
 * under a shared lock, and _hasRegister records whether a session is open; SwitchCamera, Mute and
 * ConnectTerminalRoom act only inside one. Terminal video comes either from a player assigned
 * through the TerminalPlayer setter or from remote RTC frames, which OnRtcRemoteVideoFrameArrived
 * routes by user id and splits into terminal and camera images. Frames reaching the terminal
 * handlers feed a shared live-status watcher. On failure or timeout the watcher triggers
 * CloseTerminal and then TerminalRefreshCaseHappened.
 */
using System;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using System.Threading;
using Alsaren.vCloud.Common.Client.Helpers;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    /// <summary>
    /// Used to process the chat video provider of Recipient
    /// </summary>
    public class ChatLiveVideoProvider : IDisposable
    {
        #region Members
        /// <summary>
        /// Set at the end of StartChatVideo and cleared by StopChatVideo. While it is true, further
        /// starts are ignored, and SwitchCamera, Mute and ConnectTerminalRoom are allowed to act.
        /// </summary>
        private bool _hasRegister;
        /// <summary>
        /// Created on each TRtc start. It is used for switching camera, muting and connecting to
        /// terminal rooms, and is kept after Exit.
        /// </summary>
        private IRtcRoom _rtcRoom;
        private ILivePusher _localVideoRtmpPusher;
        private ILiveVideoPlayer _remoteVideoRtmpPlayer;
        /// <summary>
        /// Backing field for the set-only TerminalPlayer property. Assign through the property so
        /// that event wiring and the IsLive flags stay in step with the field.
        /// </summary>
        private IUsLivePlayer _terminalPlayer;
        private readonly ILiveUSManager _liveUSManager;
        private string _terminalId;
        /// <summary>
        /// Replaced by StartChatVideo and SwitchTerminalLiveToRTC and read by the RTC frame handler
        /// and the terminal methods, several of which run without taking _lock.
        /// </summary>
        private CurrentChatInfo _currentChatInfo;
        private readonly IvCloudClientManager _vCloudClientManger;
        private TerminalInfo _terminalInfoforImageSplit;
        private readonly IPlatformManager _platformManager;
        private readonly ISystemManager _systemManager;
        private readonly TerminalLiveStatusWatcher _terminalLiveStatusWatcher;
        /// <summary>
        /// Cached frame objects reused for each terminal and camera image, so subscribers receive
        /// one instance per stream with changing contents.
        /// </summary>
        private VideoFrameData _terminalVideoFrameData;
        private VideoFrameData _cameraVideoFrameData;

        /// <summary>
        /// Occurs when entering the rtc room failed.
        /// </summary>
        public event EventHandler<TRTCRoomErrorEnum> OnTRTCRoomEnterError;

        /// <summary>
        /// Occurs when local video frame arrived.
        /// </summary>
        public event EventHandler<VideoFrameData> LocalVideoFrameArrived;

        /// <summary>
        /// Occurs when remote video frame arrived.
        /// </summary>
        public event EventHandler<VideoFrameData> RemoteVideoFrameArrived;

        /// <summary>
        /// Occurs when terminal image frame arrived.
        /// </summary>
        public event EventHandler<VideoFrameData> TerminalImageFrameArrived;

        /// <summary>
        /// Occurs when terminal camera frame arrived.
        /// </summary>
        public event EventHandler<VideoFrameData> TerminalCameraFrameArrived;

        /// <summary>
        /// Occurs when a terminal refresh case happened.
        /// </summary>
        public event EventHandler<RefreshStatus> TerminalRefreshCaseHappened;

        /// <summary>
        /// Occurs when the camera live status changed.
        /// </summary>
        public event EventHandler<LiveStatusData> CameraLiveStatusChanged;

        /// <summary>
        /// Occurs when the terminal live status changed.
        /// </summary>
        public event EventHandler<LiveStatusData> TerminalLiveStatusChanged;
        /// <summary>
        /// Sized to terminal width * height * 4 and reused across frames on the terminal-only,
        /// non-browser RTC path.
        /// </summary>
        private byte[] rtcTerminalLiveDataBuffer;   // 终端数据缓冲

        /// <summary>
        /// Set-only. A new player takes over the frame and status handlers from the old one, the
        /// old player's IsLive is cleared and the new one's set, and the watcher is reset.
        /// Assigning null just releases the old player.
        /// </summary>
        private IUsLivePlayer TerminalPlayer
        {
            set
            {
                // Assigning the same instance again is a no-op, so one player's handlers are not
                // subscribed twice.
                if (_terminalPlayer != value)
                {
                    if (_terminalPlayer != null)
                    {
                        _terminalPlayer.TerminalFrameDataReceived -= OnTerminalVideoFrameArrived;
                        _terminalPlayer.CameraFrameDataReceived -= OnTerminalCameraFrameArrived;
                        _terminalPlayer.TerminalVideoStatusChanged -= OnTerminalVideoStatusChanged;
                        _terminalPlayer.CameraVideoStatusChanged -= OnCameraVideoStatusChanged;
                        // This removal pairs with the subscription that
                        // ResetTheTerminalLiveStatusWatcher adds when a new player is set below.
                        _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefrehCaseHappend;

                        // This just controls the live status for live us, doesn't affect working status
                        _terminalPlayer.IsLive = false;
                    }

                    _terminalPlayer = value;

                    if (_terminalPlayer != null)
                    {
                        _terminalPlayer.TerminalFrameDataReceived += OnTerminalVideoFrameArrived;
                        _terminalPlayer.CameraFrameDataReceived += OnTerminalCameraFrameArrived;
                        _terminalPlayer.TerminalVideoStatusChanged += OnTerminalVideoStatusChanged;
                        _terminalPlayer.CameraVideoStatusChanged += OnCameraVideoStatusChanged;
                        // With default arguments this subscribes the refresh handler and starts
                        // the watcher with Start(false) for the new player.
                        ResetTheTerminalLiveStatusWatcher();

                        // This just controls the live status for live us, doesn't affect working status
                        _terminalPlayer.IsLive = true;
                    }
                }
            }
        }

        /// <summary>
        /// Caps the frame error logs at one entry until a frame passes through the handler's try
        /// block without returning early or failing.
        /// </summary>
        private int _imagePreviewErrorLogCount;
        private int _videoBufferSize;   // buffer size for video
        private int _audioBufferSize;   // buffer size for audio

        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ChatLiveVideoProvider" /> class.
        /// </summary>
        public ChatLiveVideoProvider()
        {
            // initialize external elements.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _vCloudClientManger = AppManager.Instance.GetManager<IvCloudClientManager>();
            _liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            // One watcher instance, fetched for FeatureSource.None, serves every terminal this
            // provider plays. Its RefreshCaseHappened subscription is therefore added and removed
            // as players and RTC terminals come and go.
            _terminalLiveStatusWatcher = _vCloudClientManger.LiveWatcher.GetWatcher(FeatureSource.None);
            // A missing VideoBufferSize parameter gives 300. The value becomes the Buffer of each
            // RTMP pull player created here.
            _videoBufferSize = _systemManager.GetParameter<IntParameter>("VideoBufferSize")?.Value ?? 300;
            // A missing AudioBufferSize parameter gives 200.
            _audioBufferSize = _systemManager.GetParameter<IntParameter>("AudioBufferSize")?.Value ?? 200;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called when a play is closed.
        /// </summary>
        /// <param name="arg">The player.</param>
        /// <returns></returns>
        protected bool OnClosePlayExecute(IUsLivePlayer arg)
        {
            // Only the IsLive flag is cleared. Any exception is logged and swallowed, and true is
            // returned in every case.
            try
            {
                arg.IsLive = false;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnClosePlayExecute ex:{ex}");
            }
            return true;
        }

        private void OnCameraVideoStatusChanged(object sender, LiveStatusData e)
        {
            CameraLiveStatusChanged?.Invoke(sender, e);
        }

        private void OnTerminalVideoStatusChanged(object sender, LiveStatusData e)
        {
            TerminalLiveStatusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Gets the current living terminal information.
        /// </summary>
        /// <returns></returns>
        public TerminalInfo GetCurrentLivingTerminalInfo()
        {
            // Null when no terminal is being played through a player, which includes terminals
            // received over RTC.
            return _terminalPlayer?.Terminal;
        }

        /// <summary>
        /// Starts the chat video.
        /// </summary>
        /// <param name="currentChatInfo">The current chat information.</param>
        public void StartChatVideo(CurrentChatInfo currentChatInfo)
        {
            // Start is serialised with StopChatVideo, ConnectTerminalRoom, SwitchCamera and Mute,
            // which take the same lock.
            lock (_lock)
            {
                _currentChatInfo = currentChatInfo;
                LiveProtocol protocol = currentChatInfo.LiveProtocol;
                FeatureSource feature = currentChatInfo.Feature;

                IAccountManager accountManager = AppManager.Instance.GetManager<IAccountManager>();
                string userId = accountManager.CurrentAccountDetail.Id;
                // With a session already open the rest is skipped, though _currentChatInfo has
                // already been replaced above.
                if (!_hasRegister)
                {
                    // new business.
                    if (protocol == LiveProtocol.TRtc)
                    {
                        string userSign = currentChatInfo.UserSign;
                        int roomId = currentChatInfo.IntegerRoomId;
                        int roomSdkAppId = currentChatInfo.AppId;
                        LiveTalkingMode chatMode = currentChatInfo.ChatMode;
                        // The room is created and its frame and error handlers are wired before
                        // Enter is called.
                        _rtcRoom = _platformManager.LivePlayManager.CreateRtcRoom();
                        _rtcRoom.LocalVideoFrameArrived += OnLocalVideoFrameArrived;
                        _rtcRoom.RemoteVideoFrameArrived += OnRtcRemoteVideoFrameArrived;
                        _rtcRoom.OnTRTCRoomEnterError += OnTRTCRoomEnterErrorHappened;
                        _rtcRoom.Enter(userId, true, roomId, chatMode, userSign, roomSdkAppId);
                        Logger.WriteLineInfo(string.Format("{0} enterred room {1}", accountManager.CurrentAccountDetail.Name, roomId));
                    }
                    else
                    {
                        string pushRtmpAddress = currentChatInfo.PushUrl;
                        string pullRtmpAddress = currentChatInfo.PullUrl;

                        var systemCamera = _systemManager.GetParameter<StringParameter>("SystemCamera");
                        var audioDeviceSetting = _systemManager.GetParameter<EnumStringParameter>("SystemMIC");
                        // An empty SystemMIC setting picks the first microphone. Otherwise the
                        // device whose Id equals the setting is picked, and the result is null
                        // when none matches.
                        var audioDevice = string.IsNullOrEmpty(audioDeviceSetting?.Value) ? _platformManager.DeviceManager?.MicDevices.FirstOrDefault() :
                            _platformManager.DeviceManager?.MicDevices.FirstOrDefault(c => c.Id == audioDeviceSetting?.Value); // 获取设备Id的index
                        Logger.WriteLineInfo(" SystemMIC is :" + audioDevice?.Id);
                        // The pusher is given the microphone as its index in MicDevices. A missing
                        // DeviceManager gives -1.
                        var handle = _platformManager.DeviceManager?.MicDevices.IndexOf(audioDevice) ?? -1; // 获取设备Id的index
                        try
                        {
                            // Without a push URL there is no local publishing and no local
                            // preview. Pulling still goes ahead in the finally block.
                            if (!string.IsNullOrEmpty(pushRtmpAddress))
                            {
                                Logger.WriteLineInfo("Start push with rtmp address " + pushRtmpAddress);
                                _localVideoRtmpPusher = _platformManager.LivePlayManager.CreatePusher(pushRtmpAddress, systemCamera?.Value, handle, AudioMode.Both, _currentChatInfo.ChatMode);
                                _localVideoRtmpPusher.PreviewImageReceived += OnLocalVideoFrameArrived;
                                _localVideoRtmpPusher.Start();
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLineError($"Exception happened while play rtmp{ex}");
                            var configureRepository = AppManager.Instance.GetManager<ISystemManager>();
                            // The DeviceIsNotConnected hint appears only when no system camera is
                            // configured. Other push failures are only logged.
                            if (string.IsNullOrEmpty(systemCamera?.Value))
                            {
                                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("DeviceIsNotConnected");
                            }
                        }
                        finally
                        {
                            // Pulling runs in finally, so the remote stream starts even when
                            // creating or starting the pusher threw.
                            if (!string.IsNullOrEmpty(pullRtmpAddress))
                            {
                                _remoteVideoRtmpPlayer = _platformManager.LivePlayManager.ApplyPlayer(pullRtmpAddress);
                                _remoteVideoRtmpPlayer.Buffer = _videoBufferSize;
                                _remoteVideoRtmpPlayer.VideoFrameReceived += OnRemoteVideoFrameArrived;
                                Logger.WriteLineInfo("Start pull with rtmp address " + pullRtmpAddress);
                                _remoteVideoRtmpPlayer.Play();
                            }
                        }
                    }

                    // Terminal playback is set up only for the CameraOnEndoscope feature, and only
                    // when the terminal is neither All_Occupied nor LiveRecogWaiting.
                    if (feature == FeatureSource.CameraOnEndoscope &&
                        _currentChatInfo.TerminalLivingStatus != LiveStates.All_Occupied &&
                        _currentChatInfo.TerminalLivingStatus != LiveStates.LiveRecogWaiting)
                    {
                        Logger.WriteLineInfo(string.Concat(currentChatInfo.TerminalInfo?.Name, ": beginning to play"));
                        TerminalInfo terminalInfo = currentChatInfo.TerminalInfo;
                        string terminalLiveInfo = currentChatInfo.TerminalUrl;
                        // An RTC terminal gets no player here. Its frames come through this chat's
                        // RTC room and are routed by OnRtcRemoteVideoFrameArrived.
                        if (currentChatInfo.TerminalLiveProtocol == LiveProtocol.TRtc)
                        {
                            Logger.WriteLineInfo("Wait for terminal state arriving, then start cross-room communication");
                            terminalInfo.IsSupportRtc = true;
                            // Connecting to the terminal's room goes through this chat's own RTC
                            // room, so it happens only when the chat uses TRtc and the terminal is
                            // already pushing.
                            if (_currentChatInfo.TerminalLivingStatus == LiveStates.Pushing && protocol == LiveProtocol.TRtc)
                            {
                                Logger.WriteLineInfo($"Connect terminal room when already pushing- {_currentChatInfo.TerminalIntegerRoomId}-{terminalInfo.Id}");
                                DoConnectOtherRtcRoom(((uint)_currentChatInfo.TerminalIntegerRoomId), terminalInfo.Id);
                            }

                            if (_currentChatInfo?.TerminalLivingStatus != LiveStates.All_Occupied && _currentChatInfo?.TerminalLivingStatus != LiveStates.LiveRecogWaiting)
                            {
                                // Only a Recipient starts the watcher's timeout check. Other roles
                                // only subscribe to refresh events.
                                bool isStartTimeoutCheck = _currentChatInfo?.ChatRole == ChatRole.Recipient;
                                ResetTheTerminalLiveStatusWatcher(isStartTimeoutCheck, true);
                            }
                        }
                        else
                        {
                            // Non-RTC playback needs the terminal's URLs and size, so missing
                            // terminal info releases what this start has opened and stops the
                            // start with _hasRegister cleared, which lets a later call try again.
                            if (terminalInfo == null)
                            {
                                // The flag is set first because StopChatVideo skips teardown when
                                // unregistered. StopChatVideo re-enters _lock, which a Monitor
                                // lock allows on the same thread.
                                _hasRegister = true;
                                StopChatVideo();
                                throw new Exception("Terminal info  is null");
                            }

                            if (currentChatInfo.TerminalInfo.IsMergeChannel)
                            {
                                // A merged-channel terminal plays from the terminal URL alone,
                                // using the terminal's own live protocol. A non-merged one plays
                                // the terminal and camera URLs together in a dual-channel player.
                                TerminalPlayer = new UsSingleChannelPlayer(terminalInfo, terminalLiveInfo, feature, terminalInfo.TerminalLiveProtocol);
                                Logger.WriteLineInfo(string.Concat(currentChatInfo.TerminalInfo?.Name, ": play single channel success,", terminalLiveInfo));
                            }
                            else
                            {
                                string cameraLiveInfo = currentChatInfo.CameraUrl;
                                TerminalPlayer = new UsDualChannelPlayer(terminalInfo, terminalLiveInfo, cameraLiveInfo, feature);
                                Logger.WriteLineInfo(string.Concat(currentChatInfo.TerminalInfo?.Name, ": play dual channel success,terminal url ", terminalLiveInfo, ",camara url ", cameraLiveInfo));
                            }
                        }
                    }

                    // Reached on every path that didn't throw, including when no terminal was
                    // played, so StopChatVideo will tear down the chat streams.
                    _hasRegister = true;
                }
            }
        }

        private void OnTRTCRoomEnterErrorHappened(object sender, TRTCRoomErrorEnum e)
        {
            // On EnterRoomFailed the calling thread is blocked for three rounds of five seconds,
            // about 15 seconds in all. After each wait the EnterRoomFailedTip hint is shown on the
            // main dispatcher, and only then is OnTRTCRoomEnterError raised. Other error values
            // are forwarded at once.
            if (e == TRTCRoomErrorEnum.EnterRoomFailed)
            {
                int retryCount = 0;
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                var platmanager = AppManager.Instance.GetManager<IPlatformManager>();
                while (retryCount < 3)
                {
                    System.Threading.Thread.Sleep(5 * 1000);
                    retryCount++;
                    platmanager.MainDispatcher.Invoke(() =>
                                            uiManager.ShowHintMessage("EnterRoomFailedTip"));
                }
            }
            OnTRTCRoomEnterError?.Invoke(sender, e);
        }

        /// <summary>
        /// Creates a pull player for the URL outside the lock and without checking _hasRegister,
        /// replacing the player held in the field. StopChatVideo releases it only while a session
        /// is registered and its protocol isn't TRtc.
        /// </summary>
        public void StudentStartPull(string pullUrl)
        {
            if (!string.IsNullOrEmpty(pullUrl))
            {
                _remoteVideoRtmpPlayer = _platformManager.LivePlayManager.ApplyPlayer(pullUrl);
                _remoteVideoRtmpPlayer.Buffer = _videoBufferSize;
                _remoteVideoRtmpPlayer.VideoFrameReceived += OnRemoteVideoFrameArrived;
                Logger.WriteLineInfo("Student Start pull with rtmp address " + pullUrl);
                _remoteVideoRtmpPlayer.Play();
            }
        }

        /// <summary>
        /// Switches the terminal live to rtc.
        /// </summary>
        /// <param name="currentChatInfo">The current chat information.</param>
        public void SwitchTerminalLiveToRTC(CurrentChatInfo currentChatInfo)
        {
            // The new chat info is stored even when nothing else below runs.
            _currentChatInfo = currentChatInfo;
            // Only a terminal currently played through a player can be switched. Its TerminalInfo
            // is copied into the chat info so the RTC frame routing can match the terminal's ids.
            if (_terminalPlayer != null)
            {
                _currentChatInfo.TerminalInfo = _terminalPlayer.Terminal;
                if (!_currentChatInfo.TerminalInfo.IsSupportRtc)
                    return;
                // Clearing the player also removes the watcher's refresh handler, so the handler
                // is added back right after to keep watching the terminal over RTC.
                TerminalPlayer = null;
                _terminalLiveStatusWatcher.RefreshCaseHappened += OnRefrehCaseHappend;
                // The terminal room is connected only when the terminal is already pushing.
                if (_currentChatInfo.TerminalLivingStatus == LiveStates.Pushing)
                {
                    DoConnectOtherRtcRoom((uint)_currentChatInfo.TerminalIntegerRoomId, _currentChatInfo.TerminalInfo.Id);
                }
            }
        }

        /// <summary>
        /// Routes each remote RTC frame by its sender user id. Frames from the remote chat user go
        /// to RemoteVideoFrameArrived, and frames from the chat's terminal are split into terminal
        /// and camera images. Frames from per-channel terminal users are forwarded whole.
        /// Exceptions are caught and logged here rather than passed back to the room's callback.
        /// </summary>
        private void OnRtcRemoteVideoFrameArrived(object sender, RemoteVideoFrameData e)
        {
            try
            {
                if (_currentChatInfo != null)
                {
                    if (_currentChatInfo.RemoteChatUserId == e.UserId)
                    {
                        OnRemoteVideoFrameArrived(this, e.Data);
                    }
                    else
                    {
                        TerminalInfo terminalInfo = _currentChatInfo.TerminalInfo;
                        if (terminalInfo == null) return;
                        string userId = terminalInfo.Id;
                        // && binds tighter than ||, so the frame matches the terminal's Id itself,
                        // or Id + "Main" only when the terminal is merged. For terminal Id T1, a
                        // merged terminal accepts T1Main and T1, and a non-merged one accepts only
                        // T1.
                        if (userId + "Main" == e.UserId && terminalInfo.IsMergeChannel || userId == e.UserId)
                        {
                            _terminalLiveStatusWatcher.Watch();
                            VideoFrameData data = e.Data;
                            int terminalWidth = terminalInfo.TerminalWidth;
                            int terminalHeight = terminalInfo.TerminalHeight;
                            int cameraWidth = terminalInfo.CameraWidth;
                            int cameraHeight = terminalInfo.CameraHeight;
                            // Sizes assume 4 bytes per pixel. A 1280x720 terminal image needs
                            // 1280*720*4 = 3,686,400 bytes.
                            int terminalDataLen = terminalWidth * terminalHeight * 4;
                            int cameraDataLen = cameraWidth * cameraHeight * 4;
                            // When both channels arrive in one frame, the two images are split out
                            // of it. The non-browser route hands the raw bytes, both sizes and
                            // data.Width as the row length to _termialliveDataBytes, whose results
                            // are read after this if-chain.
                            if (terminalInfo.CameraLiveEnabled && terminalInfo.TerminalLiveEnabled) // 终端有双路视频；
                            {                                
                                // A browser login instead has ImageHelper split the frame into two
                                // bitmaps. Each bitmap is raised separately and the method
                                // returns.
                                if (_platformManager.LoginSource == LoginSource.Browser)
                                {

                                    LiveBitmaps lb = _platformManager.ImageHelper.SplitImageBitmap(data, terminalInfo.TerminalWidth, terminalInfo.TerminalHeight, terminalInfo.CameraWidth, terminalInfo.CameraHeight);
                                    var terminalImage = lb?.TerminalBitmap;
                                    var cameraImage = lb?.CameraBitmap;

                                    if (terminalImage != null)
                                    {
                                        // The frame object is created once, with a callback that
                                        // passes image data to ImageHelper.DisposeImageData. Later
                                        // frames only update its size and ImageData.
                                        if (_terminalVideoFrameData == null)
                                        {
                                            _terminalVideoFrameData = new VideoFrameData(terminalInfo.TerminalWidth, terminalInfo.TerminalHeight, null,
                                                imageData => _platformManager.ImageHelper.DisposeImageData(imageData))
                                            {
                                                ImageData = terminalImage,
                                            };
                                        }
                                        else
                                        {
                                            _terminalVideoFrameData.Width = terminalInfo.TerminalWidth;
                                            _terminalVideoFrameData.Height = terminalInfo.TerminalHeight;
                                            _terminalVideoFrameData.ImageData = terminalImage;
                                        }

                                        OnTerminalVideoFrameArrived(sender, _terminalVideoFrameData);
                                    }

                                    if (cameraImage != null)
                                    {
                                        if (_cameraVideoFrameData == null)
                                        {
                                            _cameraVideoFrameData = new VideoFrameData(terminalInfo.CameraWidth, terminalInfo.CameraHeight, null,
                                                imageData => _platformManager.ImageHelper.DisposeImageData(imageData))
                                            {
                                                ImageData = cameraImage,
                                            };
                                        }
                                        else
                                        {
                                            _cameraVideoFrameData.Width = terminalInfo.CameraWidth;
                                            _cameraVideoFrameData.Height = terminalInfo.CameraHeight;
                                            _cameraVideoFrameData.ImageData = cameraImage;
                                        }

                                        OnTerminalCameraFrameArrived(sender, _cameraVideoFrameData);
                                    }
                                    // Returning here skips the raw split, the per-channel id
                                    // checks and the reset of the error log counter.
                                    return;
                                }

                                // 浏览器不能使用下面计算方式，会有问题，浏览器的dll不知道为什么
                                _termialliveDataBytes.Update(data.Data,
                                    terminalDataLen,
                                    cameraDataLen,
                                    terminalWidth,
                                    terminalHeight,
                                    data.Width);
                            }
                            else if (terminalInfo.CameraLiveEnabled)    // 有摄像头视频；
                            {
                                // Camera-only terminal: the whole frame is the camera image.
                                OnTerminalCameraFrameArrived(sender, e.Data);
                                return;
                            }
                            else if (terminalInfo.TerminalLiveEnabled)  // 刨去摄像头数据，还有终端数据；
                            {
                                // 终端主通道图像长宽
                                int usWidth = terminalInfo.TerminalWidth;
                                int usHeight = terminalInfo.TerminalHeight;
                                // A browser login hands the frame to ImageHelper.CropImageData
                                // with the terminal size and forwards that same frame object.
                                if (_platformManager.LoginSource == LoginSource.Browser)
                                {
                                    _platformManager.ImageHelper.CropImageData(e.Data, usWidth, usHeight);
                                    OnTerminalVideoFrameArrived(sender, e.Data);
                                    return;
                                }

                                // 终端主通道实际大小
                                int terminalActualSize = usWidth * usHeight * 4;

                                // The buffer is allocated once and resized only when the terminal
                                // size changes, so frames of a steady size reuse it.
                                if (rtcTerminalLiveDataBuffer == null)
                                {
                                    rtcTerminalLiveDataBuffer = new byte[terminalActualSize];
                                }
                                else if (terminalActualSize != rtcTerminalLiveDataBuffer.Length)
                                {
                                    Array.Resize(ref rtcTerminalLiveDataBuffer, terminalActualSize);
                                }

                                // Copying row by row drops the part of each source row beyond the
                                // terminal width. Row r starts at r * frameWidth * 4 in the source
                                // and r * usWidth * 4 in the buffer. For a 1920-wide frame and a
                                // 1280-wide terminal, row 10 copies 5,120 bytes from offset 76,800
                                // to offset 51,200.
                                if (rtcTerminalLiveDataBuffer.Length >= terminalActualSize)
                                {
                                    // 复制前usHeight * usWidth * 4 这么多数据
                                    Parallel.For(0, usHeight, row =>
                                    Array.Copy(e.Data.Data, row * e.Data.Width * 4, rtcTerminalLiveDataBuffer, row * usWidth * 4, usWidth * 4));
                                }
                                else if (_imagePreviewErrorLogCount++ < 1)
                                {
                                    // The counter limits this message to one entry until it is
                                    // reset to zero.
                                    Logger.WriteLineError("rtcTerminalLiveDataBuffer is small than terminal data size, "
                                    + $"terminal width:{terminalInfo.TerminalWidth}, terminal height:{terminalInfo.TerminalHeight}"
                                    + $",terminal array length:{terminalActualSize} "
                                    + $"destination array length: {rtcTerminalLiveDataBuffer.Length}, data size: {e.Data.Width}*{e.Data.Height}");
                                }

                                // The buffer is wrapped in the reused terminal frame object with
                                // no ImageData. Subscribers receive the same array each frame with
                                // new contents.
                                ResizeVideoFrameData(ref _terminalVideoFrameData, usWidth, usHeight, rtcTerminalLiveDataBuffer);
                                OnTerminalVideoFrameArrived(sender, _terminalVideoFrameData);
                                return;
                            }

                            // Reached after the non-browser dual-channel split, or when neither
                            // live flag is set; in that case these are whatever the last split
                            // left.
                            byte[] terminalData = _termialliveDataBytes.TerminalData;
                            byte[] cameraData = _termialliveDataBytes.CameraData;
                            // No camera image is raised for the Xr and Robotics features, even
                            // when the terminal has camera video.
                            bool hasCamera = terminalInfo.CameraLiveEnabled
                                && _currentChatInfo.Feature != FeatureSource.Xr
                                && _currentChatInfo.Feature != FeatureSource.Robotics;
                            if (terminalData != null)
                            {
                                // The terminal image reuses the cached frame object and keeps the
                                // source frame's ImageData. Camera images get a new VideoFrameData
                                // each time.
                                ResizeVideoFrameData(ref _terminalVideoFrameData, terminalWidth, terminalHeight, terminalData, data.ImageData);
                                OnTerminalVideoFrameArrived(sender, _terminalVideoFrameData);
                            }
                            if (hasCamera)
                            {
                                OnTerminalCameraFrameArrived(sender, new VideoFrameData(cameraWidth, cameraHeight, cameraData));
                            }
                        }
                        // A non-merged terminal can also send its images from separate RTC users:
                        // TerminalUserId and CameraUserId, written by OpenTerminalWhenChat. Their
                        // frames are forwarded whole.
                        if (!terminalInfo.IsMergeChannel)
                        {
                            if (_currentChatInfo.TerminalUserId == e.UserId)
                            {
                                _terminalLiveStatusWatcher.Stop();
                                OnTerminalVideoFrameArrived(sender, e.Data);
                            }
                            if (_currentChatInfo.CameraUserId == e.UserId)
                            {
                                _terminalLiveStatusWatcher.Stop();
                                OnTerminalCameraFrameArrived(sender, e.Data);
                                return;
                            }
                        }
                    }
                }
                else if (_terminalId == e.UserId)
                {
                    OnTerminalVideoFrameArrived(this, e.Data);
                }
                // Reaching the end of the try re-enables the one-shot error logs.
                _imagePreviewErrorLogCount = 0;
            }
            catch (Exception ex)
            {
                // Only the first failure after a reset is logged, so a run of bad frames writes
                // one pair of entries.
                if (_imagePreviewErrorLogCount++ < 1)
                {
                    Logger.WriteLineError($"destination array length: {rtcTerminalLiveDataBuffer?.Length}, data size: {e?.Data?.Width}*{e?.Data?.Height}");
                    Logger.WriteLineError($"OnRtcRemoteVideoFrameArrived ex：{ex}");
                }                
            }
        }

        /// <summary>
        /// Creates the frame object on first use and otherwise overwrites its size, data and
        /// ImageData in place, so the caller's field keeps one instance per stream. Omitting
        /// imageData clears any previous ImageData.
        /// </summary>
        private void ResizeVideoFrameData(ref VideoFrameData videoFrameData, int width, int height, byte[] data, object imageData = null)
        {
            if (videoFrameData == null)
            {
                videoFrameData = new VideoFrameData(width, height, data)
                {
                    ImageData = imageData,
                };
                return;
            }

            videoFrameData.Width = width;
            videoFrameData.Height = height;
            videoFrameData.Data = data;
            videoFrameData.ImageData = imageData;
        }

        private void OnRemoteVideoFrameArrived(object sender, VideoFrameData e)
        {
            // Re-raised with this provider as the sender in place of the original one.
            RemoteVideoFrameArrived?.Invoke(this, e);
        }

        private void OnLocalVideoFrameArrived(object sender, VideoFrameData e)
        {
            // Local frames from either the RTC room or the RTMP pusher arrive here and are
            // re-raised with this provider as the sender.
            LocalVideoFrameArrived?.Invoke(this, e);
        }

        private void OnTerminalVideoFrameArrived(object sender, VideoFrameData e)
        {
            // Watch is called for each terminal image before subscribers run, so frames reach the
            // watcher even when the event has no subscribers.
            _terminalLiveStatusWatcher.Watch();
            TerminalImageFrameArrived?.Invoke(this, e);
        }

        private void OnTerminalCameraFrameArrived(object sender, VideoFrameData e)
        {
            // Camera frames feed the same watcher as terminal images.
            _terminalLiveStatusWatcher.Watch();
            TerminalCameraFrameArrived?.Invoke(this, e);
        }

        /// <summary>
        /// Stops the chat video.
        /// </summary>
        public void StopChatVideo()
        {
            lock (_lock)
            {
                // Only a registered session is torn down. Calling this twice, or before
                // StartChatVideo, does nothing.
                if (_hasRegister)
                {
                    // The terminal side is released first. The player another module holds is
                    // removed, the watcher is unsubscribed and stopped, and clearing
                    // TerminalPlayer detaches the player's handlers and sets its IsLive to false.
                    RemoveUsPlayerOnLiveUSManager();
                    // The protocol of _currentChatInfo, set by StartChatVideo, decides which
                    // transport is closed.
                    LiveProtocol protocol = _currentChatInfo.LiveProtocol;
                    TerminalPlayer = null;
                    if (protocol == LiveProtocol.TRtc)
                    {
                        if (_rtcRoom != null)
                        {
                            Logger.WriteLineInfo("Rtc room is exiting");
                            _rtcRoom.LocalVideoFrameArrived -= OnLocalVideoFrameArrived;
                            _rtcRoom.RemoteVideoFrameArrived -= OnRtcRemoteVideoFrameArrived;
                            _rtcRoom.OnTRTCRoomEnterError -= OnTRTCRoomEnterErrorHappened;
                            // The room reference stays in the field after Exit. The next TRtc
                            // start creates a new room.
                            _rtcRoom.Exit();
                        }
                    }
                    else
                    {
                        if (_localVideoRtmpPusher != null)
                        {
                            _localVideoRtmpPusher.PreviewImageReceived -= OnLocalVideoFrameArrived;
                            // The pusher is disposed, while the pull player is only stopped. Both
                            // fields are cleared so that a later start creates new ones.
                            _localVideoRtmpPusher.Dispose();
                            _localVideoRtmpPusher = null;
                        }
                        if (_remoteVideoRtmpPlayer != null)
                        {
                            _remoteVideoRtmpPlayer.VideoFrameReceived -= OnRemoteVideoFrameArrived;
                            _remoteVideoRtmpPlayer.Stop();
                            _remoteVideoRtmpPlayer = null;
                        }
                    }

                    // Clearing the flag lets the next StartChatVideo open a fresh session.
                    _hasRegister = false;
                }
            }
        }
        /// <summary>
        /// Shared by StartChatVideo, StopChatVideo, ConnectTerminalRoom, SwitchCamera and Mute. The
        /// frame handler and CloseTerminal run without it.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Holds the split terminal and camera byte arrays between the Update call and the reads
        /// after it in the RTC frame handler.
        /// </summary>
        TerminalLiveDataBytes _termialliveDataBytes = new TerminalLiveDataBytes();

        /// <summary>
        /// Acts only while a TRtc session is registered, since connecting goes through this chat's
        /// RTC room. The possible five-second wait in DoConnectOtherRtcRoom happens while _lock is
        /// held.
        /// </summary>
        public void ConnectTerminalRoom(uint roomId, string terminalId)
        {
            lock (_lock)
            {
                if (_hasRegister && _currentChatInfo != null &&
                    _currentChatInfo.LiveProtocol == LiveProtocol.TRtc)
                {
                    Logger.WriteLineInfo($"Connect terminal room- {roomId}-{terminalId}");
                    DoConnectOtherRtcRoom(roomId, terminalId);
                }
            }
        }

        /// <summary>
        /// Expects _rtcRoom and _currentChatInfo to be set. When neither per-channel user id is
        /// known, the room is connected under the terminal id. Otherwise, after a five-second wait,
        /// it is connected once for each known channel user id.
        /// </summary>
        private void DoConnectOtherRtcRoom(uint roomId, string terminalId)
        {
            Logger.WriteLineInfo($"Connect terminal room- {roomId}-{terminalId}");
            // 直接连接，一般情况下是好使的
            if (string.IsNullOrEmpty(_currentChatInfo.TerminalUserId) && string.IsNullOrEmpty(_currentChatInfo.CameraUserId))
            {
                _rtcRoom.ConnectRoom(roomId, terminalId);
            }
            else
            {
                // 终端收先收到主通道，后收到摄像头通道，会引发对终端图像的拼接，导致终端图像有两个
                // 因此这是一个保险的业务逻辑
                Thread.Sleep(1000 * 5);

                if (!string.IsNullOrEmpty(_currentChatInfo.TerminalUserId))
                {
                    _rtcRoom.ConnectRoom(roomId, _currentChatInfo.TerminalUserId);
                }
                if (!string.IsNullOrEmpty(_currentChatInfo.CameraUserId))
                {
                    _rtcRoom.ConnectRoom(roomId, _currentChatInfo.CameraUserId);
                }
            }
        }

        /// <summary>
        /// Opens the terminal when not under the chat.
        /// </summary>
        /// <param name="terminalInfo">The terminal information.</param>
        /// <param name="messageId"></param>
        /// <returns></returns>
        internal LiveStates OpenTerminalWhenNotChat(TerminalInfo terminalInfo, string messageId, bool isManuallyRetry = false)
        {
            // Requests the terminal's stream outside any chat, with an empty room id and
            // FeatureSource.None. On success the returned sizes and flags are copied into
            // terminalInfo and a matching player is built.
            IPlatformManager mainManager = AppManager.Instance.GetManager<IPlatformManager>();

            // RequestLive can return null, which is reported as Unknown; any state other than Success
            // is returned as is, and the terminal is left unchanged.
            var result = _liveUSManager.UltrasonicMachineLive.RequestLive(terminalInfo.Id, FeatureSource.None, messageId, string.Empty, false, isManuallyRetry);
            if (result == null)
            {
                return LiveStates.Unknown;
            }

            if (result.State != LiveStates.Success)
            {
                return result.State;
            }

            string terminalLiveInfo = result.TerminalUrl;
            // terminalInfo is updated in place, so the caller's object carries the new sizes and
            // channel flags that the frame handling reads.
            terminalInfo.IsMergeChannel = result.IsMergeChannel;
            terminalInfo.TerminalLiveEnabled = result.TerminalLiveEnabled;
            terminalInfo.TerminalWidth = result.TerminalWidth;
            terminalInfo.TerminalHeight = result.TerminalHeight;
            terminalInfo.CameraLiveEnabled = result.CameraLiveEnabled;
            terminalInfo.CameraWidth = result.CameraWidth;
            terminalInfo.CameraHeight = result.CameraHeight;
            terminalInfo.IsSupportRtc = result.LiveProtocol == LiveProtocol.TRtc;
            var liveProtocol = result.LiveProtocol;
            // The player is built and assigned on the main dispatcher, so its construction and the
            // TerminalPlayer setter's event wiring run there.
            mainManager.MainDispatcher.Invoke(() =>
            {
                // A CartCamera stream is played by a single-channel player on the terminal URL,
                // whatever the merge flag says.
                if (liveProtocol == LiveProtocol.CartCamera)
                {
                    UsSingleChannelPlayer usCartChannelPlayer = new UsSingleChannelPlayer(terminalInfo, terminalLiveInfo, FeatureSource.None, liveProtocol);
                    TerminalPlayer = usCartChannelPlayer;
                    return;
                }

                if (result.IsMergeChannel)
                {
                    // A merged stream without a terminal URL falls back to the camera URL.
                    if (string.IsNullOrEmpty(terminalLiveInfo))
                    {
                        terminalLiveInfo = result.CameraUrl;
                    }

                    TerminalPlayer = new UsSingleChannelPlayer(terminalInfo, terminalLiveInfo, FeatureSource.None, liveProtocol);
                }
                else
                {
                    string cameraLiveInfo = result.CameraUrl;
                    TerminalPlayer = new UsDualChannelPlayer(terminalInfo, terminalLiveInfo, cameraLiveInfo, FeatureSource.None);
                }
            });

            // A Success from the request is reported to the caller as OK.
            return LiveStates.OK;
        }

        /// <summary>
        /// Opens the terminal when under the chat.
        /// </summary>
        /// <param name="currentChat">The current chat.</param>
        /// <param name="messageId"></param>
        /// <param name="refreshTerminalId"></param>
        /// <returns></returns>
        internal LiveStates OpenTerminalWhenChat(CurrentChatInfo currentChat, string messageId, string refreshTerminalId = "", bool isManuallyRetry = false)
        {
            // refreshTerminalId can override the id sent in the request, but the sizes and flags
            // are still written into the chat's own TerminalInfo.
            var terminalInfo = currentChat.TerminalInfo;
            var terminalId = string.IsNullOrEmpty(refreshTerminalId) ? terminalInfo?.Id : refreshTerminalId;
            if (string.IsNullOrEmpty(terminalId))
            {
                Logger.WriteLineError("No terminal id found when refreshing terminal video.");
                return LiveStates.Unknown;
            }
            if (terminalInfo == null)
            {
                Logger.WriteLineError("No terminal info found when refreshing terminal video.");
                return LiveStates.Unknown;
            }
            // Unlike OpenTerminalWhenNotChat, the request carries the chat's feature and room id.
            var result = _liveUSManager.UltrasonicMachineLive.RequestLive(terminalId, currentChat.Feature, messageId, currentChat.RoomId, false, isManuallyRetry);
            if (result == null)
            {
                return LiveStates.Unknown;
            }

            if (result.State != LiveStates.Success)
            {
                return result.State;
            }

            // terminalInfo was checked before the request, so it is set here.
            terminalInfo.IsMergeChannel = result.IsMergeChannel;
            terminalInfo.TerminalLiveEnabled = result.TerminalLiveEnabled;
            terminalInfo.TerminalWidth = result.TerminalWidth;
            terminalInfo.TerminalHeight = result.TerminalHeight;
            terminalInfo.CameraLiveEnabled = result.CameraLiveEnabled;
            terminalInfo.CameraWidth = result.CameraWidth;
            terminalInfo.CameraHeight = result.CameraHeight;
            // The terminal's room id is stored for the RTC connect below and for later connects
            // that read it from the chat info.
            currentChat.TerminalIntegerRoomId = result.TerminalIntegerRoomId;
            terminalInfo.IsSupportRtc = result.LiveProtocol == LiveProtocol.TRtc;

            // TUs streams get a player chosen by the merge flag, and CartCamera gets a cart
            // player. Any other protocol drops the player and relies on the RTC room.
            if (result.LiveProtocol == LiveProtocol.TUs)
            {
                string terminalLiveInfo = result.TerminalUrl;
                LiveProtocol terminalLiveProtocol = result.LiveProtocol;
                if (result.IsMergeChannel)
                {
                    UsSingleChannelPlayer usSingleChannelPlayer = new UsSingleChannelPlayer(terminalInfo, terminalLiveInfo, FeatureSource.None, terminalLiveProtocol);
                    TerminalPlayer = usSingleChannelPlayer;
                }
                else
                {
                    string cameraLiveInfo = result.CameraUrl;
                    TerminalPlayer = new UsDualChannelPlayer(terminalInfo, terminalLiveInfo, cameraLiveInfo, FeatureSource.None);
                }
            }
            else if (result.LiveProtocol == LiveProtocol.CartCamera)
            {
                TerminalPlayer = new UsCartChannelPlayer(terminalInfo, FeatureSource.None);
            }
            else
            {
                TerminalPlayer = null;
                // 无 RTC 不能保证接收到多终端直播的通知，因此，为了保险，需要进行连接
                if (result.TerminalLiveStatus == LiveStates.Pushing)
                {
                    // ConnectTerminalRoom connects only while a TRtc chat session is registered;
                    // otherwise this call does nothing.
                    ConnectTerminalRoom((uint)result.TerminalIntegerRoomId, terminalInfo.Id);
                }

                // The handler is removed before ResetTheTerminalLiveStatusWatcher adds it again,
                // so repeated refreshes leave a single subscription.
                _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefrehCaseHappend;
                ResetTheTerminalLiveStatusWatcher(true, true);
            }
            // The per-channel user ids go into _currentChatInfo, which the RTC frame routing and
            // DoConnectOtherRtcRoom read.
            _currentChatInfo.TerminalUserId = result.TerminalUserId;
            _currentChatInfo.CameraUserId = result.CameraUserId;

            return LiveStates.OK;
        }

        /// <summary>
        /// Adds the refresh handler on each call without removing it first, so callers remove it
        /// beforehand where a repeat is possible. When isStartTimeoutCheck is set, the watcher is
        /// started with Start(false).
        /// </summary>
        private void ResetTheTerminalLiveStatusWatcher(bool isStartTimeoutCheck = true, bool isAutoRefresh = false)
        {
            _terminalLiveStatusWatcher.RefreshCaseHappened += OnRefrehCaseHappend;
            if (isStartTimeoutCheck)
            {
                _terminalLiveStatusWatcher.Start(false);
            }
        }

        private void OnRefrehCaseHappend(object sender, RefreshStatus e)
        {
            // Only Fail, ImageTimeoutDuringLiving and TerminalRoomClosed close the terminal and
            // are forwarded. Other statuses are ignored.
            switch (e)
            {
                case RefreshStatus.Fail:
                case RefreshStatus.ImageTimeoutDuringLiving:
                case RefreshStatus.TerminalRoomClosed:
                    // 等了一段时间没收到图像，关闭终端
                    CloseTerminal();
                    // Subscribers hear of the refresh only after the terminal has been closed.
                    TerminalRefreshCaseHappened?.Invoke(sender, e);
                    break;
            };
        }

        public void CloseTerminal()
        {
            // With a player, the live session is quit for its terminal and clearing the player
            // detaches its handlers. Without one, as for an RTC terminal, the watcher is detached
            // and stopped and the chat's TerminalInfo is cleared, which needs _currentChatInfo to
            // be set.
            if (_terminalPlayer != null)
            {
                // 关闭终端直播通讯员
                _liveUSManager.UltrasonicMachineLive.QuitLive(_terminalPlayer.Terminal.Id, FeatureSource.None);
                _terminalLiveStatusWatcher.Stop();
                TerminalPlayer = null;
            }
            else
            {
                _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefrehCaseHappend;
                _terminalLiveStatusWatcher.Stop();
                _currentChatInfo.TerminalInfo = null;
            }
        }

        /// <summary>
        /// Switches the camera.
        /// </summary>
        public void SwitchCamera()
        {
            lock (_lock)
            {
                // Does nothing outside a registered session. For TRtc the room must exist; for
                // RTMP a missing pusher is skipped.
                if (_hasRegister && _currentChatInfo != null)
                {
                    LiveProtocol protocol = _currentChatInfo.LiveProtocol;
                    if (protocol == LiveProtocol.TRtc)
                    {
                        _rtcRoom.SwitchCamera();
                    }
                    else
                    {
                        _localVideoRtmpPusher?.SwitchCamera();
                    }
                }
            }
        }

        /// <summary>
        /// Mutes the local camera.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="isMute"></param>
        public void Mute(string userId, bool isMute)
        {
            lock (_lock)
            {
                if (_hasRegister && _currentChatInfo != null)
                {
                    LiveProtocol protocol = _currentChatInfo.LiveProtocol;
                    if (protocol == LiveProtocol.TRtc)
                    {
                        // For TRtc the user id is passed to the room. The RTMP branch mutes the
                        // local pusher and ignores userId.
                        _rtcRoom.Mute(userId, isMute);
                    }
                    else
                    {
                        if (_localVideoRtmpPusher != null)
                        {
                            _localVideoRtmpPusher.IsMute = isMute;
                        }
                    }

                }
            }
        }

        private void RemoveUsPlayerOnLiveUSManager()
        {
            // Removes the player another module holds for this terminal when the chat has a
            // terminal, then detaches and stops the watcher.
            if (_currentChatInfo.TerminalInfo != null)
            {
                _liveUSManager.UltrasonicMachineLive.RemovePlayerOnOtherModuel(_currentChatInfo.TerminalInfo.Id);
            }
            _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefrehCaseHappend;
            _terminalLiveStatusWatcher.Stop();
        }

        public void StartLiveWatcher()
        {
            // 检查终端刷新状态
            var isTerminalStartTRtc = _currentChatInfo != null && _currentChatInfo.TerminalLiveProtocol == LiveProtocol.TRtc;
            // isTerminalStartOldRtc holds only the status check: the chat exists and the terminal
            // is neither All_Occupied nor LiveRecogWaiting.
            var isTerminalStartOldRtc = _currentChatInfo != null && _currentChatInfo.TerminalLivingStatus != LiveStates.All_Occupied &&
            _currentChatInfo.TerminalLivingStatus != LiveStates.LiveRecogWaiting;
            if (_currentChatInfo?.TerminalInfo != null && isTerminalStartOldRtc)
            {
                // The watcher starts only when the chat has a terminal in a usable status. The
                // flag passed to Start tells whether the terminal uses TRtc.
                _terminalLiveStatusWatcher.Start(isTerminalStartTRtc);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing is the same as stopping the chat, and does nothing when no session is
            // registered.
            StopChatVideo();
        }

        #endregion
    }
}
