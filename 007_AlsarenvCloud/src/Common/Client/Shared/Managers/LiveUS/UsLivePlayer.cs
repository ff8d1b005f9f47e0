/*
 * Hosts live ultrasound video playback for one terminal. The abstract base stores the terminal and
 * feature source. It wraps every change of `IsLive` in the `OnIsLiveChanging` and
 * `OnIsLiveChanged` hooks, and it exposes four events that subclasses raise through protected
 * helpers. `UsSingleChannelPlayer` gets one player for a URL. It attaches to that player and plays
 * when `IsLive` turns true, and detaches and stops when `IsLive` turns false. Each incoming frame
 * goes to the terminal event, the camera event, or both, depending on which live sources the
 * terminal enables. When both are enabled, the combined frame is split: into byte data on PC
 * logins and into bitmaps otherwise.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS
{
    public abstract class UsLivePlayer : IUsLivePlayer
    {
        /// <summary>
        /// Written only by the `IsLive` setter, so the change hooks run around every transition.
        /// </summary>
        private bool _isLive;
        protected IPlatformManager PlatformManager;

        public UsLivePlayer(TerminalInfo terminalInfo, FeatureSource featureSource)
        {
            // Resolved once from the `AppManager` singleton; subclasses use it to get the player
            // and the image helper.
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Terminal = terminalInfo;
            FeatureSource = featureSource;
        }

        /// <summary>
        /// Runs while `_isLive` still holds the old value, so `IsLive` reads as before the change.
        /// </summary>
        protected abstract void OnIsLiveChanging();

        /// <summary>
        /// Runs after `_isLive` has taken the new value.
        /// </summary>
        protected abstract void OnIsLiveChanged();

        public TerminalInfo Terminal { get; }
        public event EventHandler<VideoFrameData> TerminalFrameDataReceived;
        public event EventHandler<VideoFrameData> CameraFrameDataReceived;
        public event EventHandler<LiveStatusData> TerminalVideoStatusChanged;
        public event EventHandler<LiveStatusData> CameraVideoStatusChanged;

        public bool IsLive
        {
            get => _isLive;
            set
            {
                // Assigning the current value does nothing. For example, setting true twice calls
                // the hooks once, so the player is subscribed and played only once.
                if (_isLive != value)
                {
                    OnIsLiveChanging();
                    _isLive = value;
                    OnIsLiveChanged();
                }
            }
        }

        public FeatureSource FeatureSource { get; }

        /// <summary>
        /// The event is raised only when it has subscribers, so with no handlers this is a no-op.
        /// </summary>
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
    }

    public class UsSingleChannelPlayer : UsLivePlayer
    {
        private readonly ILiveVideoPlayer _livePlayer;
        /// <summary>
        /// True only when the terminal enables camera live and the feature source is neither
        /// Service nor Training. With Service, for example, the camera part of a combined frame is
        /// dropped.
        /// </summary>
        private readonly bool _needCameraData;
        /// <summary>
        /// Reused across frames and passed by ref to `SplitImageData`, which fills its
        /// `TerminalData` and `CameraData` for each frame.
        /// </summary>
        private LiveDataBytes _liveDataBytes = new LiveDataBytes();

        public UsSingleChannelPlayer(TerminalInfo terminalInfo, string url, FeatureSource featureSource) :
            base(terminalInfo, featureSource)
        {
            // The player is obtained here, but no frames or status arrive until `IsLive` is set
            // true and `OnIsLiveChanged` subscribes.
            _livePlayer = PlatformManager.LivePlayManager.ApplyPlayer(url);
            _needCameraData = Terminal.CameraLiveEnabled && featureSource != FeatureSource.Service &&
                              featureSource != FeatureSource.Training;
        }

        /// <summary>
        /// One status is forwarded to both events when both sources are enabled, with this player
        /// as sender instead of the underlying player.
        /// </summary>
        protected void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            if (Terminal.TerminalLiveEnabled)
                OnTerminalVideoStatusChanged(this, e);
            if (Terminal.CameraLiveEnabled)
                OnCameraVideoStatusChanged(this, e);
        }

        protected void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            try
            {
                // Both sources enabled means the frame holds terminal and camera images together
                // and must be split using the terminal and camera sizes.
                if (Terminal.TerminalLiveEnabled && Terminal.CameraLiveEnabled)
                {
                    if (PlatformManager.LoginSource == LoginSource.PersonalComputer)
                    {
                        PlatformManager.ImageHelper.SplitImageData(ref _liveDataBytes, e,
                            Terminal.TerminalWidth, Terminal.TerminalHeight, Terminal.CameraWidth,
                            Terminal.CameraHeight,
                            _needCameraData);
                        var terminalData = _liveDataBytes.TerminalData;
                        if (terminalData != null)
                        {
                            // The terminal frame keeps the original frame's `ImageData`; the
                            // camera frame below is built without it.
                            OnTerminalFrameDataReceived(sender,
                                new VideoFrameData(Terminal.TerminalWidth, Terminal.TerminalHeight,
                                    terminalData, null)
                                { ImageData = e.ImageData });
                        }

                        if (_needCameraData)
                        {
                            var cameraData = _liveDataBytes.CameraData;
                            if (cameraData != null)
                            {
                                OnCameraFrameDataReceived(sender, new VideoFrameData(Terminal.CameraWidth,
                                    Terminal.CameraHeight,
                                    cameraData, null));
                            }
                        }
                    }
                    else
                    {
                        var liveBitmaps = PlatformManager.ImageHelper.SplitImageBitmap(e,
                            Terminal.TerminalWidth, Terminal.TerminalHeight, Terminal.CameraWidth,
                            Terminal.CameraHeight,
                            _needCameraData);
                        var terminalBitMap = liveBitmaps.TerminalBitmap;
                        if (terminalBitMap != null)
                        {
                            // The frame is disposed as soon as the event invocation returns. Its
                            // release callback passes the image data to `DisposeImageData`.
                            using (var obj = new VideoFrameData(
                                       Terminal.TerminalWidth, Terminal.TerminalHeight,
                                       null, imageData =>
                                       {
                                           PlatformManager.ImageHelper.DisposeImageData(imageData);
                                       })
                                { ImageData = terminalBitMap })
                            {
                                OnTerminalFrameDataReceived(sender, obj);
                            }
                        }

                        if (_needCameraData)
                        {
                            var cameraBitMap = liveBitmaps.CameraBitmap;
                            if (cameraBitMap != null)
                            {
                                using (var obj = new VideoFrameData(Terminal.CameraWidth,
                                           Terminal.CameraHeight,
                                           null, imageData =>
                                           {
                                               PlatformManager.ImageHelper.DisposeImageData(imageData);
                                           })
                                    { ImageData = cameraBitMap })
                                {
                                    OnCameraFrameDataReceived(sender, obj);
                                }
                            }
                        }
                    }
                }
                else if (Terminal.TerminalLiveEnabled && !Terminal.CameraLiveEnabled)
                    OnTerminalFrameDataReceived(sender, e);
                else if (Terminal.CameraLiveEnabled && !Terminal.TerminalLiveEnabled)
                    OnCameraFrameDataReceived(sender, e);
            }
            catch (Exception ex)
            {
                // Any exception while splitting or raising events is logged and swallowed, so it
                // does not propagate back to the code that raised `VideoFrameReceived`.
                Logger.WriteLineError($"OnPreviewImageReceived ex：{ex}");
            }
        }

        protected override void OnIsLiveChanging()
        {
            // `IsLive` still has its old value here, so true means a live-to-stopped transition:
            // handlers are detached before `Stop`.
            if (IsLive)
            {
                _livePlayer.StatusChanged -= OnVideoStatusChanged;
                _livePlayer.VideoFrameReceived -= OnPreviewImageReceived;
                _livePlayer.Stop();
            }
        }

        protected override void OnIsLiveChanged()
        {
            // `IsLive` now has its new value, so true means starting: handlers are attached before
            // `Play` so early frames are not missed.
            if (IsLive)
            {
                _livePlayer.StatusChanged += OnVideoStatusChanged;
                _livePlayer.VideoFrameReceived += OnPreviewImageReceived;
                _livePlayer.Play();
            }
        }
    }
}
