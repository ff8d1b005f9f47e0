/*
 * Binds one live model to a device and relays its preview frames and status changes to the
 * callbacks given at construction. Setting LiveModel stops the previous model and starts the new
 * one. A push model is handed to the subclass's StartPusher, while a play model requests a
 * terminal live for DeviceId and plays the returned URL. Changing DeviceId clears LiveModel first,
 * so the old model is stopped against the old device. The two subclasses differ in how a pusher
 * starts and in when closing the terminal live is skipped.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Packets.Payloads;
using Alsaren.IUS.Common.Utilities.Threads;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.ViewModels.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    public abstract class LiveDataSourceBase
    {
        private ILiveModel _liveModel;

        private readonly Action<object, VideoFrameData> _previewImageReceived;
        private readonly Action<object, LiveStatusData> _videoStatusReceived;
        private string _deviceId;
        private string _lastDeviceId;
        /// <summary>
        /// Result of the latest terminal live request; its flags and sizes drive frame splitting in
        /// OnPreviewImageReceived.
        /// </summary>
        private OpenTerminalLiveResultData _liveResult;

        /// <summary>
        /// Reused buffer that SplitImageData fills for each merged frame.
        /// </summary>
        private LiveDataBytes _liveDataBytes = new LiveDataBytes();
        public string DeviceId
        {
            get { return _deviceId; }
            set
            {
                if (_deviceId == value) return;
                // Cleared before the id changes, so Stop closes the terminal live of the previous
                // device.
                LiveModel = null;
                _deviceId = value;
            }
        }

        /// <summary>
        /// Assigning the same instance does nothing; a different one stops the current model, if
        /// any, and then starts the new one, if any.
        /// </summary>
        public ILiveModel LiveModel
        {
            get { return _liveModel; }
            set
            {
                if (_liveModel == value) return;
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

        /// <summary>
        /// Detaches the event handlers, then shuts down by model type. A push model loses preview
        /// and live state; a play model stops playing, and the subclass closes the terminal live
        /// for the current device id.
        /// </summary>
        private void Stop()
        {
            Logger.WriteLineInfo($"ChangeDevice audit - begin stop previous live");
            _liveModel.PreviewImageReceived -= OnPreviewImageReceived;
            _liveModel.VideoStatusChanged -= OnVideoStatusChanged;
           
            var pushLive = _liveModel as PushLive;
            if (pushLive != null)
            {
                pushLive.EnablePreview = false;
                pushLive.IsLive = false;
            }
            var playLiveModel = _liveModel as PlayLive;
            if (playLiveModel != null)
            {
                playLiveModel.IsLive = false;
                CloseTerminalLive(_deviceId);
                _lastDeviceId = string.Empty;
            }
            Logger.WriteLineInfo($"ChangeDevice audit - end to stop previous live");
        }

        private void Start()
        {
            Logger.WriteLineInfo($"ChangeDevice audit - begin to start previous live");
            _liveModel.PreviewImageReceived += OnPreviewImageReceived;
            _liveModel.VideoStatusChanged += OnVideoStatusChanged;
            var pushModel = _liveModel as PushLive;
            if (pushModel != null)
            {
                StartPusher(pushModel);
            }
            var playLiveModel = _liveModel as PlayLive;

            if (playLiveModel != null)
            {
                // An empty URL ends the start here: the handlers stay attached, the model is not
                // made live and the closing log line is skipped.
                var url = SendTerminalPlayRequest();
                
                if (string.IsNullOrEmpty(url))
                    return;
                _lastDeviceId = DeviceId;
                
                // The URL is set before IsLive so the model already has it when it goes live.
                playLiveModel.LiveUrl = url;
                playLiveModel.IsLive = true;
            }

            Logger.WriteLineInfo($"ChangeDevice audit - end to start previous live");
        }

        protected LiveDataSourceBase(Action<object, VideoFrameData> previewImageReceived, Action<object, LiveStatusData> videoStatusReceived)
        {
            _previewImageReceived = previewImageReceived;
            _videoStatusReceived = videoStatusReceived;
        }

        /// <summary>
        /// Requests the device's live from UltrasonicMachineLive and keeps the result for frame
        /// splitting. Returns its terminal URL, or an empty string when there is no result.
        /// </summary>
        protected string SendTerminalPlayRequest()
        {
            var manager = AppManager.Instance.GetManager<ILiveUSManager>();
            _liveResult = manager.UltrasonicMachineLive.RequestLive(DeviceId,FeatureSource.Live);
            return _liveResult != null ? _liveResult.TerminalUrl : string.Empty;
        }
        protected abstract void CloseTerminalLive(string deviceId);
        protected abstract void StartPusher(PushLive pusher);
        private void OnVideoStatusChanged(object sender, LiveStatusData e)
        {
            _videoStatusReceived?.Invoke(sender, e);
        }
        private void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            try
            {
                // Only a play model whose live result has both terminal and camera live enabled on
                // a merged channel needs splitting; every other frame is passed on unchanged.
                if (_liveModel is PlayLive && _liveResult != null && _liveResult.TerminalLiveEnabled && _liveResult.CameraLiveEnabled && _liveResult.IsMergeChannel)
                {//拆分
                    int terminalWidth = _liveResult.TerminalWidth;
                    int terminalHeight = _liveResult.TerminalHeight;
                    var manager = AppManager.Instance.GetManager<IPlatformManager>();
                    manager.ImageHelper.SplitImageData(ref _liveDataBytes, e, terminalWidth, terminalHeight, _liveResult.CameraWidth,
                        _liveResult.CameraHeight);
                    // Only the terminal part is forwarded, as a new frame sized by the terminal
                    // width and height from the live result.
                    _previewImageReceived?.Invoke(sender, new VideoFrameData(terminalWidth, terminalHeight, _liveDataBytes.TerminalData));
                }
                else
                {
                    _previewImageReceived?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged here and not rethrown to the model raising the frame.
                Logger.WriteLineError($"LiveDataSource OnPreviewImageReceived ex：{ex}");
            }
            
        }
        /// <summary>
        /// The model is cleared before the device id, so Stop still sees the device being closed.
        /// </summary>
        public void Close()
        {
            LiveModel = null;
            DeviceId = string.Empty;
        }
    }

    /// <summary>
    /// 创建直播实例.
    /// </summary>
    public class LivePreviewDataSource : LiveDataSourceBase
    {
        private OpenTerminalLiveResultData _liveResult;
        /// <summary>
        /// Leaves the device's terminal live open while the teacher's terminal is live, in terminal
        /// mode, on this same device; otherwise quits it.
        /// </summary>
        protected override void CloseTerminalLive(string deviceId)
        {
            var manager = AppManager.Instance.GetManager<ITrainingManager>();
            var teacherLive = manager.TeacherLive;
            var terminal = teacherLive.Terminal as TerminalLive;
            //如果PLAY直播正在使用使用学生端视频数据来发送主讲端视频直播，这里将不能关闭学生端视频直播等待PLAY关闭通知旁听端关闭
            if (terminal != null && terminal.IsLive
                && terminal.IsTerminalLive && terminal.DeviceId == DeviceId)
            {//直播端学生端视频直播不能关闭

            }
            else
            {
                var manager2 = AppManager.Instance.GetManager<ILiveUSManager>();
                manager2.UltrasonicMachineLive.QuitLive(deviceId, FeatureSource.Training);
            }
                
        }

        /// <summary>
        /// Preview only: the pusher is not made live here.
        /// </summary>
        protected override void StartPusher(PushLive pusher)
        {
            pusher.EnablePreview = true;
        }

        public LivePreviewDataSource(Action<object, VideoFrameData> previewImageReceived, Action<object, LiveStatusData> videoStatusReceived)
            : base(previewImageReceived, videoStatusReceived)
        {
        }
    }

    /// <summary>
    /// 主讲视频播放类
    /// </summary>
    public class LiveDataSource : LiveDataSourceBase
    {
        protected override void CloseTerminalLive(string deviceId)
        {
            var manager = AppManager.Instance.GetManager<ILiveUSManager>();
            manager.UltrasonicMachineLive.QuitLive(deviceId,FeatureSource.Training);
        }

        /// <summary>
        /// Points the pusher at the current course's terminal push URL when a course is set, then
        /// makes it live in either case.
        /// </summary>
        protected override void StartPusher(PushLive pusher)
        {
            var manager = AppManager.Instance.GetManager<ITrainingManager>();
            var courseInfo = manager.TeacherLive.CurrentCourse;
            if (courseInfo != null)
            {
                pusher.LiveUrl = courseInfo.TerminalChannel.PushUrl;
            }
            pusher.IsLive = true;
        }

        public LiveDataSource(Action<object, VideoFrameData> previewImageReceived, Action<object, LiveStatusData> videoStatusReceived)
            : base(previewImageReceived, videoStatusReceived)
        {
        }

        
    }
}
