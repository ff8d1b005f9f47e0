/*
 * Controls the director console's course live broadcast through the inherited Screen. It keeps a
 * CourseConfig for each course and feeds Screen's preview frames to two DevicePreviewers. The
 * constructor reads device parameters from the system settings and hands Screen a push
 * configuration built on them and on CourseConfig. When the current course changes, handlers are
 * detached before the switch, then the new course's config is loaded and the handlers are attached
 * again. Course start and finish call Training first and touch Screen and the manager's course
 * state only when the result is OK. Background and camera setters change Screen first and then
 * store the value through CourseConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;
using TrainingManager = Alsaren.vCloud.Common.Client.Managers.Training.TrainingManager;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{
    /// <summary>
    /// 导播台 的 直播
    /// </summary>
    public class TeacherLive : TrainingLiveBase<CoursePushLive>
    {
        /// <summary>
        /// Used here only to store and list background image records.
        /// </summary>
        private readonly ILocalDataManager _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
        private readonly TrainingManager _manager;
        public event EventHandler PushAppStarted;
        public event EventHandler TerminalChanged;
        /// <summary>
        /// System setting parameters that hold the selected camera, capture card (terminal),
        /// new-message option and terminal data source type. Their values are read each time a
        /// device is switched.
        /// </summary>
        private readonly StringParameter _cameraParameter;
        private readonly StringParameter _terminalParameter;
        private readonly BoolParameter _enableNewMessageNoteParam;
        private readonly EnumStringParameter _terminalLiveDataSourceType;

        public DevicePreviewer CameraPreviewer { get; }
        public DevicePreviewer TerminalLivePreviewer { get; }
        /// <summary>
        /// 课程配置
        /// </summary>
        public CourseConfig CourseConfig
        {
            get;private set;
        }

        /// <summary>
        /// 是否启用镜头
        /// </summary>
        public bool EnableCamera
        {
            get
            {
                return Screen.EnableCamera;
            }
            set
            {
                if (Screen.EnableCamera != value)
                {
                    Screen.EnableCamera = value;
                }
            }
        }

        public void StartPullGuestFrame(string url, string width, string height)
        {
            Screen.SetGuestPullUrl(url, width, height);
        }

        public void StopPullGuestFrame()
        {
            Screen.StopGuestPullUrl();
        }

        /// <summary>
        /// 是否启用主控台
        /// </summary>
        public bool EnableTerminal
        {
            get
            {
                return Screen.EnableTerminal;
            }
            set
            {
                if (Screen.EnableTerminal != value)
                {
                    // When enabling, the configured capture card value is passed to Screen. When
                    // disabling, an empty string is passed. This happens before the flag is
                    // flipped.
                    Screen.ChangeTerminal(value ? _terminalParameter.Value : string.Empty);
                    Screen.EnableTerminal = value;
                }
            }
        }

        /// <summary>
        /// 是否启用计算机
        /// </summary>
        public bool EnableScreen
        {
            get
            {
                return Screen.EnableScreen;
            }
            set
            {
                if (Screen.EnableScreen != value)
                {
                    Screen.EnableScreen = value;
                }
            }
        }

        /// <summary>
        /// 启用新消息提醒
        /// </summary>
        public bool EnableNewMessageNote
        {
            get => _enableNewMessageNoteParam.Value;
            set
            {
                // User settings are saved only when the value really changes, which avoids a write
                // on every redundant assignment.
                if (_enableNewMessageNoteParam.Value!= value)
                {
                    _enableNewMessageNoteParam.Value = value;
                    var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                    systemManager.SaveUserSetting();
                }
            }
        }


        public TeacherLive(ITraining training, TrainingManager manager)
            : base(training)
        {
            // Parameters are looked up by setting name and any of them may come back null. That is
            // why the push configuration below is guarded.
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            var micParameter = systemManager.GetParameter<EnumStringParameter>("SystemMIC");
            var speakerParameter = systemManager.GetParameter<EnumStringParameter>("SystemSpeaker");
            var isAutoChooseVolume = systemManager.GetParameter<BoolParameter>("SystemMICAutSetAensitivity");
            var enableUsingPCAudio = systemManager.GetParameter<BoolParameter>("CollectPCSpeaker");
            _terminalParameter = systemManager.GetParameter<StringParameter>("CaptureCard");
            _terminalLiveDataSourceType = systemManager.GetParameter<EnumStringParameter>("TerminalLiveDataSourceType");
            _cameraParameter = systemManager.GetParameter<StringParameter>("SystemCamera");
            _enableNewMessageNoteParam = systemManager.GetParameter<BoolParameter>("EnableNewMessageNote");

            _manager = manager;
            CourseConfig = new CourseConfig();
            // The terminal previewer gets true and the data source type parameter. The camera
            // previewer gets false and no type.
            TerminalLivePreviewer = new DevicePreviewer(_terminalParameter, true, _terminalLiveDataSourceType);
            CameraPreviewer = new DevicePreviewer(_cameraParameter,false, null);

            // The push configuration is set only when the microphone, auto-sensitivity, PC audio,
            // camera and capture card parameters all exist. The speaker parameter is not part of
            // this check.
            if (micParameter != null
                && isAutoChooseVolume != null
                && enableUsingPCAudio != null
                && _cameraParameter != null
                && _terminalParameter != null)
            Screen.SetPushConfiguration(new SmartMixPushConfiguration(PushSourceModule.Course,
                micParameter,
                speakerParameter,
                enableUsingPCAudio,
                isAutoChooseVolume,
                _cameraParameter,
                _terminalParameter,
                 true,CourseConfig));
        }

        public  void SetAudioMode(bool isMix)
        {
            Screen.UpdatePushConfigurationAudioMode(isMix);
        }

        /// <summary>
        /// 镜头可用性检测
        /// </summary>
        public bool CheckCameraAvailable()
        {
            // Returns true only when a camera is selected, meaning the parameter value is not
            // null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(_cameraParameter.Value))
                return true;

            return false;
        }

        /// <summary>
        /// 开始课程
        /// </summary>
        /// <param name="courseLiveMode"></param>
        /// <returns></returns>
        public async Task<CourseStartedInfo> StartCourseAsync(ChannelDescription courseLiveMode)
        {
            // CurrentCourse must be set, because its Name and Id are read without null checks.
            Logger.WriteLineInfo("Start Course " + CurrentCourse.Name);
            Screen.IsMute = false;
            CourseStartedInfo result = await Training.StartCourseAsync(CurrentCourse.Id, courseLiveMode);
            // On any result other than OK, push does not start and the course state is left
            // unchanged. The result is returned for the caller to handle.
            if (result.Result == CourseResult.OK)
            {
                Screen.StartPush();
                CurrentCourse.State = CourseState.Going;
                _manager.UpdateCourseState(CurrentCourse.Id, CourseState.Going);
            }

            return result;
        }

        /// <summary>
        /// 结束课程
        /// </summary>
        /// <returns></returns>
        public async Task<CourseResult> FinishCourseAsync(string courseId)
        {
            // Uses the given courseId and not CurrentCourse. On OK it stops the push, marks the
            // course Finished and resets the config, which also deletes that course's stored
            // settings.
            CourseResult result = await Training.FinishCourseAsync(courseId);
            if (result == CourseResult.OK)
            {
                Screen.StopPush();
                _manager.UpdateCourseState(courseId, CourseState.Finished);
                ResetConfig();
            }

            Logger.WriteLineInfo("Finish Course:" + result.ToString());
            return result;
        }

        /// <summary>
        /// Clears the course's stored settings and then Screen's own settings.
        /// </summary>
        private void ResetConfig()
        {
            CourseConfig.Reset();
            Screen.ResetConfig();
        }


        private void OnTerminalChanged(object sender, EventArgs e)
        {
            TerminalChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// 重新开始直播
        /// </summary>
        /// <param name="deviceChangedTypes"></param>
        public void ReStartLive(IList<DeviceChangedType> deviceChangedTypes)
        {
            // Only the device kinds in the list are switched, each to the current value of its
            // setting. An empty list does nothing.
            if (deviceChangedTypes.Contains(DeviceChangedType.Camera))
            {
                Screen.ChangeCamera(_cameraParameter.Value);
            }

            if (deviceChangedTypes.Contains(DeviceChangedType.Terminal))
            {
                Screen.ChangeTerminal(_terminalParameter.Value);
            }

            if (deviceChangedTypes.Contains(DeviceChangedType.Audio))
            {
                Screen.ChangeAudioIndex();
            }
        }
        /// <summary>
        /// 当前课程改变中，最后执行方法
        /// </summary>
        protected override void OnCurrentCourseChanging()
        {
            // Detaches what OnCurrentCourseChanged attached for the outgoing course. The null
            // guard matches that method, which attaches only when a course is set.
            if (CurrentCourse != null)
            {
                TerminalLivePreviewer.DeviceChanged -= OnTerminalDeviceChanged;//移除相关
                CameraPreviewer.DeviceChanged -= OnCameraDeviceChanged;
                Screen.TerminalPreviewImageReceived -= OnTerminalPreviewImageReceived;
                Screen.CameraPreviewImageReceived -= OnCameraPreviewImageReceived;

                if (_terminalParameter != null)
                    _terminalParameter.ValueChanged -= OnTerminalChanged;
            }

            base.OnCurrentCourseChanging();
        }

        /// <summary>
        /// 当前课程改变中，最后执行方法
        /// </summary>
        protected override void OnCurrentCourseChanged()
        {
            if (CurrentCourse != null)
            {
                // The config is loaded before Screen receives it, so Screen starts from the
                // course's saved region, scale and background.
                CourseConfig.Init(CurrentCourse.Id);
                Screen.InifConfig(CourseConfig);
                TerminalLivePreviewer.DeviceChanged += OnTerminalDeviceChanged;
                CameraPreviewer.DeviceChanged += OnCameraDeviceChanged;
                Screen.TerminalPreviewImageReceived += OnTerminalPreviewImageReceived;
                Screen.CameraPreviewImageReceived += OnCameraPreviewImageReceived;
                if (_terminalParameter != null)
                    _terminalParameter.ValueChanged += OnTerminalChanged;
            }
            else
            {
                // With no course selected, both previewers are switched off.
                CameraPreviewer.IsActive = false;
                TerminalLivePreviewer.IsActive = false;
            }

            base.OnCurrentCourseChanged();
        }

        protected void OnCameraDeviceChanged(object sender, DeviceChangedArgs e)
        {
            // Forwards the previewer's device choice to Screen. The terminal handler below also
            // passes the type and the previous device.
            Screen.PreviewCamera(e.IsPreview, e.DeviceId);
        }

        protected void OnTerminalDeviceChanged(object sender, DeviceChangedArgs e)
        {
            Screen.PreviewTerminal(e.IsPreview, e.DeviceId, e.Type, e.OldDeviceId, e.OldType);
        }




        protected override void ChangeUrls()
        {
            if (CurrentCourse != null)
            {
                // The push address comes from the course's screen channel and is null when that
                // channel is missing.
                Screen.LiveUrl = CurrentCourse?.ScreenChannel?.PushUrl;
            }
        }

        /// <summary>
        /// Passes each camera preview frame from Screen to the camera previewer.
        /// </summary>
        private void OnCameraPreviewImageReceived(object sender, VideoFrameData e)
        {
            CameraPreviewer.PostFrameData(e);
        }

        /// <summary>
        /// Passes each terminal preview frame from Screen to the terminal previewer.
        /// </summary>
        private void OnTerminalPreviewImageReceived(object sender, VideoFrameData e)
        {
            TerminalLivePreviewer.PostFrameData(e);
        }

        public void ConfigFinished()
        {
            // Stops both previews after configuration, with no effect on the push.
            CameraPreviewer.IsActive = false;
            TerminalLivePreviewer.IsActive = false;
        }

        public void SetBackgroundImage(string path)
        {
            // Screen is updated first. If it throws, the stored config is not changed and the
            // error is only logged.
            try
            {
                Screen.SetBackgroundImage(path);
                CourseConfig.CurrentBackground = path;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SetBackgroundImage Error:{ex}");
            }
        }

        public void SetCameraRegion(CameraRegion regin)
        {
            try
            {
                Screen.SetCameraRegion(regin);
                CourseConfig.CurrentCameraRegion = regin;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SetCameraRegion Error:{ex}");
            }
        }

        public string SaveBackgroundImage(string path,string id)
        {
            try
            {
                // A missing file leaves the array empty, so the method returns an empty string.
                // Any exception is logged and also returns an empty string.
                byte[] datas = new byte[0];

                if (System.IO.File.Exists(path))
                {
                    datas = System.IO.File.ReadAllBytes(path);
                }

                if (!datas.Any())
                {
                    return string.Empty;
                }

                var data = new CourseBackgroundImageData
                {
                    Id = string.IsNullOrEmpty(id)? IdHelper.Generate<string>():id,
                    ImageDatas = datas
                };
                _localDataManager.Store(data);
                return data.Path;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Save Background image error:{ex}");
            }

            return string.Empty;
        }
        public string SaveBackgroundImage(byte[] datas, string id)
        {

            // Same as the path overload, but there is no try block, so storage exceptions reach
            // the caller.
            if (datas == null || !datas.Any())
            {
                return string.Empty;
            }

            var data = new CourseBackgroundImageData
            {
                Id = string.IsNullOrEmpty(id) ? IdHelper.Generate<string>() : id,
                ImageDatas = datas
            };
            _localDataManager.Store(data);
            return data.Path;

        }

        public IEnumerable<CourseBackgroundImageData> GetAllBackgroundImages()
        {
            // Returns every stored background image record.
            return _localDataManager.GetAll<CourseBackgroundImageData>();
        }

        public void SetBackgroundImageRate(double rate)
        {
            try
            {
                // As with the other setters, the scale is stored only if Screen accepted it
                // without throwing.
                Screen.SetPushImageRate(rate);
                CourseConfig.CurrentRate = rate;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"SetBackgroundImageRate Error:{ex}");
            }
        }

        /// <summary>
        /// 开始合作课程
        /// </summary>
        /// <returns></returns>
        public void StartGuestCourseAsync()
        {
            // Starts pushing without calling Training. It attaches the device handlers, unmutes,
            // and marks the course Rehearsal both locally and in the manager. CurrentCourse must
            // not be null.
            Logger.WriteLineInfo("Start Course " + CurrentCourse.Name);
            Register();
            Screen.IsMute = false;
            Screen.StartPush();
            CurrentCourse.State = CourseState.Rehearsal;
            _manager.UpdateCourseState(CurrentCourse.Id, CourseState.Rehearsal);
        }

        private void Register()
        {
            TerminalLivePreviewer.DeviceChanged += OnTerminalDeviceChanged;
            CameraPreviewer.DeviceChanged += OnCameraDeviceChanged;
        }
        private void UnRegister()
        {
            TerminalLivePreviewer.DeviceChanged -= OnTerminalDeviceChanged;
            CameraPreviewer.DeviceChanged -= OnCameraDeviceChanged;
        }

        /// <summary>
        /// 结束合作课程
        /// </summary>
        /// <returns></returns>
        public void StopGuestCourseAsync()
        {
            // Works with a null CurrentCourse. It detaches the handlers, mutes and stops the push,
            // and returns the course state to Going only when a course is set.
            Logger.WriteLineInfo("Stop Course " + CurrentCourse?.Name);
            UnRegister();
            Screen.IsMute = true;
            Screen.StopPush();
            if (CurrentCourse != null)
            {
                CurrentCourse.State = CourseState.Going;
                _manager.UpdateCourseState(CurrentCourse.Id, CourseState.Going);
            }
        }
    }
}
