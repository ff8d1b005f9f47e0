/*
 * Presents a terminal as a remote video that can carry two pictures, the terminal screen and a
 * camera, each with its own frame and status events. Frames tagged with the terminal's Id go
 * through OnPreviewImageReceived, which records a successful refresh. When both pictures are
 * enabled it splits the combined frame: on PC login by copying pixel rows into reused buffers,
 * elsewhere through the platform image helper. Fifteen seconds after construction, a check reports
 * Fail through RefreshCaseHappend if the status is not yet Success. The next frame then reports
 * Success. Setting IsLive stops or starts the frame subscription.
 */
using System;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    public class TerminalVideo : RemoteVideo,IUsLivePlayer
    {
        /// <summary>
        /// Backing field for IsLive; change it through the property so that Stop and Start run.
        /// </summary>
        private bool _isLive;
        /// <summary>
        /// Split buffers for the PC path. They keep their arrays between frames, so byte arrays
        /// handed to handlers are overwritten by the next frame.
        /// </summary>
        private TerminalLiveDataBytes _liveDataBytes = new TerminalLiveDataBytes();
        /// <summary>
        /// Milliseconds to wait after construction before the refresh timeout check runs.
        /// </summary>
        private const int TerminalReceiveTimeout = 15000;
        /// <summary>
        /// None until the first frame or the timeout, Fail when the timeout fires first, and
        /// Success after any frame.
        /// </summary>
        private RefreshStatus _currentRefreshStatus = RefreshStatus.None;
        /// <summary>
        /// The timeout check holds this while it reads and changes the refresh status.
        /// </summary>
        private object _refreshStatusLock = new object();
        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;
        public event EventHandler<VideoFrameData> CameraFrameDataReceived;
        public event EventHandler<LiveStatusData> TerminalVideoStatusChanged;
        public event EventHandler<LiveStatusData> CameraVideoStatusChanged;

        /// <summary>
        /// Raised with Fail by the timeout check, and with Success by the first frame after a Fail.
        /// </summary>
        public event EventHandler<RefreshStatus> RefreshCaseHappend;

        /// <summary>
        /// Setting this raises no event; setting Success before the timeout suppresses the Fail
        /// report.
        /// </summary>
        public RefreshStatus CurrentRefreshStatus
        {
            get { return _currentRefreshStatus; }
            set { _currentRefreshStatus = value; }
        }

        /// <summary>
        /// OnIsLiveChanging sees the old value and stops if it was true. OnIsLiveChanged then sees
        /// the new value and starts if it is true. So false to true subscribes, true to false
        /// unsubscribes, and an unchanged value does nothing.
        /// </summary>
        public bool IsLive 
        {
            get {return _isLive;}

            set
            {
                if (_isLive != value)
                {
                    OnIsLiveChanging();
                    _isLive = value;
                    OnIsLiveChanged();
                }
        }
        }
        public TerminalInfo Terminal { get;}

        /// <summary>
        /// Always Community for this player.
        /// </summary>
        public FeatureSource FeatureSource => FeatureSource.Community;

        /// <summary>
        /// The terminal Id becomes ChatSubscriberId, so only frames tagged with that user id are
        /// taken; audio-only is off.
        /// </summary>
        public TerminalVideo(string roomId,string accountId,
                                    TerminalInfo terminalInfo) : base(roomId,accountId,terminalInfo.Id,false,terminalInfo.TerminalDisplayName)
        {
            Terminal = terminalInfo;
            // This is not awaited. The check runs in the background from construction on, whether
            // or not Start is ever called.
            StartTerminalRevceiveTimeoutCheck();

        }

        /// <summary>
        /// Being async void, it must catch and log its own exceptions, since no caller can observe
        /// them.
        /// </summary>
        private async void StartTerminalRevceiveTimeoutCheck()
        {
            try
            {
                await Task.Delay(TerminalReceiveTimeout);
                await Task.Run(() =>
                {
                    lock (_refreshStatusLock)
                    {
                        // Nothing is reported while the client is disconnected, or once a frame
                        // has already set Success.
                        if(!AppManager.Instance.GetManager<IvCloudClientManager>().IsConnected)
                        {
                            return;
                        }
                        if (_currentRefreshStatus == RefreshStatus.Success)
                        {
                            return;
                        }
                        // A stopped video reports nothing. Otherwise the status becomes Fail,
                        // which lets the next frame raise Success through SetRefreshStatus.
                        if (!_stopped)
                        {
                            _currentRefreshStatus = RefreshStatus.Fail;
                            IUS.Common.Log.Logger.WriteLineInfo($"Rtc terminal refesh is called because of timeout.");
                            RefreshCaseHappend?.Invoke(this, RefreshStatus.Fail);
                            
                        }
                    }
                    
                });
                
            }
            catch (Exception e)
            {
                IUS.Common.Log.Logger.WriteLineInfo($"StartTimeoutCheck ex:{e}");
            }
        }
        /// <summary>
        /// Sends one status change to the terminal event, the camera event or both, according to
        /// the enabled pictures; with neither enabled, nothing is raised.
        /// </summary>
        protected void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            if (Terminal.TerminalLiveEnabled)
            {
                OnTerminalVideoStatusChanged(this, e);
            }

            if (Terminal.CameraLiveEnabled)
            {
                OnCameraVideoStatusChanged(this, e);
            }
        }
        /// <summary>
        /// Matching frames are split by OnPreviewImageReceived instead of being raised through
        /// VideoFrameReceived.
        /// </summary>
        protected override void OnRemoteVideoFrameArrived(object sender, RemoteVideoFrameData e)
        {
            if (e.UserId == ChatSubscriberId)
            {
                OnPreviewImageReceived(sender, e.Data);
            }
        }
        protected void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            try
            {
                // Every matching frame counts as a successful refresh, even one that is dropped
                // because neither picture is enabled.
                SetRefreshStatus();
                // With both pictures enabled, the frame holds the terminal screen at the top-left
                // and the camera directly below it, also starting at the left edge.
                if (Terminal.TerminalLiveEnabled && Terminal.CameraLiveEnabled)
                {
                    // On PC login, the split works on raw data at 4 bytes per pixel; other
                    // platforms split platform bitmaps.
                    if (PlatformManager.LoginSource == LoginSource.PersonalComputer)
                    {
                        var donatedImageWidth = e.Width;
                        var donatedImageHeight = e.Height;
                        int terminalWidth = 0;
                        int terminalHeight = 0;
                        int cameraWidth = 0;
                        int cameraHeight = 0;
                        terminalWidth = Terminal.RtcTerminalWidth;
                        terminalHeight = Terminal.RtcTerminalHeight;
                        cameraWidth = Terminal.RtcCameraWidth;
                        cameraHeight = Terminal.RtcCameraHeight;

                        // Example: a 1920x1080 terminal and a 640x360 camera give 8,294,400 and
                        // 921,600 bytes.
                        int terminalBytes = terminalWidth * terminalHeight * 4;
                        int cameraBytes = cameraWidth * cameraHeight * 4;
                        // Update reads the camera size from these properties rather than from its
                        // arguments.
                        _liveDataBytes.CameraWidth = cameraWidth;
                        _liveDataBytes.CameraHeight = cameraHeight;
                        // The donated width is the row stride of the whole frame; it lets rows
                        // narrower than the frame be cut out.
                        _liveDataBytes.Update(e.Data, terminalBytes, cameraBytes, terminalWidth, terminalHeight, donatedImageWidth);

                        var terminalBytesc = _liveDataBytes.TerminalData;
                        if (terminalBytesc != null)
                        {
                            // The terminal frame keeps the original ImageData; the camera frame
                            // gets none.
                            OnTerminalFrameDataReceived(sender, new VideoFrameData(terminalWidth,terminalHeight,terminalBytesc,null){ImageData=e.ImageData});
                        }

                        var cameraBytesc = _liveDataBytes.CameraData;
                        if (cameraBytesc != null)
                        {
                            OnCameraFrameDataReceived(sender, new VideoFrameData(cameraWidth,cameraHeight,cameraBytesc, null));
                        }
                    }
                    else
                    {
                        // The helper returns each half as a separate bitmap; a null half is
                        // skipped.
                        var bitmaps = PlatformManager.ImageHelper.SplitImageBitmap(e, Terminal.RtcTerminalWidth, Terminal.RtcTerminalHeight,
                                                                                   Terminal.RtcCameraWidth,
                                                                                   Terminal.RtcCameraHeight, true);

                            var terminalObj = bitmaps.TerminalBitmap;
                            if (terminalObj != null)
                            {
                                // The frame is disposed as soon as the handlers return. It carries
                                // a callback that passes the bitmap to
                                // ImageHelper.DisposeImageData, so handlers should finish with the
                                // image before returning.
                                using (var vfd = new VideoFrameData(Terminal.RtcTerminalWidth,
                                                                    Terminal.RtcTerminalHeight,
                                                                    null,
                                                                    (imageData) =>
                                                                    {
                                                                        PlatformManager
                                                                            .ImageHelper.DisposeImageData(
                                                                                imageData);
                                                                    }) { ImageData = terminalObj })
                                {
                                    OnTerminalFrameDataReceived(sender, vfd);
                                }
                            }

                            var cameraObj = bitmaps.CameraBitmap;
                            if (cameraObj != null)
                            {
                                using (var vfd = new VideoFrameData(Terminal.RtcCameraWidth,
                                                                    Terminal.RtcCameraHeight,
                                                                    null,
                                                                    (imageData) =>
                                                                    {
                                                                        PlatformManager
                                                                            .ImageHelper.DisposeImageData(
                                                                                imageData);
                                                                    }) { ImageData = cameraObj })
                                {
                                    OnCameraFrameDataReceived(sender, vfd);
                                }
                            }
                        
                    }
                }
                else if (Terminal.TerminalLiveEnabled && !Terminal.CameraLiveEnabled)
                {
                    OnTerminalFrameDataReceived(sender, e);
                }
                else if (Terminal.CameraLiveEnabled && !Terminal.TerminalLiveEnabled)
                {
                    OnCameraFrameDataReceived(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Errors from splitting or from handlers are logged here and not thrown back to
                // the frame source.
                IUS.Common.Log.Logger.WriteLineError($"OnPreviewImageReceived ex：{ex}");
            }
        }

        /// <summary>
        /// Marks every frame as Success. Only a change from Fail to Success is logged and raised,
        /// so listeners hear once per recovery.
        /// </summary>
        private void SetRefreshStatus()
        {
            
            var isFail = _currentRefreshStatus == RefreshStatus.Fail;
            _currentRefreshStatus = RefreshStatus.Success;
            if (isFail)
            {
                IUS.Common.Log.Logger.WriteLineInfo("Rtc is going to stop refresh"+_currentRefreshStatus.ToString());
                RefreshCaseHappend?.Invoke(this, RefreshStatus.Success);
            }
        }

        protected void OnIsLiveChanged()
        {
            if(IsLive)
            {
                Start();
            }
        }

        protected void OnIsLiveChanging()
        {
            if(IsLive)
            {
                Stop();
            }
        }
        protected void OnCameraFrameDataReceived(object sender, VideoFrameData e)
        {
            CameraFrameDataReceived?.Invoke(sender, e);
        }

        protected void OnCameraVideoStatusChanged(object sender, LiveStatusData e)
        {
            CameraVideoStatusChanged?.Invoke(sender, e);
        }

        protected void OnTerminalFrameDataReceived(object sender, VideoFrameData e)
        {
            TerminalFrameDataReceived?.Invoke(sender, e);
        }

        protected void OnTerminalVideoStatusChanged(object sender, LiveStatusData e)
        {
            TerminalVideoStatusChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Holds the two cut-out pictures for the PC path. Each buffer is reallocated only when the
        /// size it needs changes.
        /// </summary>
        private class TerminalLiveDataBytes
        {
            public byte[] TerminalData => _terminalData;

            private byte[] _terminalData;
            public byte[] CameraData => _cameraData;

            private byte[] _cameraData;
            public object TempBitmap { get; set; }

            public int CameraWidth { get; set; }

            public int CameraHeight { get; set; }

            /// <summary>
            /// The source must hold at least terminalHeight plus CameraHeight rows of realWidth*4
            /// bytes, and realWidth must cover both widths; otherwise Array.Copy throws.
            /// </summary>
            public void Update(byte[] source, int terminalBytes, int cameraBytes, int terminalWidth, int terminalHeight, int realWidth)
            {
                if (_terminalData == null)
                {
                    _terminalData = new byte[terminalBytes];
                }
                else if (terminalBytes != _terminalData.Length)
                {
                    Array.Resize(ref _terminalData, terminalBytes);
                }

                // Row r is read at r*realWidth*4 and written at r*terminalWidth*4. Rows are
                // independent, so they are copied in parallel. With realWidth 1920 and
                // terminalWidth 1280, row 2 is read from byte 15,360 and written at byte 10,240.
                Parallel.For(0, terminalHeight, (row) => { Array.Copy(source, row * realWidth * 4, _terminalData, row * terminalWidth * 4, terminalWidth * 4); });

                if (_cameraData == null)
                {
                    _cameraData = new byte[cameraBytes];
                }
                else if (cameraBytes != _cameraData.Length)
                {
                    Array.Resize(ref _cameraData, cameraBytes);
                }

                // The camera starts right after the terminal rows at the left edge: each row is read
                // at the full picture width stride and takes CameraWidth*4 bytes.
                Parallel.For(0, CameraHeight, (row) => { Array.Copy(source, (terminalHeight + row) * realWidth * 4, _cameraData, row * CameraWidth * 4, CameraWidth * 4); });
            }

            /// <summary>
            /// Looks up the platform manager from AppManager when the finalizer runs and hands it
            /// TempBitmap to dispose.
            /// </summary>
            ~TerminalLiveDataBytes()
            {
               var pm = AppManager.Instance.GetManager< IPlatformManager>();
                pm.DisposeBitmap(TempBitmap);
            }
        }
    }
}
