/*
 * A base page model for watching a course live. It holds the page title, a course state message, a
 * full-screen flag, a speaker mute toggle and a flag that shows or hides the list of lives, and it
 * raises property changes for each of them. Subclasses react to course switches through two
 * abstract hooks. The CurrentCourse setter calls these hooks around the field assignment, so the
 * "changing" hook still sees the old course and the "changed" hook sees the new one.
 */
using System.Runtime.CompilerServices;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.System;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// 学员课程直播页面
    /// </summary>
    public abstract class AbstractCourseLivePageViewModel : BasePageViewModel, IAbstractCoursePageViewModel
    {
        /// <summary>
        /// Managers are resolved once from AppManager in the constructor and shared with
        /// subclasses.
        /// </summary>
        protected ITrainingManager TrainingManager { get; }

        protected IUIManager UiManager { get; }
        protected IPlatformManager PlatformManager { get; }


        private string _courseStateMessage;
        private string _title;

        public string Title
        {
            get => _title;
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged(() => this.Title);
                }
            }
        }


        public string CourseStateMessage
        {
            get => _courseStateMessage;
            set
            {
                if (_courseStateMessage != value)
                {
                    _courseStateMessage = value;
                    OnPropertyChanged(() => this.CourseStateMessage);
                }
            }
        }

        /// <summary>
        /// 当前选择的直播
        /// </summary>
        private LiveViewModel _selectedLive;


        #region 扩展功能

        /// <summary>
        /// Holds the volume saved when the speaker is muted, so that the next toggle can restore
        /// it. It starts at 0.
        /// </summary>
        private int _speakerVolume;
        private bool _isFullScreen;

        public bool IsFullScreen
        {
            get { return _isFullScreen; }

            set
            {
                if (_isFullScreen != value)
                {
                    _isFullScreen = value;
                    OnPropertyChanged(() => IsFullScreen);
                }
            }
        }
        public ButtonCommand FullScreenCommand { get; }

        /// <summary>
        /// Subclasses must assign this before SwitchSpeakerCommand runs, because the toggle reads
        /// and writes its Value.
        /// </summary>
        public RangeIntOptionViewModel SpeakerVolume { get; protected set; }

        public ButtonCommand SwitchSpeakerCommand { get; }

        public ButtonCommand ExpandLivesCommand { get; }





        #endregion


        #region 是否窗口扩张

        private bool _isLivesVisibile;

        public bool IsLivesVisibile
        {
            get { return _isLivesVisibile; }
            set
            {
                if (_isLivesVisibile != value)
                {
                    _isLivesVisibile = value;
                    OnPropertyChanged(() => IsLivesVisibile);
                }
            }
        }

        #endregion
        /// <summary>
        /// 当前课程
        /// </summary>
        private LocalCourse _currentCourse;

        /// <summary>
        /// Id of the current course (IAbstractCoursePageViewModel); null before a course is set.
        /// </summary>
        public string CourseId => _currentCourse?.Id;

        /// <summary>
        /// A change happens only when the reference differs. Teardown in OnCurrentCourseChanging
        /// runs against the outgoing course, and setup in OnCurrentCourseChanged runs against the
        /// incoming one.
        /// </summary>
        protected LocalCourse CurrentCourse
        {
            get => _currentCourse;
            set
            {
                if (_currentCourse != value)
                {
                    OnCurrentCourseChanging();
                    _currentCourse = value;
                    OnCurrentCourseChanged();
                }
            }
        }

        /// <summary>
        /// The commands are created here and bound to private handlers. ExpandLivesCommand only
        /// flips IsLivesVisibile.
        /// </summary>
        protected AbstractCourseLivePageViewModel()
        {
            TrainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            UiManager = AppManager.Instance.GetManager<IUIManager>();
            PlatformManager = AppManager.Instance.GetManager<IPlatformManager>();


            #region 窗口最大化
            this.FullScreenCommand = new ButtonCommand(this.OnFullScreenCommandExecute);
            #endregion

            #region 课程控制相关
            SwitchSpeakerCommand = new ButtonCommand(SwitchSpeakerOnOrOff);
            #endregion

            ExpandLivesCommand = new ButtonCommand(o => { IsLivesVisibile = !IsLivesVisibile; });
        }

        /// <summary>
        /// Flips IsFullScreen first, so the orientation chosen below already reflects the new
        /// state.
        /// </summary>
        private void OnFullScreenCommandExecute(object obj)
        {
            this.IsFullScreen = !this.IsFullScreen;

            // Only phone logins rotate the screen: landscape-left when entering full screen and
            // portrait when leaving it.
            if (PlatformManager.LoginSource == LoginSource.Phone)
            {
                var screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                screenStatusManager.ChangeScreenStatus(IsFullScreen ? ScreenStatus.LandscapeLeft : ScreenStatus.Portrait);
            }
        }

        /// <summary>
        /// Works as a mute toggle. For example, at volume 40 the first press saves 40 and sets 0,
        /// and the next press restores 40. If the volume is already 0 and nothing was saved, it
        /// stays at 0.
        /// </summary>
        private void SwitchSpeakerOnOrOff(object obj)
        {
            if (SpeakerVolume.Value == 0)
            {
                SpeakerVolume.Value = _speakerVolume;
                return;
            }
            _speakerVolume = SpeakerVolume.Value;
            SpeakerVolume.Value = 0;
        }

        protected virtual void AfterChatAreaUpdated()
        {

        }

        /// <summary>
        /// Stores the translated form of the message, so the bound text is never the raw key.
        /// </summary>
        public virtual void UpdateCourseStateMessage(string message)
        {
            CourseStateMessage = message.Translate();
        }

        /// <summary>
        /// Implementations handle course setup and teardown. They run only when the assigned course
        /// reference actually changes.
        /// </summary>
        protected abstract void OnCurrentCourseChanged();
        protected abstract void OnCurrentCourseChanging();
    }
}
