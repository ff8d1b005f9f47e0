/*
 * A student-side course page model that follows the course selected on the training manager's
 * student live. When that course changes, it unhooks the previous course's detail updates, views
 * and chat area, and then builds a title, a chat area and, if the teacher is online, a screen live
 * view for the new one. Course detail updates for that course drive state changes. Ended or
 * interrupted shows a prompt and closes the page, started or paused switches the screen view and
 * recording, and teacher state updates the status message and logs a browse record. A single
 * screen live view model is reused across courses and is disposed only when the page is disposed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;

using System.Threading.Tasks;


using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class AbstractCourseStudentPageViewModel : BaseCoursePageViewModel
    {
        /// <summary>
        /// Shared student live from the training manager. Its current course is the source for this
        /// page's CurrentCourse.
        /// </summary>
        protected readonly Managers.Training.StudentLive _studentLive;

        /// <summary>
        /// Created once per page and reused for every course. Teardown paths therefore compare
        /// against it before disposing the big view.
        /// </summary>
        protected readonly LiveViewModel _screenLiveViewModel;

        protected string _courseStateMessage;
        protected bool _isRecording;


        private bool _isNotMeeting;

        /// <summary>
        /// The getter and setter use _isNotMeeting, so true means the course is not a meeting.
        /// </summary>
        public bool IsNotMeeting

        {
            get => _isNotMeeting;
            // Raises a change on every set, even when the value is unchanged.
            set
            {
                _isNotMeeting = value;
                OnPropertyChanged(() => IsNotMeeting);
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
                    OnPropertyChanged(() => CourseStateMessage);
                }
            }
        }

        public TrainingStudentChatLiveManager StudentChatLiveManager { get; set; }

        /// <summary>
        /// Subscribes to the student live's course changes. The handler is removed in DoDispose.
        /// </summary>
        public AbstractCourseStudentPageViewModel()
        {
            _studentLive = TrainingManager.StudentLive;
            _screenLiveViewModel = new RecorderLiveViewModel(_studentLive.Screen) { Description = "Screen" };
            StudentChatLiveManager = new TrainingStudentChatLiveManager();
            _studentLive.CurrentCourseChanged += OnCurrentLiveCourseChanged;

            // The speaker volume option model is created only for PC logins and is bound to the
            // "SystemSpeakerVolume" system parameter.
            if (base.PlatformManager.LoginSource == LoginSource.PC)
            {
                SpeakerVolumeViewModel = new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemSpeakerVolume"), "{0}");
            }
        }

        /// <summary>
        /// 课程发生改变时，驱动一些UI 操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnCurrentLiveCourseChanged(object sender, EventArgs e)
        {
            CurrentCourse = _studentLive.CurrentCourse;
            // This is also true when there is no course, because null is not equal to Meeting.
            IsNotMeeting = CurrentCourse?.CourseAvailability != CourseAvailability.Meeting;
        }

        public void UpdateCourseStateMessage(string message)
        {
            CourseStateMessage = message.Translate();
        }


        /// <summary>
        /// Removing the detail handler here, paired with adding it in OnCurrentCourseChanged, keeps
        /// handlers from piling up as courses switch.
        /// </summary>
        protected override void OnCurrentCourseChanging()
        {
            if (CurrentCourse != null)
            {
                TrainingManager.CourseDetailUpdated -= this.OnCourseDetailUpdated;
                // The shared screen view must survive a course switch. Any other big view belonged
                // to the old course and is disposed.
                if (!ReferenceEquals(this.BigLiveViewModel, _screenLiveViewModel))
                {
                    this.BigLiveViewModel?.Dispose();
                }
                this.BigLiveViewModel = null;
                this.ChatArea?.Dispose();
            }
        }
        /// <summary>
        /// Title, chat area and big view are set on the main dispatcher because they are bound to
        /// UI.
        /// </summary>
        protected override void OnCurrentCourseChanged()
        {
            if (CurrentCourse != null)
            {
                TrainingManager.CourseDetailUpdated += this.OnCourseDetailUpdated;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    Title = CurrentCourse.Name;
                    SetChatArea(CurrentCourse, StudentChatLiveManager);

                    if (CurrentCourse.TeacherState == TeacherState.Online)
                    {
                        // The screen view appears right away only when the teacher is already
                        // online. Otherwise it waits for a Started state update.
                        SetBigLiveViewModel();
                    }
                });
            }
        }

        /// <summary>
        /// Shows the shared screen view only when the course's screen channel is active. Otherwise
        /// BigLiveViewModel stays as it was.
        /// </summary>
        protected virtual void SetBigLiveViewModel()
        {
            if (CurrentCourse.ScreenChannel.IsActive)
            {
                BigLiveViewModel = _screenLiveViewModel;
            }
        }

        /// <summary>
        /// Handles detail updates for every course. Updates are matched by Id against the student
        /// live's current course, and updates for any other course are ignored.
        /// </summary>
        private void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            var currentCourse = _studentLive.CurrentCourse;

            if (currentCourse == null || currentCourse.Id != e.CourseId)
            {
                return;
            }
            try
            {
                foreach (var item in e.Items)
                {
                    if (item.CourseDetailItemType == CourseDetailItemType.State)
                    {
                        var newState = item.GetValue<CourseState>();

                        // Ended and Interrupted both lead to the same prompt. The page closes only
                        // if the user confirms with OK.
                        if ((newState == CourseState.Ended || newState == CourseState.Interrupted))
                        {
                            Logger.WriteLineInfo($"Student Receive Course End:{newState}");

                            PlatformManager.MainDispatcher.Invoke(async () =>
                            {
                                var result = await this.UiManager.ShowMessageBoxAsync("Prompt", "CourseHasEnded", MessageBoxButtonEnum.OK, UiManager.GetCachedPage(typeof(Interfaces.IStudentCourseLivePageViewModel)));

                                if (MessageBoxResult.OK == result)
                                {
                                    Logger.WriteLineInfo("On closing course page");
                                    this.OnExecuteClose(null);
                                    Logger.WriteLineInfo("Course page closed");
                                }
                            });
                        }
                        if (newState == CourseState.Started)
                        {
                            // This return leaves the whole handler, so no later items in e.Items
                            // are processed when the teacher is not online.
                            if(currentCourse.TeacherState != TeacherState.Online)
                            {
                                return;
                            }
                            // Recording starts only when the page's recording flag is set and the
                            // chat role is Student. Paused mirrors this to stop it.
                            if(_isRecording && TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Student)
                            {
                                _studentLive.Record();
                            }
                            BigLiveViewModel = _screenLiveViewModel;
                        }
                        if (newState == CourseState.Paused)
                        {
                            if (_isRecording && TrainningRoleTypeInChatting == TrainningRoleTypeInChatting.Student)
                            {
                                _studentLive.StopRecord();
                            }
                            
                            // Clears the view without disposing it, since the cleared view here is
                            // normally the shared screen view.
                            BigLiveViewModel = null;
                        }

                    }
                    else if (item.CourseDetailItemType == CourseDetailItemType.TeacherState)
                    {
                        var newState = item.GetValue<TeacherState>();
                        // When the teacher is online, the message is set from null and the status
                        // text is cleared. Otherwise it shows the translated "TeacherHasOffline"
                        // key.
                        UpdateCourseStateMessage(newState == TeacherState.Online ? null : "TeacherHasOffline");
                        TeacherStateChanged(newState);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"On Course Detail Updated error:{ex}");
            }
        }

        protected virtual void ShowSelectClose()
        {

        }

        /// <summary>
        /// This is async void, so callers do not wait. The browse record is created on a thread
        /// pool thread and reads the live's current course Id at that time.
        /// </summary>
        protected virtual async void TeacherStateChanged(TeacherState teacherState)
        {
            if (teacherState == TeacherState.Online)
            {
                // 记录课程上课学习记录
                await Task.Run(() =>
                {
                    TrainingManager.CreateBrowseTrainingRecord(_studentLive.CurrentCourse.Id, TrainingType.Courseware);
                });
            }
        }

        /// <summary>
        /// Reuses the chat table stored under the course's ChatTableId, or creates and stores a
        /// group course table owned by the teacher. This is async void, so OnCurrentCourseChanged
        /// continues before the chat area is fully loaded.
        /// </summary>
        protected override async void SetChatArea(LocalCourse course, TrainingChatLiveBase trainingChatLiveBase)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            var chatTable = localDataManager.Get<LocalChatTable>(course.ChatTableId);

            if (chatTable == null)
            {
                chatTable = new LocalChatTable
                {
                    Id = course.ChatTableId,
                    Name = IdHelper.Generate<string>(),
                    IsGroup = true,
                    MasterId = course.TeacherId,
                    LastUpdateTime = DateTime.Now,
                    IsCourse=true
                };
                localDataManager.Store(chatTable);
            }

            // The chat view model is bound to this page's StudentChatLiveManager, not to the
            // trainingChatLiveBase argument.
            this.ChatArea = new CourseMemberChatViewModel(chatTable,course, this.StudentChatLiveManager);

            // Group details and local messages load before the property change is raised. After
            // that, sending is forbidden and polling of server messages begins.
            await AppManager.Instance.GetManager<IGroupManager>().GetGroupDetailAsync(course.ChatTableId);
            await this.ChatArea.InitLocalMessage();
            OnPropertyChanged(() => ChatArea);
            ChatArea.ForbiddenSendMessage();
            ChatArea?.StartToGetMessageFromServer();
        }

        protected override async void OnClosedRequest()
        {
            // Clears the live's course on a thread pool thread before the base close runs.
            await Task.Run(() =>
            {
                _studentLive.CurrentCourse = null;
            });

            base.OnClosedRequest();
        }

        /// <summary>
        /// 释放相关资源
        /// </summary>
        protected override async void DoDispose()
        {
            // Both handlers are removed first, so clearing the course below no longer reaches this
            // page.
            _studentLive.CurrentCourseChanged -= this.OnCurrentLiveCourseChanged;
            TrainingManager.CourseDetailUpdated -= this.OnCourseDetailUpdated;
            await Task.Run(() =>
            {
                _studentLive.CurrentCourse = null;
            });

            // On phone logins, the screen is put back to portrait if full screen left it in
            // another orientation.
            if (this.PlatformManager.LoginSource == LoginSource.Phone)
            {
                var screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();

                if (screenStatusManager.CurrentScreenStatus != ScreenStatus.Portrait)
                {
                    screenStatusManager.ChangeScreenStatus(ScreenStatus.Portrait);
                }
            }
            // The shared screen view is disposed only here, never during course switches.
            _screenLiveViewModel.Dispose();
            StudentChatLiveManager?.Dispose();
            this.ChatArea?.Dispose();
            base.DoDispose();
        }
    }
}
