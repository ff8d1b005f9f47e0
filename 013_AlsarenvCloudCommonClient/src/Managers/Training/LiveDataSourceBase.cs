/*
 * Binds one live model, either a pusher or a player, to a device id. It forwards the model's
 * preview frames, status changes and refresh events to the callbacks given to the constructor.
 * Setting DeviceId clears LiveModel, and assigning a different LiveModel stops the old one and
 * starts the new one, so the id is set before the model. Starting a player requests a live session
 * for the device, keeps the result and hands any returned URL to the player. Each later frame is
 * split into terminal and camera images according to that stored result's protocol, enabled
 * channels and sizes.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Threading.Tasks;
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    public abstract class LiveDataSourceBase
    {
        private ILiveModel _liveModel;
        private readonly Action<object, Push.Configuration.VideoFrameData> _previewImageReceived;
        private readonly Action<object, Push.Configuration.VideoFrameData> _previewCameraReceived;
        private readonly Action<object, LiveStatusData> _videoStatusReceived;
        private readonly Action<object, RefreshStatus> _refreshCaseHappened;
        private string _deviceId;
        private string _lastDeviceId;
        /// <summary>
        /// This is the result of the latest play request. Its protocol, enabled channels and
        /// terminal and camera sizes decide how OnPreviewImageReceived and PlayRtcUrl split each
        /// frame.
        /// </summary>
        private OpenTerminalLiveResultData _liveResult;
        private Push.Configuration.VideoFrameData _terminalVideoFrameData;
        private Push.Configuration.VideoFrameData _completeVideoFrameData;
        /// <summary>
        /// This is the terminal-only pixel buffer that PlayRtcUrl reuses across frames. It is
        /// reallocated only when the terminal size in bytes changes.
        /// </summary>
        private byte[] rtcTerminalLiveDataBuffer;
        private Push.Configuration.VideoFrameData rtcTerminaVideoFrameData;

        /// <summary>
        /// Gates the error logging in PlayRtcUrl. It is set back to zero at the end of each frame
        /// that is handled without an exception.
        /// </summary>
        private int _imagePreviewErrorLogCount;
        
        /// <summary>
        /// Stop calls this for player models so the subclass can end the device's live session
        /// under its own feature source.
        /// </summary>
        protected abstract void CloseTerminalLive(string deviceId);
        /// <summary>
        /// Start calls this for pusher models so the subclass can configure the pusher.
        /// </summary>
        protected abstract void StartPusher(PushLive pusher);
        
        /// <summary>
        /// Comes from the constructor. Only non-preview players subscribe to it and start it, and
        /// every player frame calls Watch on it.
        /// </summary>
        private TerminalLiveStatusWatcher _terminalLiveStatusWatcher;

        public string DeviceId
        {
            get { return _deviceId; }
            set
            {
                if (_deviceId != value)
                {
                    // The model is cleared before the new id is stored. Stop passes _deviceId to
                    // CloseTerminalLive, so this order closes the session for the old device
                    // rather than the new one.
                    LiveModel = null;
                    _deviceId = value;
                }
            }
        }

        public ILiveModel LiveModel
        {
            get { return _liveModel; }
            set
            {
                // The comparison is by reference, so assigning the same model again does nothing.
                // A different model first stops the current one, then starts the new one if it is
                // not null.
                if (!ReferenceEquals(_liveModel, value))
                {
                    if (_liveModel != null)
                    {
                        Stop();
                    }

                    _liveModel = value;

                    if (_liveModel != null)
                    {
                        Start();
                    }
                }
            }
        }

        
        /// <summary>
        /// Undoes Start. It detaches the model's handlers and turns off a pusher's preview and live
        /// state, or ends a player's live, stops the watcher and closes the device's terminal
        /// session. Removing the refresh handler does no harm even for a preview player that never
        /// added it. Exceptions are logged, so a failed stop does not keep the new model from being
        /// stored.
        /// </summary>
        private void Stop()
        {
            try
            {
                Logger.WriteLineInfo("ChangeDevice audit - begin stop previous live");
                _liveModel.PreviewImageReceived -= OnPreviewImageReceived;
                _liveModel.VideoStatusChanged -= OnVideoStatusChanged;
                _terminalLiveStatusWatcher.RefreshCaseHappened -= OnRefreshCaseHappend;
                if (_liveModel is PushLive pushLive)
                {
                    pushLive.EnablePreview = false;
                    pushLive.IsLive = false;
                }
                if (_liveModel is PlayLive playLive)
                {
                    playLive.IsLive = false;
                    _terminalLiveStatusWatcher.Stop();
                    CloseTerminalLive(_deviceId);
                    // Set in Start only once a play URL has been obtained, and cleared here when
                    // the player live ends.
                    _lastDeviceId = string.Empty;
                }
                Logger.WriteLineInfo("ChangeDevice audit - end to stop previous live");
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Stop Terminal Live Error:{ex}");
            }
        }
        
        /// <summary>
        /// Attaches the preview and status handlers first, then either hands a pusher to
        /// StartPusher or requests a play URL for DeviceId. A player goes live only when the URL is
        /// non-empty. Otherwise it stays off while its handlers remain attached.
        /// </summary>
        private void Start()
        {
            try
            {
                Logger.WriteLineInfo("ChangeDevice audit - begin to start previous live");
                _liveModel.PreviewImageReceived += OnPreviewImageReceived;
                _liveModel.VideoStatusChanged += OnVideoStatusChanged;
                if (_liveModel is PushLive pushLive)
                {
                    StartPusher(pushLive);
                }
                if (_liveModel is PlayLive playLive)
                {
                    // Preview players do not use the status watcher. Only full live players
                    // subscribe to refresh cases and start watching.
                    if (!playLive.IsPreview)
                    {
                        _terminalLiveStatusWatcher.RefreshCaseHappened += OnRefreshCaseHappend;
                    
                        _terminalLiveStatusWatcher.Start();
                    }

                    string playUrl = SendTerminalPlayRequest(playLive.IsPreview);
                    
                    Logger.WriteLineInfo("Play Url:" + playUrl);
                    if (string.IsNullOrEmpty(playUrl))
                    {
                        return;
                    }

                    _lastDeviceId = DeviceId;
                    // The URL is set before IsLive because PlayLive.OnIsLiveChanged creates and
                    // starts a player only when a URL is already present.
                    playLive.LiveUrl = playUrl;
                    playLive.IsLive = true;
                }
                Logger.WriteLineInfo("ChangeDevice audit - end to start previous live");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start Terminal Live Error:{ex}");
            }

        }

        private void OnRefreshCaseHappend(object sender, RefreshStatus e)
        {
            _refreshCaseHappened?.Invoke(sender, e);
        }

        private LiveDataBytes _liveDataBytes = new LiveDataBytes();
        private TerminalLiveDataBytes _termialliveDataBytes = new TerminalLiveDataBytes();
        /// <summary>
        /// Resolved from AppManager while the instance is being created, before the constructor
        /// body runs.
        /// </summary>
        private IPlatformManager _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
        /// <summary>
        /// Stores the callbacks that receive the forwarded events. It fetches one status watcher
        /// under the setup feature source and uses it for every later player model.
        /// </summary>
        protected LiveDataSourceBase(Action<object, Push.Configuration.VideoFrameData> previewImageReceived, Action<object, LiveStatusData> videoStatusReceived, Action<object, RefreshStatus> refreshCaseHappened, Action<object, Push.Configuration.VideoFrameData> cameraImageReceived)
        {
            _previewImageReceived = previewImageReceived;
            _previewCameraReceived = cameraImageReceived;
            _videoStatusReceived = videoStatusReceived;
            _refreshCaseHappened = refreshCaseHappened;

            var vcloudManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _terminalLiveStatusWatcher = vcloudManager.LiveWatcher.GetWatcher(FeatureSource.UltrasonicMachineSetup);
        }

        /// <summary>
        /// Requests a live session for DeviceId, using the preview-by-device feature source for
        /// preview players and the setup source otherwise. It keeps the result for frame handling
        /// and returns its terminal URL. A TerminalPending state raises TerminalIsOffline on the
        /// refresh callback, and the URL is returned anyway.
        /// </summary>
        protected string SendTerminalPlayRequest(bool isPreview)
        {
            var liveManager = AppManager.Instance.GetManager<ILiveUSManager>();
            var featureSource = isPreview ? FeatureSource.LivePreviewByDevice : FeatureSource.UltrasonicMachineSetup;
           _liveResult = liveManager.UltrasonicMachineLive.RequestLive(DeviceId, featureSource, string.Empty, string.Empty, true, false);
            Logger.WriteLineInfo($"LiveDataSource SendTerminalPlayRequest featureSource:{featureSource}, MergeChannel:{_liveResult.IsMergeChannel},Protocol:{_liveResult.LiveProtocol},TerminalWidth:{_liveResult.TerminalWidth},TerminalHeight:{_liveResult.TerminalHeight},CameraWidth:{_liveResult.CameraWidth},CameraHeight{_liveResult.CameraHeight}");
            if (_liveResult.State == LiveStates.TerminalPending)
            {
                _refreshCaseHappened?.Invoke(this, RefreshStatus.TerminalIsOffline);
            }
            return _liveResult != null ?  _liveResult.TerminalUrl : string.Empty;
        }

        private void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            _videoStatusReceived?.Invoke(sender, e);
        }

        /// <summary>
        /// For a player with a live result, every frame first pings the watcher. OptPlus frames
        /// with both channels merged are split by the image helper, other OptPlus frames pass
        /// through unchanged, and any other protocol goes to PlayRtcUrl. Pusher frames, and frames
        /// that arrive before any live result, are forwarded as received.
        /// </summary>
        private void OnPreviewImageReceived(object sender, Push.Configuration.VideoFrameData e)
        {
            try
            {
                if (_liveModel is PlayLive playLive && _liveResult != null )
                {
                    _terminalLiveStatusWatcher.Watch();

                    if (_liveResult.LiveProtocol == LiveProtocol.OptPlus)
                    {
                        if (_liveResult.TerminalLiveEnabled && _liveResult.CameraLiveEnabled && _liveResult.IsMergeChannel)
                        {
                            // The output sizes come from the live result rather than from the
                            // incoming frame, because that frame carries both channels together.
                            int width = _liveResult.TerminalWidth; 
                            int height = _liveResult.TerminalHeight;
                            _platformManager.ImageHelper.SplitImageData(ref _liveDataBytes, e, width, height, _liveResult.CameraWidth, _liveResult.CameraHeight);
                            _previewImageReceived?.Invoke(sender, new Push.Configuration.VideoFrameData(width, height, _liveDataBytes.TerminalData));
                            _previewCameraReceived?.Invoke(sender, new Push.Configuration.VideoFrameData(_liveResult.CameraWidth, _liveResult.CameraHeight, _liveDataBytes.CameraData));
                        }
                        else
                        {
                            _previewImageReceived?.Invoke(sender, e);
                        }
                    }
                    else
                    {
                        PlayRtcUrl(sender, e);
                    }
                }
                else
                {
                    _previewImageReceived?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LiveDataSource OnPreviewImageReceived ex：{ex}");
            }

        }

        /// <summary>
        /// Overwrites an existing frame's size, data and image data and creates a new frame only
        /// when the reference is null. The same frame instance is therefore passed to the callback
        /// frame after frame.
        /// </summary>
        private void ResizeVideoFrameData(ref Push.Configuration.VideoFrameData videoFrameData, int width, int height, byte[] data, object imageData = null)
        {
            if (videoFrameData == null)
            {
                videoFrameData = new Push.Configuration.VideoFrameData(width, height, data) {ImageData = imageData};
                return;
            }

            videoFrameData.Width = width;
            videoFrameData.Height = height;
            videoFrameData.Data = data;
            videoFrameData.ImageData = imageData;
        }

        /// <summary>
        /// Handles non-OptPlus frames according to which channels are enabled. With both channels
        /// on, TerminalLiveDataBytes separates the terminal and camera data. With only the terminal
        /// on, rows are cropped into a reused buffer. In every other case the frame is forwarded
        /// unchanged.
        /// </summary>
        private void PlayRtcUrl(object sender, Push.Configuration.VideoFrameData e)
        {
            try
            {
                if (_liveResult.TerminalLiveEnabled && _liveResult.CameraLiveEnabled)
                {
                    int width = _liveResult.TerminalWidth;
                    int height = _liveResult.TerminalHeight;
                    byte[] terminalData;
				    byte[] cameraData;

                    // Sizes assume 4 bytes per pixel. For example, a 1280x720 terminal needs
                    // 1280*720*4 = 3,686,400 bytes.
                    int terminalSizeInByte = width * height * 4;
                    int cameraSizeInByte = _liveResult.CameraWidth * _liveResult.CameraHeight * 4;
                    // Passes the incoming frame width along with both target sizes. Each output is
                    // forwarded only when Update leaves it non-null.
                    _termialliveDataBytes.Update(e.Data, terminalSizeInByte, cameraSizeInByte, width, height, e.Width);
                    terminalData = _termialliveDataBytes.TerminalData;
                    cameraData = _termialliveDataBytes.CameraData;
                    if (terminalData != null)
                    {
                        ResizeVideoFrameData(ref _completeVideoFrameData, width, height, terminalData, e.ImageData);
                        _previewImageReceived?.Invoke(sender, new Push.Configuration.VideoFrameData(_liveResult.TerminalWidth, _liveResult.TerminalHeight, terminalData));
                    }

                    if (cameraData != null)
                    {
                        _previewCameraReceived?.Invoke(sender, new Push.Configuration.VideoFrameData(_liveResult.CameraWidth, _liveResult.CameraHeight, cameraData));
                    }
                }
                else if (_liveResult.TerminalLiveEnabled && !_liveResult.CameraLiveEnabled)
                {
                    int width = _liveResult.TerminalWidth;
                    int height = _liveResult.TerminalHeight;
                    // With a zero or negative terminal size nothing is cropped, and the previously
                    // built frame is sent instead, which is null if none was ever built.
                    if (width > 0 && height > 0)
                    {
                        var terminalLiveSizeInByte = width * height * 4;
                        // The buffer is allocated on the first frame and resized only when the
                        // byte size changes, so frames of a steady size cause no new allocation.
                        if (rtcTerminalLiveDataBuffer == null)
                        {
                            rtcTerminalLiveDataBuffer = new byte[terminalLiveSizeInByte];
                        }
                        else if(terminalLiveSizeInByte != rtcTerminalLiveDataBuffer.Length)
                        {
                            Array.Resize(ref rtcTerminalLiveDataBuffer, terminalLiveSizeInByte);
                        }

                        if (rtcTerminalLiveDataBuffer.Length >= terminalLiveSizeInByte)
                        {
                            // Copies each terminal row out of the wider source frame. The source
                            // offset uses e.Width and the destination offset uses the terminal
                            // width. For example, with e.Width 1920 and width 1280, row 2 copies
                            // 5120 bytes from offset 15,360 to offset 10,240. Each row writes its
                            // own range, so the rows can run in parallel.
                            Parallel.For(0, height, row =>
                            {
                                Array.Copy(e.Data, row * e.Width * 4, rtcTerminalLiveDataBuffer,
                                    row * width * 4,
                                    width * 4);
                            });
                        }
                        else
                        {
                            if (_imagePreviewErrorLogCount++ < 1)
                            {
                                Logger.WriteLineError("rtcTerminalLiveDataBuffer is small than terminal data size, " +
                                                      $"terminal width:{_liveResult.TerminalWidth}, " +
                                                      $"terminal height:{_liveResult.TerminalHeight},terminal array length:{terminalLiveSizeInByte} " +
                                                      $"destination array length: {rtcTerminalLiveDataBuffer.Length}, data size {e.Width}*{e.Height}");
                            }
                        }
                        // The frame wraps the reused buffer, so receivers see its contents
                        // replaced by the next frame unless the size changes.
                        ResizeVideoFrameData(ref rtcTerminaVideoFrameData, width, height, rtcTerminalLiveDataBuffer);

                        _previewImageReceived?.Invoke(sender, rtcTerminaVideoFrameData);
                    }
                    else
                    {
                        _previewImageReceived?.Invoke(sender, rtcTerminaVideoFrameData);
                    }
                }
                else
                {
                    _previewImageReceived?.Invoke(sender, e);
                }

                _imagePreviewErrorLogCount = 0;
            }
            catch (Exception ex)
            {
                // Logs only when the counter is zero, so while errors persist the log does not
                // grow by one entry per frame until a good frame resets it.
                if (_imagePreviewErrorLogCount++ < 1)
                {
                    Logger.WriteLineError($"destination array length: {rtcTerminalLiveDataBuffer?.Length}, data size: {e?.Width}*{e?.Height}");
                    Logger.WriteLineError($"OnPreviewImageReceived ex：{ex}");
                }
            }
        }

        /// <summary>
        /// Clears the model first so that Stop still has the current device id when closing the
        /// terminal session, then clears the id.
        /// </summary>
        public void Close()
        {
            LiveModel = null;
            DeviceId = string.Empty;
        }
    }
}
