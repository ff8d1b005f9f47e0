/*
 * Plays one stream for a terminal and turns each incoming frame into terminal and camera frames.
 * When both channels are enabled the stream holds them together and the frame is split: as raw
 * bytes on a PC login and as bitmaps elsewhere. When only the terminal is enabled, an Easyr frame
 * is cropped to the terminal size; a camera-only frame passes through. Results go out through the
 * base handlers, which re-key them and raise the public events. Buffers and VideoFrameData objects
 * live in fields and are reused, so each outgoing frame object is the same instance from frame to
 * frame.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Protocol.Infrastructures;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.LiveUS
{
    /// <summary>
    /// us single camera(separate or combine terminal and camera)
    /// </summary>
    public class UsSingleChannelPlayer : UsLivePlayer
    {
        private readonly ILiveVideoPlayer _livePlayer;
        private readonly FeatureSource _featureSource;
        /// <summary>
        /// Decided once here: camera frames are produced only when the camera channel is enabled
        /// and the feature is neither carotid comparison nor carotid analysis, the same rule the
        /// dual-channel player uses.
        /// </summary>
        private readonly bool _needCameraData;
        /// <summary>
        /// Reusable split targets that each frame refills rather than reallocating: the first for
        /// Easyr, the second for other protocols.
        /// </summary>
        private TerminalLiveDataBytes _termialliveDataBytes = new TerminalLiveDataBytes();
        private LiveDataBytes _liveDataBytes = new LiveDataBytes();
        private LiveProtocol _liveProtocol;
        
        /// <summary>
        /// The watcher starts before playback; frames flow only once IsLive turns true and
        /// OnIsLiveChanged subscribes the handlers.
        /// </summary>
        public UsSingleChannelPlayer(TerminalInfo terminalInfo, string url, FeatureSource featureSource, LiveProtocol liveProtocol) : base(terminalInfo, featureSource)
        {
            _livePlayer = PlatformManager.LivePlayManager.ApplyPlayer(url);
            StartWatch();

            _needCameraData = Terminal.CameraLiveEnabled
                && featureSource != FeatureSource.CarotidComparison
                && featureSource != FeatureSource.CarotidAnalysis;

            _liveProtocol = liveProtocol;
            _featureSource = featureSource;
        }

        /// <summary>
        /// A Closed status is reported as ParameterChanged with the same Param, and the status goes
        /// to the terminal listeners, the camera listeners, or both, depending on which channels
        /// are enabled.
        /// </summary>
        protected void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            var status = e.Status == LiveStatus.Closed
                    ? new LiveStatusData(LiveStatus.ParameterChanged, e.Param)
                    : e;
            if (Terminal.TerminalLiveEnabled)
            {
                OnTerminalVideoStatusChanged(this, status);
            }

            if (Terminal.CameraLiveEnabled)
            {
                OnCameraVideoStatusChanged(this, status);
            }
        }

        /// <summary>
        /// Row-cropping buffer for terminal-only Easyr frames on non-Pad logins, sized to terminal
        /// width × height × 4 bytes.
        /// </summary>
        private byte[] rtcTerminalLiveDataBuffer;
        /// <summary>
        /// Output frames are reused: listeners receive the same instance each time, with its fields
        /// overwritten by the next frame.
        /// </summary>
        private VideoFrameData _terminalVideoFrameData;
        private VideoFrameData _cameraVideoFrameData;
        private VideoFrameData rtcTerminaVideoFrameData;
        private VideoFrameData _completeVideoFrameData;
        /// <summary>
        /// Caps error logging at one entry per run of failing frames; a frame that completes
        /// without an exception resets it.
        /// </summary>
        private int _imagePreviewErrorLogCount;
        protected void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            try
            {
                // The key is set up front so every derived frame below can copy e.Key.
                if (e.Key != Terminal.Id)
                {
                    e.Key = Terminal.Id;
                }
                if (Terminal.TerminalLiveEnabled && Terminal.CameraLiveEnabled)
                {
                    // Watch is skipped in the carousel modes, the same modes that StartWatch
                    // skips.
                    if (_featureSource != FeatureSource.StandardCaseCarouselMode && _featureSource != FeatureSource.SelfBuiltCaseCarouselMode)
                    {
                        TerminalLiveStatusWatcher.Watch();
                    }

                    if (PlatformManager.LoginSource == LoginSource.PC)
                    {
                        var terminalWidth = Terminal.TerminalWidth;
                        var terminalHeight = Terminal.TerminalHeight;
                        var cameraWidth = Terminal.CameraWidth;
                        var cameraHeight = Terminal.CameraHeight;
                        byte[] terminalData;

                        byte[] cameraData;
                        // Easyr sizes assume 4 bytes per pixel; e.g. a 640×480 camera needs
                        // 1,228,800 bytes. The incoming frame's width, e.Width, is passed along
                        // too.
                        if (_liveProtocol == LiveProtocol.Easyr)
                        {
                            int terminalSize = terminalWidth * terminalHeight * 4;
                            int cameraSize = cameraWidth * cameraHeight * 4;

                            _termialliveDataBytes.Update(e.Data, terminalSize, cameraSize, terminalWidth, terminalHeight, e.Width);
                            terminalData = _termialliveDataBytes.TerminalData;
                            cameraData = _termialliveDataBytes.CameraData;
                        }
                        else
                        {
                            // Other protocols split through the image helper, which fills the
                            // reused _liveDataBytes by ref and is given _needCameraData.
                            PlatformManager.ImageHelper.SplitImageData(ref _liveDataBytes,
                                e,
                                terminalWidth,
                                terminalHeight,
                                cameraWidth,
                                cameraHeight,
                                _needCameraData);

                            terminalData = _liveDataBytes.TerminalData;

                            cameraData = _liveDataBytes.CameraData;
                        }

                        // A null part is skipped. The terminal frame keeps the incoming ImageData
                        // alongside the split bytes, while the camera frame carries no ImageData.
                        if (terminalData != null)
                        {
                            ResizeVideoFrameData(ref _completeVideoFrameData, terminalWidth, terminalHeight, terminalData, e.ImageData, e.Key);
                            OnTerminalFrameDataReceived(sender, _completeVideoFrameData);
                        }

                        if (_needCameraData && cameraData != null)
                        {
                            ResizeVideoFrameData(ref _cameraVideoFrameData, cameraWidth, cameraHeight, cameraData, terminalId: e.Key);
                            OnCameraFrameDataReceived(sender, _cameraVideoFrameData);
                        }
                    }
                    else
                    {
                        // Non-PC logins split into bitmaps; the helper's result may be null, which
                        // leaves both parts null so nothing is raised.
                        var liveBitmaps = PlatformManager.ImageHelper.SplitImageBitmap(e,
                                                                                       Terminal.TerminalWidth,
                                                                                       Terminal.TerminalHeight,
                                                                                       Terminal.CameraWidth,
                                                                                       Terminal.CameraHeight,
                                                                                       _needCameraData, _liveProtocol);

                        var terminalData = liveBitmaps?.TerminalBitmap;
                        var cameraData = liveBitmaps?.CameraBitmap;

                        if (terminalData != null)
                        {
                            // Created on the first frame with no byte data and a dispose callback
                            // that hands images back to the image helper. Later frames only
                            // overwrite key, size and image, so the callback from the first
                            // creation stays.
                            if (_terminalVideoFrameData == null)
                            {
                                _terminalVideoFrameData = new VideoFrameData(Terminal.TerminalWidth,
                                    Terminal.TerminalHeight,
                                    null,
                                    imageData =>
                                    {
                                        PlatformManager.ImageHelper.DisposeImageData(imageData);
                                    })
                                {
                                    ImageData = terminalData,
                                    Key = e.Key
                                };

                            }
                            else
                            {
                                _terminalVideoFrameData.Key = e.Key;
                                _terminalVideoFrameData.Width = Terminal.TerminalWidth;
                                _terminalVideoFrameData.Height = Terminal.TerminalHeight;
                                _terminalVideoFrameData.ImageData = terminalData;
                            }

                            OnTerminalFrameDataReceived(sender, _terminalVideoFrameData);
                        }

                        if (_needCameraData && cameraData != null)
                        {
                            // The same reuse applies to the camera bitmap frame.
                            if (_cameraVideoFrameData == null)
                            {
                                _cameraVideoFrameData = new VideoFrameData(Terminal.CameraWidth,
                                    Terminal.CameraHeight,
                                    null,
                                    imageData =>
                                    {
                                        PlatformManager.ImageHelper.DisposeImageData(imageData);
                                    })
                                {
                                    ImageData = cameraData,
                                    Key = e.Key
                                };
                            }
                            else
                            {
                                _cameraVideoFrameData.Key = e.Key;
                                _cameraVideoFrameData.Width = Terminal.CameraWidth;
                                _cameraVideoFrameData.Height = Terminal.CameraHeight;
                                _cameraVideoFrameData.ImageData = cameraData;
                            }
                            OnCameraFrameDataReceived(sender, _cameraVideoFrameData);
                        }
                    }
                }
                else if (Terminal.TerminalLiveEnabled == true
                    && Terminal.CameraLiveEnabled == false)
                {
                    int terminalWidth = Terminal.TerminalWidth;
                    int terminalHeight = Terminal.TerminalHeight;

                    // Terminal-only Easyr frames are cut to TerminalWidth × TerminalHeight: a Pad
                    // login applies the image helper's crop to the incoming frame, and other
                    // logins copy rows into the reused buffer.
                    if (_liveProtocol == LiveProtocol.Easyr
                        && terminalWidth > 0
                        && terminalHeight > 0)
                    {
                        if (PlatformManager.LoginSource == LoginSource.Pad)
                        {
                            PlatformManager.ImageHelper.CropImageData(e,
                                terminalWidth,
                                terminalHeight);
                            OnTerminalFrameDataReceived(sender, e);
                        } else
                        {
                            // Terminal bytes at 4 per pixel; e.g. 1280×720 gives 3,686,400. The
                            // buffer is made on first use and resized whenever this size changes,
                            // so its length equals terminalSize afterwards.
                            var terminalSize = terminalWidth * terminalHeight * 4;

                            //size terminal
                            if (rtcTerminalLiveDataBuffer == null)
                            {
                                rtcTerminalLiveDataBuffer = new byte[terminalSize];
                            }
                            else if (terminalSize != rtcTerminalLiveDataBuffer.Length)
                            {
                                Array.Resize(ref rtcTerminalLiveDataBuffer, terminalSize);
                            }

                            if (rtcTerminalLiveDataBuffer.Length >= terminalSize)
                            {
                                // Rows are independent, so they are copied in parallel. The source
                                // stride is e.Width pixels; e.g. a 1920-wide frame cropped to
                                // 1280×720 copies 5,120 bytes per row from offset row×7,680 to
                                // row×5,120. If e.Data is too short for terminalHeight rows at
                                // that stride, Array.Copy throws and the catch below logs it.
                                Parallel.For(0, terminalHeight, row =>
                                {
                                    Array.Copy(e.Data, row * e.Width * 4, rtcTerminalLiveDataBuffer, row * terminalWidth * 4, terminalWidth * 4);
                                });
                            }
                            else if (_imagePreviewErrorLogCount++ < 1)
                            {
                                Logger.WriteLineError("rtcTerminalLiveDataBuffer is small than terminal data size, "
                                    + string.Format("terminal width:{0}, ", Terminal.TerminalWidth)
                                    + string.Format("terminal height:{0},terminal array length:{1} ", Terminal.TerminalHeight, terminalSize)
                                    + string.Format("destination array length: {0}, data size {1}*{2}", rtcTerminalLiveDataBuffer.Length, e.Width, e.Height));
                            }

                            // No terminal id is passed, so this frame's Key becomes null, and
                            // OnTerminalFrameDataReceived then sets it to Terminal.Id.
                            ResizeVideoFrameData(ref rtcTerminaVideoFrameData, terminalWidth, terminalHeight, rtcTerminalLiveDataBuffer);
                            OnTerminalFrameDataReceived(sender, rtcTerminaVideoFrameData);
                        }

                    } else {
                        // Non-Easyr frames, or a terminal size of zero or less, go out unchanged.
                        OnTerminalFrameDataReceived(sender, e);
                    }
                }
                else
                {
                    // A camera-only frame goes out unchanged; with neither channel enabled, the
                    // frame is dropped.
                    if (Terminal.CameraLiveEnabled == true
                        && Terminal.TerminalLiveEnabled == false)
                    {
                        OnCameraFrameDataReceived(sender, e);
                    }
                }
                // Reached only when the frame completed, so the next failure gets logged again.
                _imagePreviewErrorLogCount = 0;
            }
            catch (Exception ex)
            {
                // Any failure in splitting, copying or raising is caught here and does not
                // propagate to the player's event; only the first of consecutive failures is
                // logged.
                if (_imagePreviewErrorLogCount++ < 1)
                {
                    Logger.WriteLineError(string.Format("destination array length: {0}, data size: {1}*{2}", rtcTerminalLiveDataBuffer?.Length, e?.Width, e?.Height));
                    Logger.WriteLineError(string.Format("OnPreviewImageReceived ex：{0}", ex));
                }
            }
        }

        /// <summary>
        /// Creates the frame on first use, without a dispose callback; otherwise it overwrites all
        /// five fields. Omitted arguments overwrite ImageData and Key with null rather than keeping
        /// the old values.
        /// </summary>
        private void ResizeVideoFrameData(ref VideoFrameData videoFrameData, int width, int height, byte[] data, object imageData = null, string terminalId = null)
        {
            if (videoFrameData is null)
            {
                videoFrameData = new VideoFrameData(width, height, data, null)
                {
                    ImageData = imageData,
                    Key = terminalId
                };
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
        /// Runs while IsLive is still true, so this is the transition from live to stopped; the
        /// watcher started in the constructor stops here.
        /// </summary>
        protected override void OnIsLiveChanging()
        {
            if (IsLive)
            {
                StopWatch();
                _livePlayer.StatusChanged -= OnVideoStatusChanged;
                _livePlayer.VideoFrameReceived -= OnPreviewImageReceived;
                _livePlayer.Stop();
            }
        }

        /// <summary>
        /// If subscribing or Play throws, the handlers are removed and the player is stopped; the
        /// exception is not rethrown, so the IsLive setter completes with IsLive true.
        /// </summary>
        protected override void OnIsLiveChanged()
        {
            if (IsLive)
            {
                try
                {
                    _livePlayer.StatusChanged += OnVideoStatusChanged;
                    _livePlayer.VideoFrameReceived += OnPreviewImageReceived;
                    _livePlayer.Play();
                }
                catch (Exception)
                {
                    _livePlayer.StatusChanged -= OnVideoStatusChanged;
                    _livePlayer.VideoFrameReceived -= OnPreviewImageReceived;
                    _livePlayer.Stop();
                }
            }
        }
    }
}
