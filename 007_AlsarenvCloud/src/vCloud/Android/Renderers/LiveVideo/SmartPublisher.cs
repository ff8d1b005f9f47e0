/*
 * Wraps a native live-stream publisher behind ILivePusher. The constructor opens the handle, and
 * Init applies the audio and video encoder settings. Start sets PushUrl, starts publishing and
 * then begins microphone capture and, in Poster mode, camera capture, whose frames
 * OnCaptureImageChanged feeds to the handle. SmartPlayer passes decoded playback audio into
 * PublisherOnFarEndPCMData as the echo reference. Dispose detaches the camera, stops capture,
 * stops publishing and closes the handle. The three bitrate helpers are pure lookups from pixel
 * count.
 */
using Android.Content;
using Com.Ixnovel.Smartpublisher;
using Com.Eventhandle;
using Com.Voiceengine;
using Java.Nio;
using System;
using Android.Graphics;
using Android.Support.V4.App;
using Application = Android.App.Application;
using Com.Ixnovel.Smartplayer;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Mobile;
using Alsaren.vCloud.Push.Configuration;
using ZXing.PDF417.Internal;
using static Android.Resource;
using static Com.Voiceengine.NTAudioRecordV2;


namespace vCloud.Android.Renderers.LiveVideo
{
    /// <summary>
    /// Publishes microphone audio, and in Poster mode camera frames, to PushUrl through the
    /// Ixnovel publisher SDK. The native handle is opened in the constructor, but data flows only
    /// after Start.
    /// </summary>
    public class SmartPublisher : ILivePusher
    {
        #region fields
        private readonly Context _mContext;
        private bool _isMute;
        private bool _disposed;
        private bool _enablePreview;
        /// <summary>
        /// Native publisher handle; 0 means the open failed or resources were released, and Start,
        /// camera frames and far-end audio all check it.
        /// </summary>
        private long _pusherHandle;
        /// <summary>
        /// Poster is the only mode that creates a camera helper and accepts captured frames.
        /// </summary>
        private PushMode _pushMode;
        /// <summary>
        /// Taken from the app's screen size at construction and passed to SmartPublisherOpen.
        /// </summary>
        private readonly int _videoWidth;
        private readonly int _videoHeight;
        /// <summary>
        /// Created once and subscribed in the constructor; ReleaseResources unsubscribes it.
        /// </summary>
        private readonly SmartEventCallBackV2 _smartEventCallBackV2;
        private SmartPublisherJniV2 _libPusher;
        /// <summary>
        /// Created by InitRecorder and cleared by StopRecorder, together with _audioRecord.
        /// </summary>
        public NTAudioRecordV2CallbackImpl _audioRecordCallback;
        public NTAudioRecordV2 _audioRecord;
        /// <summary>
        /// Non-null only in Poster mode.
        /// </summary>
        private vCloud.Android.Utilities.CameraHelper _cameraHelper;

        #endregion

        public event EventHandler<VideoFrameData> PreviewImageReceived;

        public event EventHandler<LiveStatusData> StatusChanged;

        public bool EnablePreview
        {
            get => _enablePreview;
            set
            {
                if (_enablePreview == value)
                {
                    return;
                }
                _enablePreview = value;
            }
        }

        public bool IsMute
        {
            get => _isMute;
            set
            {
                if (_isMute == value)
                {
                    return;
                }
                _isMute = value;
                // After ReleaseResources, _libPusher is null, so the null-conditional yields null,
                // which is not 0, and the failure message is logged.
                if (_libPusher?.SmartPublisherSetMute(_pusherHandle, _isMute ? 1 : 0) != 0)
                {
                    Logger.WriteLineError("Set mute failed.");
                }
            }
        }

        public string PushUrl { get; }

        /// <summary>
        /// Set true only by a successful Start; SmartPlayer forwards far-end audio only while it is
        /// true.
        /// </summary>
        public bool IsPushing { get; private set; }

        public bool EnableScreen
        {
            get;
            set;
        }

        public bool EnableWindow { get; set; }

        /// <summary>
        /// Passed as the audio option to SmartPublisherOpen.
        /// </summary>
        private int _audioOpt = 1;

        /// <summary>
        /// Passed as the video option to SmartPublisherOpen; the constructor sets 0 for LiveCamera
        /// and 1 otherwise.
        /// </summary>
        private int _videoOpt = 1;

        /// <summary>
        /// Chooses the encoder branch in Init; false selects the AAC branch.
        /// </summary>
        private bool _isSpeexEncoder = false;

        private int _frameRate = 15;

        /// <summary>
        /// Read by Init. When Init runs from the constructor it sees the default true, so a value
        /// set after construction does not reach the handle opened there.
        /// </summary>
        public bool IsAGC { get; set; } = true;

        #region 初始化smartpublisher对象

        public SmartPublisher(string url, PushMode mode)
        {
            _mContext = Application.Context;
            PushUrl = url;
            _pushMode = mode;
            _videoOpt = mode == PushMode.LiveCamera ? 0 : 1;
            _libPusher = new SmartPublisherJniV2();
            _libPusher.SmartPublisherSetSDKClientKey("YOUR_SDK_CLIENT_KEY", "YOUR_SDK_CLIENT_SECRET", 0);
            _smartEventCallBackV2 = new SmartEventCallBackV2();
            _smartEventCallBackV2.StatusChanged += OnStatusChanged;
            _videoWidth = App.ScreenWidth;
            _videoHeight = App.ScreenHeight;
            if (mode == PushMode.Poster)
            {
                _cameraHelper = new vCloud.Android.Utilities.CameraHelper(Application.Context);
            }

            // The handle is opened here. An open failure is only logged and leaves _pusherHandle
            // at 0, which makes Start do nothing.
            Init();
        }

        public void Init()
        {
            _pusherHandle = _libPusher.SmartPublisherOpen(_mContext, _audioOpt, _videoOpt, _videoWidth, _videoHeight);
            if (_pusherHandle == 0)
            {
                Logger.WriteLineError("SmartPublisher Init error.");
                return;
            }

            int ret = _libPusher.SmartPublisherSetMirror(_pusherHandle, 1);
            if (ret != 0)
            {
                Logger.WriteLineError("SetMirror fail");
                // Each failed step logs and returns, leaving the handle open but the later
                // settings unapplied.
                return;
            }

            // The status callback is registered before the encoder settings, so it stays
            // registered even if one of them fails.
            _libPusher.SetSmartPublisherEventCallbackV2(_pusherHandle, _smartEventCallBackV2);
            if (_isSpeexEncoder)
            {
                /* 设置编码类型，1：AAC编码，需要以下额外设置，2：Speex编码*/
                _libPusher.SmartPublisherSetAudioCodecType(_pusherHandle, 2);
                if (ret != 0)
                {
                    Logger.WriteLineError("SetAudioCodecType fail");
                    return;
                }

                //0。。。。。10。 默认8，
                _libPusher.SmartPublisherSetSpeexEncoderQuality(_pusherHandle, 8);
                if (ret != 0)
                {
                    Logger.WriteLineError("SetSpeexEncoderQuality fail");
                    return;
                }
            }
            else
            {
                /* 设置编码类型，1：AAC编码，需要以下额外设置，2：Speex编码，默认AAC编码
                 *  */
                ret = _libPusher.SmartPublisherSetAudioCodecType(_pusherHandle, 1);
                if (ret != 0)
                {
                    Logger.WriteLineError("SetAudioCodecType fail");
                    return;
                }
            }

            ret = _libPusher.SmartPublisherSetNoiseSuppression(_pusherHandle, 1);
            if (ret != 0)
            {
                Logger.WriteLineError("SetNoiseSuppression fail");
                return;
            }

            ret = _libPusher.SmartPublisherSetAGC(_pusherHandle, IsAGC ? 1 : 0);
            if (ret != 0)
            {
                Logger.WriteLineError("SetAGC fail");
                return;
            }

            // Configures echo cancellation, which PublisherOnFarEndPCMData feeds with reference
            // audio from SmartPlayer.
            ret = _libPusher.SmartPublisherSetEchoCancellation(_pusherHandle, 1, 0);
            if (ret != 0)
            {
                Logger.WriteLineError("Set Echo Cancel fail");
                return;
            }

            // 设置编码profile，画质偏移由:0(默认)，1(3.0)，2(3.1)配置，主流为3.1，3.0兼容性高一些
            ret = _libPusher.SmartPublisherSetSWVideoEncoderProfile(_pusherHandle, 1);
            if (ret != 0)
            {
                Logger.WriteLineError("SetSWVideoEncoderProfile fail");
                return;
            }

            // 速度控速有:0(ultrafast)，1(superfast)，2(veryfast)，3(faster)，4(fast)，5(medium)，6(slow)
            ret = _libPusher.SmartPublisherSetSWVideoEncoderSpeed(_pusherHandle, 3);
            if (ret != 0)
            {
                Logger.WriteLineError("Set SWVideoEncoderSpeed fail");
            }
        }

        #endregion

        /// <summary>
        /// Writes each status to the console, then re-raises it with this publisher as sender.
        /// </summary>
        private void OnStatusChanged(object sender, LiveStatusData e)
        {
            Console.WriteLine($"==================Status:{e.Status}");
            StatusChanged?.Invoke(this, e);
        }


        #region 数据推送与暂停推送


        public void Start()
        {
            // Repeated Start calls while pushing, and Start after a failed open, do nothing.
            if (IsPushing || _pusherHandle == 0)
            {
                return;
            }

            int ret = _libPusher.SmartPublisherSetURL(_pusherHandle, PushUrl);
            // On failure IsPushing stays false, so Start can be retried.
            if (ret != 0)
            {
                Logger.WriteLineError("Set Url fail");
                return;
            }

            ret = _libPusher.SmartPublisherStartPublisher(_pusherHandle);
            if (ret != 0)
            {
                Logger.WriteLineError("Start Pusher fail");
                return;
            }
            // Capture begins only after publishing has started, so the first audio and camera
            // frames reach a running publisher.
            InitRecorder();
            IsPushing = true;
        }
        #endregion

        private void ReleaseResources()
        {
            // Cleanup runs for any publisher whose handle was opened.
            if (_pusherHandle == 0)
            {
                return;
            }

            // Capture is stopped before the handle is closed, since the audio callback holds this
            // handle.
            StopRecorder();
            if (IsPushing)
            {
                _libPusher.SmartPublisherStopPublisher(_pusherHandle);
            }
            // The handle is closed whether or not publishing was started.
            _libPusher.SmartPublisherClose(_pusherHandle);
            // With the handle at 0, this method, OnCaptureImageChanged and
            // PublisherOnFarEndPCMData return early afterwards.
            _pusherHandle = 0;
            _libPusher = null;
            _smartEventCallBackV2.StatusChanged -= OnStatusChanged;
        }

        /// <summary>
        /// 根据输出分辨率设置动态设置kbps
        /// 只能用于硬件编码的适配，软编码不建议使用此函数，容易出现配置不是最优化的问题，除非必要情况下需要
        /// <remarks> 一般只有资源传输等专题用户才会遇到使用到硬编的，移动化视频传输怎不建议使用, 且Android 5.0以下的统一固定使用软编码 </remarks>
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns>
        ///  return kbit / second target bitrate recommended by internal control strategy logic.
        /// </returns>
        private int SetHardwareEncoderKbps(int width, int height)
        {
            // Bands compare width×height with strict <; for example, 640×480 = 307,200 is under
            // 800×400 = 320,000 and gives 1200.
            int target_kbps = 0;
            int resolution = width * height;
            if (resolution < 240 * 150)
            {
                target_kbps = 300;
            }
            else if (resolution < 400 * 320)
            {
                target_kbps = 600;
            }
            else if (resolution < 800 * 400)
            {
                target_kbps = 1200;
            }
            else if (resolution < 800 * 720)
            {
                target_kbps = 1500;
            }
            else if (resolution < 1300 * 720)
            {
                target_kbps = 2000;
            }
            else if (resolution < 2000 * 1080)
            {
                target_kbps = 3000;
            }
            else
            {
                target_kbps = 4000;
            }

            return target_kbps;
        }

        /// <summary>
        /// 根据输出分辨率设置动态设置软编码
        /// 只能用于软编码的适配，硬编码不建议使用此函数，容易出现配置不是最优化的问题，除非必要情况下需要，
        /// 在需要动态降分辨率输出时尤其注意使用，不当使用容易产生问题
        /// <remarks> 一般建议在 SmartPublisherSetResolutionChangeCallback 回调函数中动态切换时使用***</remarks>
        /// </summary>
        /// <param name="frameRate"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private int CalcBitRate(int frameRate, int width, int height)
        {
            int target_kbps;
            // Bands use <= and are checked in order of increasing pixel count; for example,
            // 1280×720 = 921,600 lands in the 1280×720 band and gives 960.
            int resolution = width * height;
            if (resolution <= 400 * 240)
            {
                target_kbps = 200;
            }
            else if (resolution <= 320 * 360)
            {
                target_kbps = 220;
            }
            else if (resolution <= 640 * 480)
            {
                target_kbps = 350;
            }
            else if (resolution <= 800 * 600)
            {
                target_kbps = 400;
            }
            else if (resolution <= 700 * 900)
            {
                target_kbps = 500;
            }
            else if (resolution <= 1280 * 720)
            {
                target_kbps = 960;
            }
            else if (resolution <= 1366 * 768)
            {
                target_kbps = 970;
            }
            else if (resolution <= 1600 * 900)
            {
                target_kbps = 980;
            }
            else if (resolution <= 1400 * 1200)
            {
                target_kbps = 990;
            }
            else if (resolution <= 1920 * 1080)
            {
                target_kbps = 1000;
            }
            else
            {
                target_kbps = 1200;
            }

            return target_kbps;
        }


        private int CalcMaxKBitRate(int frameRate, int width, int height)
        {
            int target_kbps;
            // Uses the same bands as CalcBitRate with higher ceilings; for example, 1920×1080 =
            // 2,073,600 gives 1800, and anything larger gives 2000.
            int resolution = width * height;
            if (resolution <= 400 * 240)
            {
                target_kbps = 400;
            }
            else if (resolution <= 320 * 360)
            {
                target_kbps = 500;
            }
            else if (resolution <= 640 * 480)
            {
                target_kbps = 800;
            }
            else if (resolution <= 800 * 600)
            {
                target_kbps = 900;
            }
            else if (resolution <= 700 * 900)
            {
                target_kbps = 1300;
            }
            else if (resolution <= 1280 * 720)
            {
                target_kbps = 1600;
            }
            else if (resolution <= 1366 * 768)
            {
                target_kbps = 1650;
            }
            else if (resolution <= 1600 * 900)
            {
                target_kbps = 1700;
            }
            else if (resolution <= 1400 * 1200)
            {
                target_kbps = 1750;
            }
            else if (resolution <= 1920 * 1080)
            {
                target_kbps = 1800;
            }
            else
            {
                target_kbps = 2000;
            }

            return target_kbps;
        }

        public void AddImageData(object imageBuffer, int width, int height, int bytesPerRow)
        {
        }

        public void Dispose()
        {
            // Runs once; the camera handler is detached first, so no frame arrives while the
            // handle is being closed.
            if (!_disposed)
            {
                if (_cameraHelper != null)
                {
                    _cameraHelper.CaptureImageChanged -= OnCaptureImageChanged;
                }

                ReleaseResources();
                _disposed = true;
            }
        }

        private void OnCaptureImageChanged(object sender, VideoFrameData e)
        {
            ByteBuffer imageData = null;
            try
            {
                //数据转换
                if (_pusherHandle == 0 || _pushMode != PushMode.Poster) return;
                // Only ByteBuffer image data is fed to the publisher; any other type is ignored.
                if (e != null && e.ImageData is ByteBuffer imageBuffer)
                {
                    imageData = imageBuffer;
                }

                if (imageData != null)
                {
                    var width = e.Width;
                    // Four bytes per pixel, so a width of 640 gives 2560 bytes per row.
                    int bytesPerRow = width << 2;
                    int ret = _libPusher.SmartPublisherOnCaptureVideoRGBAData(_pusherHandle, imageData, bytesPerRow,
                        width, e.Height);
                    // Preview subscribers receive the same frame after it has been handed to the
                    // publisher.
                    PreviewImageReceived?.Invoke(this, e);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Add Image Data Error:{ex}");
            }
        }

        private void InitRecorder()
        {
            try
            {
                // The recorder and its callback are each created only when absent.
                if (_audioRecord == null)
                {
                    _audioRecord = new NTAudioRecordV2(_mContext);
                }

                if (_audioRecord != null && _audioRecordCallback == null)
                {
                    // The callback is bound to the current library and handle, which is why
                    // StopRecorder clears it along with the recorder.
                    _audioRecordCallback = new NTAudioRecordV2CallbackImpl(_libPusher, _pusherHandle);
                    _audioRecord.AddCallback(_audioRecordCallback);
                    _audioRecord.Start();
                }
                if (_cameraHelper != null)
                {
                    // The camera starts at 640×480, and its frames go to OnCaptureImageChanged.
                    _cameraHelper.Init(null, 640, 480);
                    _cameraHelper.CaptureImageChanged += OnCaptureImageChanged;
                }
            }
            catch (Exception ex)
            {
                // Capture failures are only logged; Start still sets IsPushing afterwards.
                Logger.WriteLineError($"Init Recorder Error:{ex}");
            }
        }

        private void StopRecorder()
        {
            try
            {
                if (_audioRecord != null)
                {
                    // Recording stops before the callback is removed; both fields are then nulled,
                    // so the next InitRecorder builds new ones.
                    _audioRecord.Stop();
                    if (_audioRecordCallback != null)
                    {
                        _audioRecord.RemoveCallback(_audioRecordCallback);
                        _audioRecordCallback = null;
                    }
                    _audioRecord = null;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Stop Recorder Error:{ex}");
            }
        }

        /// <summary>
        /// 发送参考声音 发布者参考功能 参考声音由播放器提取，发送到发布者，消噪使用
        /// </summary>
        /// <param name="pcmData"></param>
        /// <param name="sampleRate"></param>
        /// <param name="channel"></param>
        /// <param name="sampleSize"></param>
        /// <param name="isLowLatency"></param>
        public void PublisherOnFarEndPCMData(ByteBuffer pcmData, int sampleRate, int channel, int sampleSize,
            int isLowLatency)
        {
            // Called by SmartPlayer's AudioCallBack; after release, the handle check drops the
            // audio.
            try
            {
                if (_pusherHandle != 0)
                {
                    _libPusher?.SmartPublisherOnFarEndPCMData(_pusherHandle, pcmData, sampleRate, channel, sampleSize, isLowLatency);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"PublisherOnFarEndPCMData Error:{ex}");
            }
        }

        public void SwitchCamera()
        {
            // Has no effect outside Poster mode, where no camera helper exists.
            _cameraHelper?.SwitchCamera();
        }

        public void SetRecordParameter(string recordingDirectory, int maxFileSize, string filePrefix,
            bool attachDateTime)
        {
        }

        public void Record()
        {
            //不做录制处理
        }

        public void PauseRecord(bool isPause)
        {
            //不做录制暂停处理
        }

        public void StopRecord()
        {
            //不做录制处理
        }
    }
}
