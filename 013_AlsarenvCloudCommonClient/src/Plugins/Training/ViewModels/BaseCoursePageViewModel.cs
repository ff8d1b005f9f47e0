/*
 * Abstract base for course page view models. The constructor resolves four managers from
 * AppManager, and the bindable properties raise change notifications only when the value actually
 * differs. The CurrentCourse setter wraps each assignment in the abstract OnCurrentCourseChanging
 * and OnCurrentCourseChanged hooks. StartPushWindow picks the microphone on the calling thread,
 * then on a worker thread chooses window or whole-screen capture and creates the pusher from the
 * current course's screen channel push URL. StopPushWindow disables and disposes that pusher.
 * Subclasses must assign _smallClassTrainingManager and the current course before StartPushWindow,
 * because the base constructor sets neither.
 */
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Log = Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public abstract class BaseCoursePageViewModel : BasePageViewModel
    {
        protected readonly ITrainingManager TrainingManager;
        protected readonly IPlatformManager PlatformManager;
        protected readonly IUIManager UiManager;
        protected readonly ISystemManager SystemManager;
        
        //小班模式管理器
        protected ISmallClassTrainingManager _smallClassTrainingManager;

        protected const string Terminal = "Terminal";
        protected const string Camera = "Camera";
        protected const string Screen = "Screen";
        private LiveViewModel _bigLiveViewModel;
        private LiveViewModel _smallLiveViewModel;
        private LocalCourse _currentCourse;
        private CourseMemberChatViewModel _charArea;
        #region 小班模式

        /// <summary>
        /// 大窗体上显示的领域
        /// </summary>
        public CourseMemberChatViewModel ChatArea
        {
            get { return _charArea; }
            protected set
            {
                // Notifies only when the new value differs by Equals, so assigning an equal chat
                // area raises no PropertyChanged.
                if (!Equals(_charArea, value))
                {
                    _charArea = value;
                    OnPropertyChanged(() => ChatArea);
                }
            }
        }

        protected TrainningRoleTypeInChatting TrainningRoleTypeInChatting;
        /// <summary>
        /// 当前课程发生变化
        /// </summary>
        protected LocalCourse CurrentCourse
        {
            get { return _currentCourse; }
            set
            {
                // OnCurrentCourseChanging runs while _currentCourse still holds the old course, so
                // a subclass can release it; OnCurrentCourseChanged then sees the new one.
                // Assigning the same instance fires neither hook.
                if (_currentCourse != value)
                {
                    OnCurrentCourseChanging();
                    _currentCourse = value;
                    OnCurrentCourseChanged();
                }
            }
        }
        protected abstract void OnCurrentCourseChanged();
        protected abstract void OnCurrentCourseChanging();
        protected abstract void SetChatArea(LocalCourse course, TrainingChatLiveBase trainingChatLiveBase);

      
        # endregion


        /// <summary>
        /// 将教师信息固定在大画面
        /// </summary>
        public LiveViewModel BigLiveViewModel
        {
            get { return _bigLiveViewModel; }
            set
            {
                if (_bigLiveViewModel != value)
                {
                    _bigLiveViewModel = value;
                    OnPropertyChanged("BigLiveViewModel");
                }
            }
        }

        /// <summary>
        /// 将学生信息显示在小窗体
        /// </summary>
        public LiveViewModel SmallLiveViewModel
        {
            get { return _smallLiveViewModel; }
            set
            {
                if (_smallLiveViewModel != value)
                {
                    _smallLiveViewModel = value;
                    OnPropertyChanged("SmallLiveViewModel");
                }
            }
        }
        private string _title;
        private ILivePlayManager _liveVideoManager;
        private ILivePusher _pusherWindow;

        /// <summary>
        /// 关闭推流桌面
        /// </summary>
        protected async Task StopPushWindow()
        {
            // Teardown runs on a thread-pool thread. The null check makes a second call a no-op,
            // and clearing the field lets the next StartPushWindow build a fresh pusher.
            await Task.Run(() =>
            {
                if (_pusherWindow!=null)
                {
                    _pusherWindow.EnableWindow = false;
                    _pusherWindow.EnableScreen = false;
                    
                    _pusherWindow.Dispose();
                    _pusherWindow = null;

                    Log.Logger.WriteLineInfo("BaseCoursePageViewModel StopPushWindow ");
                }
            });
        }

        /// <summary>
        /// 推流桌面
        /// </summary>
        protected async Task StartPushWindow(bool isPushDeskTop)
        {
            //拿到池子池子里的操作对象
            _liveVideoManager = this.PlatformManager?.LivePlayManager;
            // The SystemMIC parameter holds a device Id; when it is missing or empty, the first
            // microphone in the list is used instead.
            var audioDeviceSetting = SystemManager.GetParameter<Alsaren.IUS.Common.Setting.ConfigModel.Parameters.EnumStringParameter>("SystemMIC");

            AudioDeviceInfo audioDeviceInfo = string.IsNullOrEmpty(audioDeviceSetting?.Value)
                ? this.PlatformManager.DeviceManager?.MicDevices.FirstOrDefault()
                : this.PlatformManager.DeviceManager?.MicDevices.FirstOrDefault(c => c.Id == audioDeviceSetting?.Value);

            // The mic is passed to the pusher by its position in MicDevices, e.g. a matching Id on
            // the third device gives 2; with no DeviceManager the index is -1.
            int micDeviceIndex = this.PlatformManager.DeviceManager?.MicDevices.IndexOf(audioDeviceInfo) ?? -1;

            //启动工作线程
            await Task.Run(() =>
            {
                var enableWindows = false;
                var enableScreen = false;
                //获取系统版本
                string osVersion = _smallClassTrainingManager.GetOSVersion();

                Log.Logger.WriteLineInfo("BaseCoursePageViewModel StartPushWindow  osVersion :" + osVersion);
                // On Windows 7 the whole screen is always pushed, whatever isPushDeskTop says;
                // other systems honour the flag.
                if (osVersion.Contains("Windows7"))
                {
                    Log.Logger.WriteLineInfo("BaseCoursePageViewModel StartPushWindow  osVersion is 7");
                    enableWindows = false;
                    enableScreen = true;
                }
                else
                {
                    if (isPushDeskTop)
                    {
                        enableWindows = false;
                        enableScreen = true;
                    }
                    else//单独把窗体那一部分摘出来推流
                    {
                        enableWindows = true;
                        enableScreen = false;
                    }
                }

                // The pusher is created and started only once. Later calls just toggle the window
                // and screen flags, so the push URL and mic index of the first call stay in use
                // until StopPushWindow clears the field.
                if (_pusherWindow == null)
                {
                    _pusherWindow = _liveVideoManager.CreatWindowPusher(_currentCourse.ScreenChannel.PushUrl, micDeviceIndex,
                        _smallClassTrainingManager.CurrentConferenceWindowHandle);
                    _pusherWindow.Start();
                }
                if (_pusherWindow!=null)
                {
                    _pusherWindow.EnableWindow = enableWindows;
                    _pusherWindow.EnableScreen = enableScreen;  
                }        
            });
        }
        /// <summary>
        /// 课程名
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// 扬声器音量
        /// </summary>
        public RangeIntOptionViewModel SpeakerVolumeViewModel { get; protected set; }

        /// <summary>
        /// Only the four managers are resolved here; _smallClassTrainingManager, the course and the
        /// chat area are left for subclasses to set.
        /// </summary>
        protected BaseCoursePageViewModel()
        {
            this.TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            this.PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();
            this.UiManager = AppManager.Instance.GetManager<IUIManager>();
            this.SystemManager = AppManager.Instance.GetManager<ISystemManager>();
        }
    }
}
