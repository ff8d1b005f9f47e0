/*
 * Routes video frames from a course RTC room, a single pulled live stream and a terminal's stream
 * into three outgoing events. StartCourseLive creates and enters the room on a background task and
 * subscribes the frame handlers. TerminalEnter then either connects the room to the terminal's own
 * room (WebRtc) or builds an FLV player, and TerminalExit undoes whichever was chosen. Remote
 * frames from the current terminal's user id are split into screen and camera images, and other
 * users' frames go to VideoFrameDataArrived. ShareScreen, EndShareScreen, CloseSmallCourse and the
 * WebRtc paths of TerminalEnter and TerminalExit use _rtcRoom, which only StartCourseLive assigns.
 */
using System;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using System.Dynamic;


namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public class SmallCourseLiveVideoProvider:IDisposable
    {
        #region Constructors
        readonly IAccountManager _accountManager;
        readonly IPlatformManager _platformManager;
        readonly ILiveUSManager _liveUSManager;

        /// <summary>
        /// The three managers are resolved once from AppManager.Instance here and kept for the
        /// object's lifetime.
        /// </summary>
        public SmallCourseLiveVideoProvider()
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
        }
        

        /// <summary>
        /// A null or empty url returns at once, leaving any current terminal or player untouched;
        /// exceptions are logged at info level and swallowed.
        /// </summary>
        public void SmartPlayerPullStart(string LiveUrl)
        {
            try
            {

                if (string.IsNullOrEmpty(LiveUrl))
                    return;

                // Pulled frames and terminal frames both end in
                // ScreenOrTerminalVideoScreenFrameArrived, so the terminal is detached first to
                // leave only one source feeding that event.
                TerminalExit();

                // Any earlier player is stopped, its two handlers removed and it is disposed, then
                // a new player is applied for this url.
                SmartPlayerPullStop();
                Player?.Dispose();
                Player = _platformManager.LivePlayManager.ApplyPlayer(LiveUrl);
                
                if (Player != null)
                {
                    // The pulled stream is muted and played as video only.
                    Player.IsMute = true;
                    Player.PlayType = PlayType.Video;
    				Player.StatusChanged += OnStatusChanged;
                    Player.VideoFrameReceived += OnTerminalVideoFrameArrived;

                    // Play is called after both handlers are attached, so the first status change
                    // and frame reach them.
                    Player.Play();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"SmallCourseLiveVideoProvider SmartPlayerPull ex:{ex}");
            }
        }


        /// <summary>
        /// Detaches the handlers and stops playback but keeps the Player reference; disposal
        /// happens in the next SmartPlayerPullStart. TerminalEnter also calls this so a pulled
        /// stream stops when a terminal takes over.
        /// </summary>
        public void SmartPlayerPullStop()
        {
            try
            {
                if (Player != null)
                {
                    Player.StatusChanged -= OnStatusChanged;
                    Player.VideoFrameReceived -= OnTerminalVideoFrameArrived;

                    Player?.Stop();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"SmallCourseLiveVideoProvider SmartPlayerPullStop ex:{ex}");
            }
        }

        private void OnStatusChanged(object sender, LiveStatusData e)
        {
        }

        /// <summary>
        /// Enter smallCourse
        /// </summary>
        /// <param name="pushDataSourceType">是否为正在直播的流</param>
        public void StartCourseLive(PushDataSourceType pushDataSourceType, ParticipantMember participantMember,int integerRoomId, int appId)
        {
            // The account id is read on the caller's thread; it becomes the Key of every local
            // camera frame.
            _accountId = _accountManager.CurrentAccountDetail.Id;
            // Room creation and entry run on the thread pool, so _rtcRoom is set only some time
            // after this method returns.
            System.Threading.Tasks.Task.Run(() =>
            {
                var pullMode = Protocol.Messages.Client.LiveTalking.LiveTalkingMode.Speech;
                _rtcRoom = _platformManager.LivePlayManager.CreateRtcRoom();
                // Handlers are attached before Enter so frames arriving right after entry are
                // delivered.
                _rtcRoom.LocalVideoFrameArrived += OnLocalVideoFrameArrived;

                _rtcRoom.LocalVideoScreenFrameArrived += OnLocalVideoScreenFrameArrived;
                _rtcRoom.RemoteVideoFrameArrived += OnRemoteVideoFrameArrived;

                _rtcRoom.RemoteVideoScreenFrameArrived += OnRemoteVideoScreenFrameArrived;
                _rtcRoom.Enter(_accountId, true, integerRoomId, pullMode, participantMember.UserSign,appId);

            });
        }

        /// <summary>
        /// Local screen frames are forwarded as they are, without setting a Key.
        /// </summary>
        private void OnLocalVideoScreenFrameArrived(object sender, VideoFrameData e)
        {
            ScreenOrTerminalVideoScreenFrameArrived?.Invoke(this, e);
        }

        private void OnRemoteVideoScreenFrameArrived(object sender, RemoteVideoFrameData e)
        {
            // Tagging the frame with the sender's user id lets subscribers tell whose shared
            // screen it is.
            e.Data.Key = e.UserId;

            ScreenOrTerminalVideoScreenFrameArrived?.Invoke(this, e.Data);
        }

        #endregion


        #region TerminalOperation
        /// <summary>
        /// 抽出Enter ，1v1过程中终端开播使用
        /// </summary>
        public void TerminalEnter(TerminalInfo terminalInfo)
        {
            // Runs entirely on the thread pool. Only a terminal in the Pushing state is connected;
            // for any other state _terminalInfo is still stored but no room or player is set up.
            System.Threading.Tasks.Task.Run(() =>
            {
                if (terminalInfo == null) return;

                SmartPlayerPullStop();

                _terminalInfo = terminalInfo;

                if (terminalInfo.TerminalLiveProtocol == Protocol.Infrastructures.LiveProtocol.WebRtc && terminalInfo.State == Protocol.Infrastructures.LiveStates.Pushing)
                {
                    Logger.WriteLineInfo("Wait for terminal state arriving, then start cross-room communication");

                    // For WebRtc the terminal's frames then come in through
                    // OnRemoteVideoFrameArrived and are recognised there by matching
                    // terminalInfo.Id against the frame's UserId.
                    terminalInfo.IsSupportRtc = true;

                    if (terminalInfo.State == Protocol.Infrastructures.LiveStates.Pushing) //launch terminal. GW is pushing already, directing connect to terminal room
                    {
                        Logger.WriteLineInfo($"Connect terminal room when already pushing- {terminalInfo.IntegerRoomId}-{terminalInfo.Id}");
                        _rtcRoom.ConnectRoom((uint)terminalInfo.IntegerRoomId, terminalInfo.Id);

                    }
                }
                else if (terminalInfo.TerminalLiveProtocol == Protocol.Infrastructures.LiveProtocol.Flv && terminalInfo.State == Protocol.Infrastructures.LiveStates.Pushing)
                {
                    // Assigning TerminalPlayer goes through its setter, which subscribes the frame
                    // handler and sets IsLive. A merged-channel terminal is played from its one
                    // terminal url, otherwise terminal and camera urls are played as two channels.
                    var sourceType = Protocol.Infrastructures.FeatureSource.LiveSourceType;

                    var terminalUrl = terminalInfo.TerminalUrl;

                    if (terminalInfo.IsMergeChannel)
                    {
                        TerminalPlayer = new UsSingleChannelPlayer(terminalInfo, terminalUrl, sourceType, Protocol.Infrastructures.LiveProtocol.Flv);

                        Logger.WriteLineInfo(terminalInfo?.Name + ": play single channel success," + terminalUrl);
                    }
                    else
                    {
                        var cameraUrl = terminalInfo.CameraUrl;

                        TerminalPlayer = new UsDualChannelPlayer(terminalInfo, terminalUrl, cameraUrl, sourceType);

                        Logger.WriteLineInfo(terminalInfo?.Name + ": play dual channel success,terminal url " + terminalUrl + ",camara url " + cameraUrl);
                    }
                }
            });
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. An FLV terminal is released through the
        /// TerminalPlayer setter (handler removed, IsLive false); any other protocol disconnects
        /// the room.
        /// </summary>
        public void TerminalExit()
        {
            if (_terminalInfo != null)
            {
                if (_terminalInfo.TerminalLiveProtocol == Protocol.Infrastructures.LiveProtocol.Flv)
                {
                    if (_terminalPlayer != null)
                    {
                        TerminalPlayer = null;
                    }
                }
                else
                {
                    _rtcRoom.DisConnectRoom();
                }
                _terminalInfo = null;
            }
        }
        #endregion

        #region ShareScreen

        /// <summary>
        /// Both share-screen calls run on the thread pool and return before the room has acted.
        /// </summary>
        public void ShareScreen()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                _rtcRoom.ShareScreen();
            });
        }

        public void EndShareScreen()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                _rtcRoom.EndShareScreen();
            });
        }

        #endregion



        IRtcRoom _rtcRoom;
        string _accountId;
        /// <summary>
        /// Reused for every terminal-only or split terminal frame, so subscribers get the same
        /// object whose data is overwritten by the next frame.
        /// </summary>
        VideoFrameData _terminalVideoFrameData;
        /// <summary>
        /// Holds the cropped terminal image in the terminal-only case; reallocated only when the
        /// terminal size changes.
        /// </summary>
        byte[] rtcTerminalLiveDataBuffer;
        /// <summary>
        /// Counts logged buffer errors so that error is written at most once.
        /// </summary>
        int _imagePreviewErrorLogCount = 0;

        private void OnRemoteVideoFrameArrived(object sender, RemoteVideoFrameData e)
        {
            // A local copy keeps the whole frame working on one terminal even if TerminalExit
            // clears the field meanwhile.
            var terminalInfo = _terminalInfo;
            if (terminalInfo?.Id == e.UserId)
            {
                var videoFrameData = e.Data;

                int terminalWidth = terminalInfo.TerminalWidth;
                int terminalHeight = terminalInfo.TerminalHeight;
                int cameraWidth = terminalInfo.CameraWidth;
                int cameraHeight = terminalInfo.CameraHeight;

                byte[] terminalData, cameraData;

                // Frames are 4 bytes per pixel: a 1920x1080 screen gives 8,294,400 bytes.
                int terminalBytesPerFrame = terminalWidth * terminalHeight * 4;
                int cameraBytesPerFrame = cameraWidth * cameraHeight * 4;


                // With both channels live, one incoming frame carries both images; Update splits
                // it using both byte counts, the terminal size and the incoming frame width, and
                // the results are read after this if chain.
                if (terminalInfo.CameraLiveEnabled && terminalInfo.TerminalLiveEnabled)
                {
                    _terminalLiveDataBytes.Update(videoFrameData.Data, terminalBytesPerFrame, cameraBytesPerFrame,
                        terminalWidth, terminalHeight, videoFrameData.Width);
                }
                else if (terminalInfo.CameraLiveEnabled)
                {
                    // Camera only: the frame is passed on unchanged as the screen frame and the
                    // camera event is not raised.
                    ScreenOrTerminalVideoScreenFrameArrived?.Invoke(sender, e.Data);
                    return;
                }                
                else if (terminalInfo.TerminalLiveEnabled)
                {
                    var usWidth = terminalInfo.TerminalWidth;
                    var usHeight = terminalInfo.TerminalHeight;

                    int usByteCount = usWidth * usHeight * 4;

                    // After these lines the buffer length equals usByteCount, so the copy below
                    // runs.
                    if (rtcTerminalLiveDataBuffer == null)
                        rtcTerminalLiveDataBuffer = new byte[usByteCount];
                    else if (usByteCount != rtcTerminalLiveDataBuffer.Length)
                        Array.Resize(ref rtcTerminalLiveDataBuffer, usByteCount);

                    if (rtcTerminalLiveDataBuffer.Length >= usByteCount)
                    {
                        // Copies the top-left usWidth x usHeight region row by row, since the
                        // incoming stride is e.Data.Width*4. Example: source width 1920 and
                        // terminal 1280x720 copy 5,120 bytes per row from offset row*7,680 to
                        // row*5,120, filling 3,686,400 bytes. Rows are disjoint, so they can run
                        // in parallel.
                        System.Threading.Tasks.Parallel.For(0, usHeight, (row) =>
                        {
                            Array.Copy(e.Data.Data, row * e.Data.Width * 4, rtcTerminalLiveDataBuffer, row * usWidth * 4, usWidth * 4);
                        });
                    }
                    else if (_imagePreviewErrorLogCount++ < 1)
                    {
                        Logger.WriteLineError("rtcTerminalLiveDataBuffer is small than terminal data size, " +
                            $"terminal width:{terminalInfo.TerminalWidth}, terminal height:{terminalInfo.TerminalHeight}" +
                            $",terminal array length:{usByteCount} " +
                            $"destination array length: {rtcTerminalLiveDataBuffer.Length}, data size: {e.Data.Width}*{e.Data.Height}");
                    }
                    ResizeVideoFrameData(ref _terminalVideoFrameData, usWidth, usHeight, rtcTerminalLiveDataBuffer, null, e.UserId);
                    ScreenOrTerminalVideoScreenFrameArrived?.Invoke(sender, _terminalVideoFrameData);
                    return;
                }


                // Reached when both channels are enabled, or when neither is.
                terminalData = _terminalLiveDataBytes.TerminalData;

                cameraData = _terminalLiveDataBytes.CameraData;

                bool isDisplayCameraFrame = terminalInfo.CameraLiveEnabled;

                if (terminalData != null)
                {
                    // The incoming frame's ImageData is passed along with the split terminal
                    // bytes.
                    ResizeVideoFrameData(ref _terminalVideoFrameData, terminalWidth, terminalHeight, terminalData, videoFrameData.ImageData, e.UserId);

                    ScreenOrTerminalVideoScreenFrameArrived?.Invoke(sender, _terminalVideoFrameData);
                }

                if (isDisplayCameraFrame)
                {
                    // Unlike the terminal frame, each camera frame is a new object keyed by the
                    // terminal id.
                    TerminalCameraVideoFrameArrived?.Invoke(sender, new VideoFrameData(cameraWidth, cameraHeight, cameraData, null) { Key = e.UserId, });
                }

            }
            else
            {
                // Frames from any other participant go out keyed by their user id, alongside local
                // camera frames keyed by the account id.
                e.Data.Key = e.UserId;

                VideoFrameDataArrived?.Invoke(sender, e.Data);
            }
        }

        /// <summary>
        /// Creates the frame on first use and afterwards overwrites its fields in place; ref lets
        /// the first call store the new object in the caller's field.
        /// </summary>
        void ResizeVideoFrameData(ref VideoFrameData videoFrameData, int width, int height, byte[] data, object imageData = null, string terminalId = null)
        {
            if (videoFrameData == null)
            {
                videoFrameData = new VideoFrameData(width, height, data, null) { ImageData = imageData, Key = terminalId };
            }
            else
            {
                videoFrameData.Key = terminalId;
                videoFrameData.Width = width;
                videoFrameData.Height = height;
                videoFrameData.Data = data;
                videoFrameData.ImageData = imageData;
            }
        }

        /// <summary>
        /// Carries participant camera frames; the screen event carries shared screens, terminal
        /// screens and the pulled stream; the camera event carries the terminal camera image split
        /// off a combined frame.
        /// </summary>
        public event EventHandler<VideoFrameData> VideoFrameDataArrived;
        public event EventHandler<VideoFrameData> ScreenOrTerminalVideoScreenFrameArrived; //本地或终端屏幕数据
        public event EventHandler<VideoFrameData> TerminalCameraVideoFrameArrived;

        private void OnLocalVideoFrameArrived(object sender, VideoFrameData e)
        {
            e.Key = _accountId;

            VideoFrameDataArrived?.Invoke(sender, e);
        }

        object _lock = new object();

        /// <summary>
        /// Holds the state for splitting combined terminal-plus-camera frames.
        /// </summary>
        TerminalLiveDataBytes _terminalLiveDataBytes = new TerminalLiveDataBytes();

        IUsLivePlayer _terminalPlayer;

        /// <summary>
        /// Assigning the same player does nothing. Otherwise the old player loses the handler and
        /// is set not live before the switch, and the new one gets the handler and is set live;
        /// assigning null only detaches.
        /// </summary>
        public IUsLivePlayer TerminalPlayer
        {
            get { return _terminalPlayer; }
            set
            {
                if (_terminalPlayer != value)
                {
                    if (_terminalPlayer != null)
                    {
                        _terminalPlayer.TerminalFrameDataReceived -= OnTerminalVideoFrameArrived;
                        _terminalPlayer.IsLive = false;
                    }

                    _terminalPlayer = value;

                    if (_terminalPlayer != null)
                    {
                        _terminalPlayer.TerminalFrameDataReceived += OnTerminalVideoFrameArrived;
                        _terminalPlayer.IsLive = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by Player.VideoFrameReceived and terminal players; the sender is replaced with
        /// this provider.
        /// </summary>
        private void OnTerminalVideoFrameArrived(object sender, VideoFrameData e)
        {
            ScreenOrTerminalVideoScreenFrameArrived?.Invoke(this, e);
        }

        protected ILiveVideoPlayer Player = null;
        TerminalInfo _terminalInfo;


        public void SetTerminalId(string terminalId)
        {

        }

        /// <summary>
        /// Does nothing if the room was never created; otherwise the terminal is detached, screen
        /// sharing ended, the two camera handlers removed and the room exited, all on the thread
        /// pool.
        /// </summary>
        public void CloseSmallCourse()
        {
            Logger.WriteLineInfo("SmallCourseLiveVideoProvider CloseSmallCourse.");

            if (_rtcRoom == null)
                return;

            System.Threading.Tasks.Task.Run(() =>
            {
                TerminalExit();
                EndShareScreen();
                _rtcRoom.LocalVideoFrameArrived -= OnLocalVideoFrameArrived;
                _rtcRoom.RemoteVideoFrameArrived -= OnRemoteVideoFrameArrived;
                _rtcRoom.Exit();
            });

        }

        public void Dispose()
        {
        }
    }

   
    
}
