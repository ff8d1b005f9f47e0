/*
 * Wraps a native live-stream player behind ILiveVideoPlayer. Play opens and configures a player
 * handle, then sets the URL and starts playback; Stop and Dispose stop playback and close the
 * handle. Native status callbacks reach NtSmartEventCallbackV2, which turns event ids into
 * LiveStatusData. Rendered frames reach MyExternalRenderer as one reused direct buffer of 4 bytes
 * per pixel. SmartPlayer forwards both as its own events only between StartPlayer and StopPlayer.
 * Decoded audio goes through PlayerExternalPcmOutput to AudioCallBack, which hands it to a linked
 * SmartPublisher while that publisher is pushing.
 */
using Android.Content;
using Com.Videoengine;
using System;
using Application = Android.App.Application;
using Com.Ixnovel.Smartplayer;
using Com.Eventhandle;
using Com.Voiceengine;
using Java.Nio;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Push.Configuration;
using static Com.Voiceengine.NTAudioRecordV2;

namespace vCloud.Android.Renderers.LiveVideo
{
    /// <summary>
    /// Plays one live URL through the Ixnovel player SDK and re-raises its status events and
    /// rendered frames as this object's own events. It can also pass decoded remote audio to a
    /// SmartPublisher so the publisher can cancel echo.
    /// </summary>
    public class SmartPlayer : ILiveVideoPlayer
    {
        #region fields

        /// <summary>
        /// Native player handle from SmartPlayerOpen; 0 means no player is open, and StartPlayer,
        /// StopPlayer and SwitchUrl test it before any native call.
        /// </summary>
        private long _playerHandle;
        /// <summary>
        /// Set once ReleaseResources has completed, so Dispose and the finalizer release the player
        /// at most once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Jitter buffer size handed to SmartPlayerSetBuffer during InitPlayer; changing it later
        /// does not reach a player that is already open.
        /// </summary>
        private int _buffer;
        private bool _isMute;
        private ScreenStatus _orientation;
        private readonly Context _mContext;
        private SmartPlayerJniV2 _libPlayer;
        /// <summary>
        /// True only after every step of InitPlayer succeeded; the handle can be non-zero while
        /// this is false if init threw partway through.
        /// </summary>
        private bool _isInitedPlayer;
        /// <summary>
        /// URL used by the next StartPlayer; SwitchUrl updates it even when nothing is playing.
        /// </summary>
        private string _currentUrl;
        /// <summary>
        /// Created once per SmartPlayer and reused across Play/Stop cycles, so each newly opened
        /// native player is given the same renderer and event callback instances.
        /// </summary>
        private readonly MyExternalRenderer _externalRenderer;
        private readonly NtSmartEventCallbackV2 _eventCallbackV2;

        /// <summary>
        /// Receives decoded far-end audio; it stays null unless SetPublisher was given a
        /// SmartPublisher.
        /// </summary>
        private SmartPublisher _smartPublisher;
        private readonly IPlatformManager _platformManager;
        private readonly IScreenStatusManager _screenStatusManager;

        #endregion


        #region properties

        public event EventHandler<LiveStatusData> StatusChanged;

        public event EventHandler<VideoFrameData> VideoFrameReceived;

        /// <summary>
        /// Set true by StartPlayer once playback starts and false by StopPlayer; StopPlayer and
        /// SwitchUrl act only while it is true.
        /// </summary>
        public bool IsPlaying { get; set; }

        public PlayType PlayType { get; set; } = PlayType.Video;

        public ScreenStatus Orientation
        {
            get => _orientation;
            set
            {
                _orientation = value;
                Logger.WriteLineInfo($"Set orientation:{_orientation}");
                // Landscape maps to 1 and every other value to 2. Before Play, _libPlayer is null,
                // so the null-conditional yields null, which is not equal to 0; the failure
                // message is logged and the value is only stored.
                if (_libPlayer?.SmartPlayerSetOrientation(_playerHandle, _orientation == ScreenStatus.Landscape ? 1 : 2) != 0)
                {
                    Logger.WriteLineError("Set orientation failed.");
                }
            }
        }

        public bool IsMute
        {
            get => _isMute;
            set
            {
                // An unchanged value returns early, so no redundant native call is made.
                if (_isMute == value)
                {
                    return;
                }

                _isMute = value;
                // Without a player the value is only stored; StartPlayer applies it before
                // playback begins.
                if (_libPlayer != null)
                {
                    Logger.WriteLineInfo($"Set Mute:{_isMute}");
                    try
                    {
                        if (_libPlayer?.SmartPlayerSetMute(_playerHandle, _isMute ? 1 : 0) != 0)
                        {
                            Logger.WriteLineError("Set mute failed.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Set Mute Error:{ex}");
                    }
                }
            }
        }

        /// <summary>
        /// 播放内部buffer缓存大小，不能小于receive_jitterbuffer值，如果小于0: 使用默认值；大于0: 只能设置大于200,小于1500
        /// 推荐200-500之间
        /// </summary>
        public int Buffer
        {
            get => _buffer;
            set
            {
                if (_buffer == value)
                {
                    return;
                }

                // Values outside 200..1500 are logged and ignored, so the previous size is kept;
                // for example, setting 100 after construction leaves 800.
                if (value < 200 || value > 1500)
                {
                    Logger.WriteLineError("Buffer size out of range.");
                }
                else
                {
                    _buffer = value;
                }
            }
        }

        #endregion

        #region cTor

        public SmartPlayer(string url)
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            _mContext = Application.Context;
            //默认800
            Buffer = 800;
            _isInitedPlayer = false;
            _currentUrl = url;
            _externalRenderer = new MyExternalRenderer();
            _eventCallbackV2 = new NtSmartEventCallbackV2();
            IsPlaying = false;
        }
        #endregion

        #region dTor

        /// <summary>
        /// Releases the native player if Dispose was never called; exceptions are logged because an
        /// exception escaping a finalizer would end the process.
        /// </summary>
        ~SmartPlayer()
        {
            try
            {
                ReleaseResources();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Release Player Error:{ex}");
            }
        }
        #endregion

        #region Init,UnInit
        /// <summary>
        /// 初始化播放器
        /// </summary>
        private void InitPlayer()
        {
            // An already initialised player is reused, so calling Play again does not open a
            // second handle.
            if (_isInitedPlayer)
            {
                return;
            }
            // A player left open by an earlier failed init is closed before a new one is opened.
            if (_playerHandle != 0)
            {
                UnInitPlayer();
            }

            Logger.WriteLineInfo("Init Player");
            _libPlayer = new SmartPlayerJniV2();
            _libPlayer.SmartPlayerSetSDKClientKey("YOUR_SDK_CLIENT_KEY", "YOUR_SDK_CLIENT_SECRET", 0);
            _playerHandle = _libPlayer.SmartPlayerOpen(_mContext);
            // A handle of 0 means the open failed; the exception leaves _isInitedPlayer false, so
            // a later Play retries.
            if (_playerHandle == 0)
            {
                throw new InvalidOperationException("Open player failed.");
            }
            //api调用推荐使用这个，推荐java代码里实现这个回调函数
            if (_libPlayer?.SetSmartPlayerEventCallbackV2(_playerHandle, _eventCallbackV2) != 0)
            {
                throw new InvalidOperationException("Register EventCallback failed.");
            }

            //播放端mute 后，数据推送端还会继续缓冲播放视频数据，导致buffer增大。 为了解决手机端播放，控制台开mute时，buffer增大，需要加以下代码处理。
            //（1）设置输出为外部pcm数据（SmartPlayer各个平台参考例子里面有相关实现）
            //（2）重载OnPCMFrame接口（这个函数只能是OnPCMFrame[ByteBuffer buffer, int size, int samp_rate, int channel, int bit_per_samples], 不要实现原始接口OnPCMFrame[byte[] bytes, int size, int samp_rate, int channel, int bit_per_samples]，性能太低），对pcm数据不做任何处理，丢弃就可以。（SmartPlayer各个平台参考例子里面有相关实现）
            //（3）调用SmartPlayerSetAudioOutputType 设置下以外部音频输出（ 1 是external pcm output)。（SmartPlayer各个平台参考例子里面有相关实现）
            int value = _libPlayer.SmartPlayerSetExternalAudioOutput(_playerHandle, new PlayerExternalPcmOutput(AudioCallBack));
            // Failures in the audio output setup are only logged, unlike the later settings, which
            // throw; init continues without far-end audio forwarding.
            if (value != 0)
            {
                Logger.WriteLineError("Set ExternalAudioOutput fail");
            }
            value = _libPlayer.SmartPlayerSetAudioOutputType(_playerHandle, 1);
            if (value != 0)
            {
                Logger.WriteLineError("Set AudioOutputType fail");
            }

            // From here on, each failing setting throws and leaves the handle open with
            // _isInitedPlayer false; the next InitPlayer closes that handle first.
            if (_libPlayer?.SmartPlayerSetBuffer(_playerHandle, _buffer) != 0)
            {
                throw new InvalidOperationException("Set buffer failed.");
            }
            if (_libPlayer?.SmartPlayerSetFastStartup(_playerHandle, 1) != 0)
            {
                throw new InvalidOperationException("Set fast startup failed.");
            }
            if (_libPlayer?.SmartPlayerSetLowLatencyMode(_playerHandle, 1) != 0)
            {
                throw new InvalidOperationException("Set low latency failed.");
            }
            if (_libPlayer?.SmartPlayerSetRotation(_playerHandle, 0) != 0)
            {
                throw new InvalidOperationException("Set Player Rotation failed.");
            }
            // Frames are delivered to _externalRenderer, which is the source of
            // VideoFrameReceived.
            if (_libPlayer?.SmartPlayerSetExternalRender(_playerHandle, _externalRenderer) != 0)
            {
                throw new InvalidOperationException("Set External Render failed.");
            }
            _isInitedPlayer = true;
        }

        /// <summary>
        /// Called by PlayerExternalPcmOutput for each decoded PCM frame. Audio is dropped unless a
        /// linked publisher is currently pushing, so the player's output is consumed either way.
        /// </summary>
        private void AudioCallBack(ByteBuffer pcmData, int sampleRate, int channel, int sampleSize, int isLowLatency)
        {
            if (_smartPublisher != null && _smartPublisher.IsPushing)
            {
                _smartPublisher.PublisherOnFarEndPCMData(pcmData, sampleRate, channel, sampleSize, isLowLatency);
            }
        }

        public void SetPublisher(ILivePusher pusher)
        {
            // The as-cast yields null for any other ILivePusher, which turns off far-end audio
            // forwarding.
            _smartPublisher = pusher as SmartPublisher;
        }

        /// <summary>
        /// 关闭播放器
        /// </summary>
        private void UnInitPlayer()
        {
            // No library means no open player, so Stop and Dispose can call this repeatedly.
            if (_libPlayer == null)
            {
                return;
            }

            Logger.WriteLineInfo("UnInit Player");
            // Both callbacks are unregistered before the handle is closed, so the same callback
            // objects can be given to a newly opened player later.
            _libPlayer.SetSmartPlayerEventCallbackV2(_playerHandle, null);
            _libPlayer.SmartPlayerSetExternalRender(_playerHandle, null);
            // If the close fails, the exception leaves the handle and the library set, so a later
            // UnInitPlayer tries to close again.
            if (_libPlayer?.SmartPlayerClose(_playerHandle) != 0)
            {
                throw new InvalidOperationException("Close player failed.");
            }
            _playerHandle = 0;
            _libPlayer = null;
            _isInitedPlayer = false;
        }


        /// <summary>
        /// 开始播放
        /// </summary>
        private void StartPlayer()
        {
            // Does nothing when InitPlayer has not opened a player.
            if (_libPlayer == null || _playerHandle == 0)
            {
                return;
            }

            Logger.WriteLineInfo("Start Player");
            if (string.IsNullOrEmpty(_currentUrl))
            {
                throw new InvalidOperationException("url is Empty.");
            }
            // Removing before adding keeps exactly one subscription, even if StartPlayer runs
            // again on the same instances.
            _eventCallbackV2.StatusChanged -= OnStatusChanged;
            _externalRenderer.VideoFrameReceived -= OnVideoFrameReceived;
            _eventCallbackV2.StatusChanged += OnStatusChanged;
            _externalRenderer.VideoFrameReceived += OnVideoFrameReceived;
            if (_libPlayer.SmartPlayerSetUrl(_playerHandle, _currentUrl) != 0)
            {
                throw new InvalidOperationException("Set url failed.");
            }
            //play 之前设置默认静音
            if (_libPlayer.SmartPlayerSetMute(_playerHandle, _isMute ? 1 : 0) != 0)
            {
                Logger.WriteLineError("Set mute failed.");
            }
            if (_libPlayer?.SmartPlayerStartPlay(_playerHandle) != 0)
            {
                throw new InvalidOperationException("Start player failed.");
            }
            IsPlaying = true;
        }

        /// <summary>
        /// Re-raises with this SmartPlayer as sender, so subscribers see the player rather than the
        /// internal callback object.
        /// </summary>
        private void OnStatusChanged(object sender, LiveStatusData e)
        {
            StatusChanged?.Invoke(this, e);
        }

        private void OnVideoFrameReceived(object sender, VideoFrameData e)
        {
            VideoFrameReceived?.Invoke(this, e);
        }


        /// <summary>
        /// 暂停播放
        /// </summary>
        private void StopPlayer()
        {
            // Returns without action unless playback was started, so Stop after a failed Play goes
            // straight to UnInitPlayer.
            if (_libPlayer == null || _playerHandle == 0 || !IsPlaying)
            {
                return;
            }

            Logger.WriteLineInfo("Stop Player");
            // Handlers are detached before stopping, so status events produced during the stop are
            // not forwarded.
            _eventCallbackV2.StatusChanged -= OnStatusChanged;
            _externalRenderer.VideoFrameReceived -= OnVideoFrameReceived;
            // A failed stop throws before IsPlaying is cleared, leaving it true.
            if (_libPlayer?.SmartPlayerStopPlay(_playerHandle) != 0)
            {
                throw new InvalidOperationException("Stop player failed.");
            }

            IsPlaying = false;
        }

        #endregion

        public void Play()
        {
            // InitPlayer does nothing after a successful init, so a second Play repeats only the
            // start sequence.
            InitPlayer();
            StartPlayer();
        }

        public void Stop()
        {
            try
            {
                // The finally closes the handle even when stopping throws; the StopPlayer
                // exception still propagates after the close.
                StopPlayer();
            }
            finally
            {
                UnInitPlayer();
            }
        }

        public void SetRecordParameter(string recordingDirectory, int maxFileSize, string filePrefix, bool attachDateTime,
            bool autoRecord = true)
        {
            //不做录制处理
        }

        public void SwitchUrl(string url)
        {
            Logger.WriteLineInfo($"Switch Url:{IsPlaying}");
            _currentUrl = url;
            // The URL is saved first, so a stopped player picks it up on the next Play; the live
            // handle is switched only while playing.
            if (string.IsNullOrEmpty(url) || _playerHandle == 0 || !IsPlaying)
            {
                return;
            }
            int ret = _libPlayer.SmartPlayerSwitchPlaybackUrl(_playerHandle, _currentUrl);
            if (ret != 0)
            {
                Logger.WriteLineInfo("Switch url fail");
            }
        }

        /// <summary>
        /// Shared by Dispose and the finalizer. Running UnInitPlayer in the finally means a
        /// throwing StopPlayer still leads to the close and marks the object released.
        /// </summary>
        private void ReleaseResources()
        {
            if (!_disposed)
            {
                try
                {
                    StopPlayer();
                }
                finally
                {
                    UnInitPlayer();
                    _disposed = true;
                }
                Logger.WriteLineInfo("Release Player success");
            }
        }

        public void Dispose()
        {
            ReleaseResources();
        }

        public void Record()
        {
        }

        public void StopRecord()
        {
        }
    }

    /// <summary>
    /// Converts native player event ids into LiveStatusData; ids without a case are ignored.
    /// </summary>
    public class NtSmartEventCallbackV2 : Java.Lang.Object, INTSmartEventCallbackV2
    {
        public event EventHandler<LiveStatusData> StatusChanged;
        /// <summary>
        /// Milliseconds that must pass after a reconnect event before buffering-start events are
        /// reported.
        /// </summary>
        private const int _bufferingTimeout = 2000;
        private const int EventReceiveSpeiMsg = 0x01000002;
        private const int EventSpeiAddTimestamp = 0x01000003;
        private const int EventSpeiRemoveTimestamp = 0x01000004;
        private const int EventSpeiNextPts = 0x01000005;
        private const int EventSnapshotOk = 0x01000006;
        private const int EventRecorderStarted = 0x01000007;
        private const int EventSpeiRemoveAllTimestamps = 0x01000008;
        private const int EventReconnecting = 0x01000081;
        private const int EventBufferingStart = 0x01000082;
        private const int EventBufferingEnd = 0x01000083;
        private const int EventCachedDuration = 0x01000091;
        /// <summary>
        /// 是否已经解除等待
        /// </summary>
        private bool _bufferingStarted;
        /// <summary>
        /// Environment.TickCount value at the last reconnect event; it is 0 until the first one.
        /// </summary>
        private int _bufferingStartTick;

        /// <summary>
        /// p1 is the event id, and p2 is the value passed on for buffering data and cached
        /// duration; the other arguments are not read.
        /// </summary>
        public void OnNTSmartEventCallbackV2(long p0, int p1, long p2, long p3, string p4, string p5, Java.Lang.Object p6)
        {

            switch (p1)
            {
                // 播放相关事件
                case EventReceiveSpeiMsg:
                    StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.ReceiveSpeiMsg));
                    break;
                case EventSpeiAddTimestamp:
                    StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.SpeiAddTimestamp));
                    break;
                case EventSpeiRemoveTimestamp:
                    StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.SpeiRemoveTimestamp));
                    break;
                case EventSpeiNextPts:
                    StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.SpeiNextPts));
                    break;
                case EventSpeiRemoveAllTimestamps:
                    StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.SpeiRemoveAllTimestamps));
                    break;
                case EventReconnecting:
                    // A reconnect opens a quiet window in which buffering starts are not reported
                    // for 2000 ms.
                    _bufferingStarted = false;
                    _bufferingStartTick = Environment.TickCount;
                    break;
                case EventBufferingStart:
                    // Example: a reconnect at tick 10000 and a buffering start at 11500 give 1500,
                    // so nothing is raised. A buffering start at 12500 gives 2500, so
                    // BufferingBegin is raised once, followed by BufferingData with p2.
                    int dif = Environment.TickCount - _bufferingStartTick;
                    if (dif >= _bufferingTimeout)
                    {
                        // BufferingBegin is raised only for the first buffering start of a run;
                        // later ones raise only BufferingData.
                        if (!_bufferingStarted)
                        {
                            StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.BufferingBegin));
                            _bufferingStarted = true;
                        }
                        StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.BufferingData, p2));
                    }

                    break;
                case EventBufferingEnd:
                    // Clearing the flag lets the next buffering run raise BufferingBegin again.
                    _bufferingStarted = false;
                    StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.BufferingEnd));
                    break;
                case EventCachedDuration:
                    StatusChanged?.Invoke(this, new LiveStatusData(LiveStatus.BufferingDuration, p2));
                    break;
                // These events are accepted without raising anything.
                case EventSnapshotOk:
                case EventRecorderStarted:
                    break;
            }
        }
    }

    /// <summary>
    /// Holds decoded video frames from the native player in one direct buffer of 4 bytes per pixel
    /// and re-raises each frame as VideoFrameData.
    /// </summary>
    public class MyExternalRenderer : Java.Lang.Object, INTExternalRender
    {
        public event EventHandler<VideoFrameData> VideoFrameReceived;
        private ByteBuffer _buffer;
        private int _rowBytes = 0;
        public int NTFrameFormat => 1;

        /// <summary>
        /// Only plane 0 is provided; every other index gets null.
        /// </summary>
        public ByteBuffer GetNTPlaneByteBuffer(int index)
        {
            if (index == 0)
                return _buffer;
            else
                return null;
        }

        public int GetNTPlanePerRowBytes(int index)
        {
            if (index == 0)
                return _rowBytes;
            else
                return 0;
        }

        /// <summary>
        /// Reallocates on every size report; for example, 640x480 gives 2560 row bytes and a buffer
        /// of 1,228,800 bytes.
        /// </summary>
        public void OnNTFrameSizeChanged(int width, int height)
        {
            _rowBytes = width * 4;
            _buffer = ByteBuffer.AllocateDirect(_rowBytes * height);
        }

        public void OnNTRenderFrame(int width, int height, long timestamp)
        {
            // Frames that arrive before any size report are skipped, because no buffer exists yet.
            if (_buffer == null)
                return;
            try
            {
                // Rewind resets the position to 0 so readers start at the first byte; the same
                // buffer instance is handed out for every frame until the size changes.
                _buffer.Rewind();
                VideoFrameReceived?.Invoke(this,
                    new VideoFrameData(width, height, null, null) { ImageData = _buffer });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnNTRenderFrame ex:{ex}");
            }
        }
    }
    /// <summary>
    /// Supplies a direct buffer for decoded PCM and passes each successfully filled frame to the
    /// callback given at construction.
    /// </summary>
    public class PlayerExternalPcmOutput : Java.Lang.Object, INTExternalAudioOutput
    {
        private Action<ByteBuffer, int, int, int, int> _callBack;

        public PlayerExternalPcmOutput(Action<ByteBuffer, int, int, int, int> action)
        {
            _callBack = action;
        }

        private int bufferSize = 0;
        private ByteBuffer pcmBuffer = null;

        /// <summary>
        /// Keeps the buffer while the size is unchanged and allocates a new one when it differs;
        /// sizes below 1 return null.
        /// </summary>
        public ByteBuffer GetPcmByteBuffer(int size)
        {
            try
            {
                if (size < 1)
                {
                    return null;
                }

                if (bufferSize != size)
                {
                    bufferSize = size;
                    pcmBuffer = ByteBuffer.AllocateDirect(bufferSize);
                }

                return pcmBuffer;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get Pcm byte Buffer Error:{ex}");
            }

            return null;
        }

        public void OnGetPcmFrame(int ret, int sampleRate, int channel, int sampleSize, int isLowLatency)
        {
            try
            {
                // A null buffer means GetPcmByteBuffer has not produced one yet.
                if (pcmBuffer == null)
                {
                    return;
                }

                // Rewound before the ret check, so the position is reset even for frames that are
                // not forwarded.
                pcmBuffer.Rewind();
                // A non-zero ret skips forwarding for this frame.
                if (ret != 0)
                {
                    return;
                }

                //发送到发布者
                _callBack?.Invoke(pcmBuffer, sampleRate, channel, sampleSize, isLowLatency);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get PCM Frame Error:{ex}");
            }
        }
    }
}
