/*
 * Runs the live classroom page for one course, with a single view model serving teachers, students
 * and other roles. The constructor subscribes to events from the small-class training manager,
 * builds the command buttons and sets the role flags. Initialize resets every flag when the page
 * is reused for another course. Button handlers ask the manager to create or enter the meeting
 * room, start or stop screen and terminal sharing, and finish or leave the course. Manager and
 * TrainingManager events (hangup, sharing, terminal frames, course detail updates) are mostly
 * moved onto the main dispatcher before they touch bound properties. Closing goes through
 * OnClosedRequest, which leaves or exits the meeting, clears the manager's course and terminal id,
 * and then hands off to the base close.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Helpers;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Registers this view model under the "Participant_CourseLivePage" key for
    /// IParticipantCourseLivePageViewModel, with that interface also used as the shared page key.
    /// </summary>
    [LocalPageViewModelExporting("Participant_CourseLivePage", typeof(IParticipantCourseLivePageViewModel), SharedPageKeyObject = typeof(IParticipantCourseLivePageViewModel))]
    public class ParticipantCourseLivePageViewModel : BaseCoursePageViewModel, IParticipantCourseLivePageViewModel
    {
        /// <summary>
        /// Backing field for IShareTerminal; SetCameraOrTermail reads it directly, so it only
        /// changes through the validated setter.
        /// </summary>
        private bool _isShareTerminal;
        private bool _isShareScreen;
        private bool _isCourseStarted;
        private bool _isTerminalRefreshVisible;
        private bool _isBigViewAvailable;
        private bool _isExitShare;
        /// <summary>
        /// The camera starts shared, so the first CameraOrTerminalChange call reports the camera as
        /// on unless the user turned it off first.
        /// </summary>
        private bool _isShareCamera = true;

        #region 属性
        private bool _isShowMessage;
        private string _courseStateMessage;

        private bool _isTerminalLoading;
        /// <summary>
        /// 平板加载时遮罩状态
        /// </summary>
        public bool IsTerminalLoading
        {
            get { return _isTerminalLoading; }
            set
            {
                if (_isTerminalLoading != value)
                {
                    _isTerminalLoading = value;
                    OnPropertyChanged(() => IsTerminalLoading);
                }
            }
        }

        public bool IsShowMessage
        {
            get
            {
                return _isShowMessage;
            }

            set
            {
                if (_isShowMessage != value)
                {
                    _isShowMessage = value;
                    OnPropertyChanged(() => IsShowMessage);
                }
            }
        }

        public string CourseStateMessage
        {
            get
            {
                return _courseStateMessage;
            }

            set
            {
                if (_courseStateMessage != value)
                {
                    _courseStateMessage = value;
                    OnPropertyChanged(() => CourseStateMessage);
                }
            }
        }

        /// <summary>
        /// Each real change is pushed to the manager together with the current terminal flag. An
        /// exception is logged and swallowed, and by then the field and the change notification may
        /// already have been updated.
        /// </summary>
        public bool IsShareCamera
        {
            get
            {
                return _isShareCamera;
            }

            set
            {
                try
                {
                    if (_isShareCamera != value)
                    {
                        _isShareCamera = value;
                        OnPropertyChanged(() => IsShareCamera);
                        SetCameraOrTermail();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Share Camera Error,{0}:{1}", value, ex));
                }
            }
        }

        /// <summary>
        /// Turning the terminal on only succeeds once the course has started and the manager has a
        /// terminal id. Turning it off is always accepted unless the share guard below refuses the
        /// change.
        /// </summary>
        public bool IsShareTerminal
        {
            get
            {
                return _isShareTerminal;
            }

            set
            {
                try
                {
                    if (_isShareTerminal != value)
                    {
                        // While a share is active and the manager reports it as this client's own
                        // share, any change is refused with the "TerminalSharing" hint, so the
                        // terminal feed and the screen share can't both be switched at once.
                        if (IsExitShare)
                        {
                            //互斥屏共享和镜像显示
                            if (_smallClassTrainingManager.IsMyShare())
                            {
                                UiManager.ShowHintMessage("TerminalSharing");
                                return;
                            }
                        }
                        // The && operators bind tighter than ||, so this reads as (enable and
                        // started and has id) or disable. For example, value true, course started
                        // and TerminalId "" falls to the else branch, shows
                        // "TerminalNotConfigured" and leaves the field unchanged.
                        if (value && IsCourseStarted && !string.IsNullOrEmpty(_smallClassTrainingManager.TerminalId)
                            || !value)
                        {
                            _isShareTerminal = value;
                        }
                        else
                        {
                            if (!IsCourseStarted)
                                UiManager.ShowHintMessage("TeacherNotStartLive");
                            else
                                UiManager.ShowHintMessage("TerminalNotConfigured");
                            return;
                        }
                        // The manager is told before PropertyChanged fires, so bindings see the
                        // new value only after the room and the manager know about it.
                        OnIsShareTerminalExecuted(value);
                        OnPropertyChanged(() => IsShareTerminal);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Share Terminal Error,{0}:{1}", value, ex));
                }
            }
        }

        /// <summary>
        /// Tells the participants list about the local terminal first, then reports camera and
        /// terminal state to the manager. The terminal id is sent only when the terminal is
        /// enabled, and an empty string is sent when it is disabled.
        /// </summary>
        private void OnIsShareTerminalExecuted(bool value)
        {
            string terminalId = _smallClassTrainingManager.TerminalId;
            ParticipantsRoomViewModel.InvokeLocalMemeberTerminalLive(value);
            _smallClassTrainingManager.CameraOrTerminalChange(IsShareCamera, value, value ? terminalId : "");
        }

        public bool IsShareScreen
        {
            get
            {
                return _isShareScreen;
            }

            set
            {
                try
                {
                    if (_isShareScreen != value)
                    {
                        _isShareScreen = value;
                        OnPropertyChanged(() => IsShareScreen);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Share Screen Error,{0}:{1}", value, ex));
                }
            }
        }

        /// <summary>
        /// Shows the refresh button for the terminal feed. OnRetry hides it, and OnManualRetry
        /// shows it again only while the loading mask is still up.
        /// </summary>
        public bool IsTerminalRefreshVisible
        {
            get
            {
                return _isTerminalRefreshVisible;
            }

            set
            {
                if (_isTerminalRefreshVisible != value)
                {
                    _isTerminalRefreshVisible = value;
                    OnPropertyChanged(() => IsTerminalRefreshVisible);
                }
            }
        }

        public bool IsBigViewAvailable
        {
            get
            {
                return _isBigViewAvailable;
            }

            set
            {
                if (_isBigViewAvailable != value)
                {
                    _isBigViewAvailable = value;
                    OnPropertyChanged(() => IsBigViewAvailable);
                }
            }
        }

        /// <summary>
        /// Gates IsShareTerminal: a terminal can't be enabled until this is true. OnStartLive sets
        /// it on success, and hangup, close and Initialize clear it.
        /// </summary>
        public bool IsCourseStarted
        {
            get
            {
                return _isCourseStarted;
            }

            set
            {
                if (_isCourseStarted != value)
                {
                    _isCourseStarted = value;
                    OnPropertyChanged(() => IsCourseStarted);
                }
            }
        }
        

        /// <summary>
        /// True while this page has an active screen or terminal share, or while the manager
        /// reports sharing. Each change invokes IsEndShare with the new value before the property
        /// change notification.
        /// </summary>
        public bool IsExitShare
        {
            get
            {
                return _isExitShare;
            }

            set
            {
                if (_isExitShare != value)
                {
                    _isExitShare = value;

                    IsEndShare?.Invoke(value);
                    OnPropertyChanged(() => IsExitShare);
                }
            }
        }

        /// <summary>
        /// Computed once in the constructor and never recalculated. Initialize updates IsTeacher
        /// but not this flag.
        /// </summary>
        public bool IsOusideViewer { get; }

        public bool IsTeacher { get; set; }

        /// <summary>
        /// Re-raises terminal video frames from the manager with the manager's original sender.
        /// </summary>
        public event EventHandler<VideoFrameData> BigPreviewImageReceived;

        public RangeIntOptionViewModel MicVolumeViewModel { get; protected set; }

        public ParticipantsRoomViewModel ParticipantsRoomViewModel { get; private set; }

        public ButtonCommand ShowDeviceSettingCommand { get; }

        public ButtonCommand ShareScreenCommand { get; }

        public ButtonCommand RefreshCommand { get; }

        public ButtonCommand StartLiveCommand { get; }
        public ButtonCommand TerminalShareCommand { get; }

        public ButtonCommand EndLiveCommand { get; }

        public ButtonCommand CloseWindowCommand { get; }
        /// <summary>
        /// Public callback that receives each new IsExitShare value. It is null-checked before use,
        /// so leaving it unset is allowed.
        /// </summary>
        public Action<bool> IsEndShare;
        /// <summary>
        /// Makes sure the course-end prompt is shown only once. OnCourseDetailUpdated clears it the
        /// first time it reacts to an end state, and Initialize sets it again.
        /// </summary>
        private bool IsNotEndCourse = true;
        #endregion

        #region construct
        /// <summary>
        /// Initializes a new instance of <see cref="ParticipantCourseLivePageViewModel"/>.
        /// </summary>
        public ParticipantCourseLivePageViewModel(LocalCourse currentCourse)
        {
            // The manager is fetched before anything else because the event subscriptions below
            // and several property setters depend on it.
            _smallClassTrainingManager = AppManager.Instance.GetManager<ISmallClassTrainingManager>();

            _smallClassTrainingManager.MeetingHangupNotificationArrived += OnMeetingHangupNotificationArrived;
            _smallClassTrainingManager.IsSharing += OnIsSharing;
            _smallClassTrainingManager.TerminalVideoFrameArrived += OnTerminalVideoFrameArrived;
            _smallClassTrainingManager.TerminalRefreshCaseHappened += OnTerminalRefreshCaseHappened;
            _smallClassTrainingManager.AccountRelogin += OnAccountRelogin;
            _smallClassTrainingManager.OnManualRetry += OnManualRetry;

            ParticipantsRoomViewModel = new ParticipantsRoomViewModel();
            MicVolumeViewModel = new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemMICVolume"), "{0}");
            SpeakerVolumeViewModel = new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemSpeakerVolume"), "{0}");

            // Starts hidden and disabled. OnCurrentCourseChanged decides its visibility by role
            // and course state, then enables it.
            StartLiveCommand = new ButtonCommand(OnStartLive, "StartLive") { IsEnabled = false, IsVisible = false };
            ShowDeviceSettingCommand = new ButtonCommand(OnShowDeviceSetting, "");
            // The share buttons' Description text also serves as their on/off state.
            // OnShareScreen, OnShowMe and the hangup handler compare it with translated strings to
            // decide whether to start or stop.
            ShareScreenCommand = new ButtonCommand(OnShareScreen, TranslateHelper.Translate("ShareScreen"))
            {
                IsVisible = false
            };
            TerminalShareCommand = new ButtonCommand(OnShowMe, TranslateHelper.Translate("TerminalShare"))
            {
                IsVisible = false
            };
            EndLiveCommand = new ButtonCommand(OnFinishCourse, "EndLive") { IsVisible = false };

            RefreshCommand = new ButtonCommand(OnRetry);
            CurrentCourse = currentCourse;
            CloseWindowCommand = new ButtonCommand(OnSmallClassOffline, "LeaveCourse");

            // Only Teacher and Student count as participants. For example, a Teacher role gives
            // false here and true for IsTeacher, while any other role gives true here.
            IsOusideViewer = CurrentCourse.MyCourseRole != CourseRole.Teacher && CurrentCourse.MyCourseRole != CourseRole.Student;
            IsTeacher = CurrentCourse.MyCourseRole == CourseRole.Teacher;
            if (!IsTeacher)
                StartLiveCommand.Description = TranslateHelper.Translate("EnterCourse");//进入课堂
        }
   

        #endregion
        /// <summary>
        /// Hides the refresh button before asking the manager to retry, so one click can't start a
        /// second retry.
        /// </summary>
        private void OnRetry(object obj)
        {
            IsTerminalRefreshVisible = false;
            _smallClassTrainingManager.OnRetry();
        }

        private void OnManualRetry()
        {
            // The manager may raise this off the UI thread, so the property is set on the main
            // dispatcher. The button is shown again only if the loading mask is still up.
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                IsTerminalRefreshVisible = IsTerminalLoading;
            });
        }

        private void OnAccountRelogin(object sender, EventArgs e)
        {
            try
            {
                // Only non-teachers get the enter button back after a relogin, and the state
                // message is cleared so they can rejoin.
                if (CurrentCourse != null && CurrentCourse?.MyCourseRole!=CourseRole.Teacher)
                {
                    //学生才显示进入课堂按钮
                    StartLiveCommand.IsVisible = true;
                    IsShowMessage = false;
                    CourseStateMessage = "";
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"ParticipantCourseLivePageViewModel OnAccountRelogin ex:{ex}");
            }
        }

        /// <summary>
        /// 接收老师端的视频状态参数
        /// e = false 显示平板遮罩
        /// e = true 隐藏平板遮罩
        /// </summary>
        private void OnTerminalRefreshCaseHappened(object sender, bool e)
        {
            // Inverts the flag: e true hides the mask and e false shows it.
            PlatformManager.MainDispatcher.Invoke(()=> {
                IsTerminalLoading = !e;
            });
        }

        /// <summary>
        /// While the course is still running, closing goes through the leave confirmation dialog.
        /// An ended or finished course, or no course, closes at once.
        /// </summary>
        protected override void OnExecuteClose(object o)
        {
            if (CurrentCourse != null && CurrentCourse.State != CourseState.Ended && CurrentCourse.State != CourseState.Finished)
            {
                OnSmallClassOffline(o);
                return;
            }

            OnClosedRequest();
        }

        /// <summary>
        /// 点击退出按钮退出课堂
        /// </summary>
        /// <param name="obj"></param>
        private void OnSmallClassOffline(object obj)
        {
            // Closing happens only when the user confirms with OK. Cancel leaves the page and the
            // meeting untouched.
            if (UiManager.ShowMessageBox("Warning", "LeaveCourseWindowMsg", MessageBoxButtonEnum.OkCancel, UiManager.GetCachedPage(typeof(IParticipantCourseLivePageViewModel))) == MessageBoxResult.Ok)
            {
                OnClosedRequest();
            }
        }

        /// <summary>
        /// 移动端共享屏幕流
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTerminalVideoFrameArrived(object sender, VideoFrameData e)
        {
            BigPreviewImageReceived?.Invoke(sender, e);
        }

        /// <summary>
        /// 手机端是否共享屏幕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIsSharing(object sender, bool e)
        {
            // For example, e true hides both share buttons and sets IsExitShare, which fires
            // IsEndShare(true). e false shows the buttons again and also clears the refresh button
            // and the loading mask.
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                TerminalShareCommand.IsVisible = !e;
                ShareScreenCommand.IsVisible = !e;
                IsExitShare = e;
                if (!e)
                {
                    IsTerminalRefreshVisible = false;
                    IsTerminalLoading = false;
                }
            });
        }

        /// <summary>
        /// 会议结束回调
        /// </summary>
        private void OnMeetingHangupNotificationArrived(object sender, bool e)
        {
            // e is logged as IsNetException. The handler rolls back every share state, shows a
            // role-specific message, stops the teacher's push and returns the page to its
            // not-started layout.
            PlatformManager.MainDispatcher.Invoke(async () =>
            {
                try
                {
                    Logger.WriteLineInfo($"ParticipantCourseLivePageViewModel OnMeetingHangupNotificationArrived IsNetException:{e}");
                    if (IsExitShare)
                    {
                        IsExitShare = false;
                    }

                    // A "StopShareScreen" description means this client is sharing its screen, so
                    // the manager's screen share handler is switched off and the button reset.
                    if (ShareScreenCommand.Description == TranslateHelper.Translate("StopShareScreen"))
                    {
                        //说明正在分享屏幕，可以直接取消列表关闭共享
                        _smallClassTrainingManager.SetShareScreenHandler(false);
                        ShareScreenCommand.Description = TranslateHelper.Translate("ShareScreen");
                    }
                    if (TerminalShareCommand.Description == TranslateHelper.Translate("StopShareScreen"))
                    {
                        TerminalShareCommand.Description = TranslateHelper.Translate("TerminalShare");
                    }
                    // The teacher gets StartLive back so the course can be restarted. Students get
                    // a message instead: relogin in progress when e is true, teacher offline
                    // otherwise.
                    if (CurrentCourse?.MyCourseRole == CourseRole.Teacher)
                    {
                        //学生端如果CurrentCourse过早为Null，就不会走至此
                        StartLiveCommand.IsVisible = true;
                        EndLiveCommand.IsVisible = false;
                    }
                    else
                    {
                        StartLiveCommand.IsVisible = false;
                        IsShowMessage = true;
                        if (e)
                        {
                            //手动重连
                            CourseStateMessage = TranslateHelper.Translate("AccountRelogining");
                        }
                        else
                        {
                            CourseStateMessage = TranslateHelper.Translate("TeacherHasOffline");
                        }
                    }

                    // The push window is stopped before the share buttons are hidden and
                    // IsCourseStarted is cleared, so a terminal can't be enabled again until the
                    // course starts anew.
                    if (IsTeacher)
                        await StopPushWindow();
                    ShareScreenCommand.IsVisible = false;
                    TerminalShareCommand.IsVisible = false;
                    CloseWindowCommand.IsVisible = true;
                    IsCourseStarted = false;
                    IsTerminalRefreshVisible = false;
                    IsTerminalLoading = false;
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"ParticipantCourseLivePageViewModel OnMeetingHangupNotificationArrived error: {ex}");
                }
            });
        }
        /// <summary>
        /// Resets the cached page for a new course. Every flag is restored to its constructor
        /// default, and the start button text is chosen by role.
        /// </summary>
        public void Initialize(LocalCourse currentCourse)
        {
            IsShowMessage = false;
            CourseStateMessage = "";
            IsCourseStarted = false;
            CurrentCourse = currentCourse;
            IsTeacher = CurrentCourse.MyCourseRole == CourseRole.Teacher;
            if (!IsTeacher)
                StartLiveCommand.Description = TranslateHelper.Translate("EnterCourse");//进入课堂
            else
                StartLiveCommand.Description = TranslateHelper.Translate("StartLive");
            PlatformManager.DeviceManager?.UpdateLiveTalkingDevices();
            TerminalShareCommand.IsVisible = false;
            ShareScreenCommand.IsVisible = false;
            EndLiveCommand.IsVisible = false;
            CloseWindowCommand.IsVisible = true;
            IsShareCamera = true;
            IsBigViewAvailable = false;
            // IsExitShare is cleared before IsShareTerminal so the share guard in IsShareTerminal
            // can't refuse the reset. Turning the terminal off is always accepted and also tells
            // the manager the terminal is off.
            IsExitShare = false;
            IsTerminalLoading = false;
            IsNotEndCourse = true;//避免重复弹框
            ///平板视频初始状态
            IsShareTerminal = false;
            // Paired with the removal in OnClosedRequest, so each open and close of the page adds
            // and removes one relogin handler.
            _smallClassTrainingManager.AccountRelogin += OnAccountRelogin;
        }

        /// <summary>
        /// Unlike OnIsShareTerminalExecuted, this always sends the manager's TerminalId, even when
        /// the terminal flag is off.
        /// </summary>
        private void SetCameraOrTermail()
        {
            _smallClassTrainingManager.CameraOrTerminalChange(IsShareCamera, _isShareTerminal,
                _smallClassTrainingManager.TerminalId);
        }

        /// <summary>
        /// Teacher path: create the room, start the course, then show the live controls, start the
        /// push window and mark the course Started locally. Student path: enter the existing room.
        /// IsBusy stays true until the finally block, even if an exception is logged.
        /// </summary>
        private async void OnStartLive(object obj)
        {
            try
            {
                IsBusy = true;

                if (IsTeacher)
                {
                    //教师端
                    if (await _smallClassTrainingManager.CreateTrainingMeetingRoomAsync(CurrentCourse?.Id,
                            IsShareCamera))
                    {
                        CourseStartedInfo startCourseResult =
                            await _smallClassTrainingManager.Training.StartCourseAsync(CurrentCourse.Id,
                                ChannelDescription.Live);
                        // If the room was created but StartCourseAsync does not succeed, nothing
                        // changes on the page and no hint is shown.
                        if (startCourseResult.Result == CourseResult.Success)
                        {
                            PlatformManager.DeviceManager.EliminateNoise();

                            IsCourseStarted = true;
                            StartLiveCommand.IsVisible = false;
                            TerminalShareCommand.Description = TranslateHelper.Translate("TerminalShare");
                            TerminalShareCommand.IsVisible = true;
                            ShareScreenCommand.IsVisible = true;
                            EndLiveCommand.IsVisible = true;

                            await StartPushWindow(false);

                            //同时更新课程状态 为进行中
                            TrainingManager.UpdateCourseState(CurrentCourse.Id, CourseState.Started);
                        }
                    }
                    else
                    {
                        //创建或者进入会议失败。不刷新界面
                        UiManager.ShowHintMessage("NetWarn");
                    }
                }
                else
                {
                    //学生端 进入课堂时点击进入课堂   所有学生进入课堂的接口
                    if (await _smallClassTrainingManager.EnterTrainingMeetingRoomAsync(CurrentCourse.Id,
                            CurrentCourse.MyCourseRole, IsShareCamera))
                    {
                        // A student who fails to enter keeps the button visible and can try again.
                        StartLiveCommand.IsVisible = false;
                        IsCourseStarted = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(
                    $"ParticipantCourseLivePageViewModel OnStartLive {_smallClassTrainingManager.CurrentCourse?.Id} error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }


        /// <summary>
        /// 显示平板画面
        /// </summary>
        /// <param name="obj"></param>
        private async void OnShowMe(object obj)
        {
            // Starting a terminal share needs IsShareTerminal to be true already, which means the
            // course has started and a terminal id is configured. The share is sent as the Folder
            // type with the terminal id.
            if (TerminalShareCommand.Description == TranslateHelper.Translate("TerminalShare"))
            {
                Logger.WriteLineInfo(
                    $"ParticipantCourseLivePageViewModel OnShowMe Terminal  CurrentRole:{CurrentCourse.MyCourseRole}");
                //预防手机是否有共享 进来时不为共享
                if (!IsShareTerminal)
                {
                    UiManager.ShowHintMessage("TerminalnotTurnedOn");
                    return;
                }

                LiveStates showResult =
                    await _smallClassTrainingManager.TrainingMeetingShareViewAsync(
                        TrainingShareStates.Enabled,
                        TrainingShareType.Folder, CurrentCourse.Id,
                        CurrentCourse.MyCourseRole, _smallClassTrainingManager.TerminalId);
                // On success the close and screen share buttons are hidden so only this share can
                // be stopped. IsExitShare then blocks terminal toggles and device setting index 3.
                if (showResult == LiveStates.Normal)
                {
                    //共享屏幕（就已经关闭了摄像头）  
                    TerminalShareCommand.Description = TranslateHelper.Translate("StopShareScreen");
                    CloseWindowCommand.IsVisible = false;
                    ShareScreenCommand.IsVisible = false;
                    IsExitShare = true;
                }
                else if (showResult == LiveStates.RoomNoExist)
                {
                    // RoomNoExist is treated as a lost meeting: the manager is told to hang up,
                    // with false passed, before the hint is shown.
                    _smallClassTrainingManager.MeetingHangup(false);
                    UiManager.ShowHintMessage("RoomNoExist");
                }
                else
                {
                    UiManager.ShowHintMessage("ShareFail");
                }
            }
            else if (TerminalShareCommand.Description == TranslateHelper.Translate("StopShareScreen"))
            {
                Logger.WriteLineInfo(
                    $"ParticipantCourseLivePageViewModel OnHideMe Terminal  CurrentRole:{CurrentCourse.MyCourseRole}");
                LiveStates hideResult =
                    await _smallClassTrainingManager.TrainingMeetingShareViewAsync(
                        TrainingShareStates.Disabled, TrainingShareType.Folder
                        , CurrentCourse.Id, CurrentCourse.MyCourseRole, _smallClassTrainingManager.TerminalId);
                if (hideResult == LiveStates.Normal)
                {
                    //关闭共享屏幕  
                    TerminalShareCommand.Description = TranslateHelper.Translate("TerminalShare");
                    ShareScreenCommand.IsVisible = true;
                    CloseWindowCommand.IsVisible = true;
                    IsExitShare = false;
                }
                else if (hideResult == LiveStates.RoomNoExist)
                {
                    _smallClassTrainingManager.MeetingHangup(false);
                    UiManager.ShowHintMessage("RoomNoExist");
                }
                else
                {
                    UiManager.ShowHintMessage("ShareFail");
                }
            }
        }

        /// <summary>
        /// Toggles screen sharing based on the button description. On start, the manager's screen
        /// handler is switched on and the teacher's push window switches to screen mode with true.
        /// On stop, both are reversed and the terminal share button comes back.
        /// </summary>
        private async void OnShareScreen(object obj)
        {
            if (ShareScreenCommand.Description == TranslateHelper.Translate("ShareScreen"))
            {
                Logger.WriteLineInfo(
                    $"ParticipantCourseLivePageViewModel OnShowMe Screen success CurrentRole:{CurrentCourse.MyCourseRole}");
                LiveStates result = await _smallClassTrainingManager.TrainingMeetingShareViewAsync(
                        TrainingShareStates.Enabled, TrainingShareType.Screen, CurrentCourse.Id,
                        CurrentCourse.MyCourseRole, "");

                if (result == LiveStates.Normal)
                {
                    // The handler is switched on only after the room confirms the share. A failed
                    // attempt leaves it off and the description unchanged, so the next click tries
                    // to start again.
                    _smallClassTrainingManager.SetShareScreenHandler(true);

                    ShareScreenCommand.Description = TranslateHelper.Translate("StopShareScreen");

                    CloseWindowCommand.IsVisible = false;
                    TerminalShareCommand.IsVisible = false;
                    IsExitShare = true;

                    if (IsTeacher)
                        await StartPushWindow(true);
                }
                else
                {
                    if (result == LiveStates.RoomNoExist)
                    {
                        _smallClassTrainingManager.MeetingHangup(false);
                        UiManager.ShowHintMessage("RoomNoExist");
                    }
                    else
                    {
                        UiManager.ShowHintMessage("ShareFail");
                    }


                    Logger.WriteLineInfo(
                        $"ParticipantCourseLivePageViewModel OnShowMe Screen error CurrentRole:{CurrentCourse.MyCourseRole}");
                }
            }
            else
            {
                Logger.WriteLineInfo(
                    $"ParticipantCourseLivePageViewModel OnHideMe Screen success.  CurrentRole:{CurrentCourse.MyCourseRole}");

                LiveStates result = await _smallClassTrainingManager.TrainingMeetingShareViewAsync(
                        TrainingShareStates.Disabled,
                        TrainingShareType.Screen, CurrentCourse.Id, CurrentCourse.MyCourseRole, "");

                if (result == LiveStates.Normal)
                {
                    _smallClassTrainingManager.SetShareScreenHandler(false);
                    ShareScreenCommand.Description = TranslateHelper.Translate("ShareScreen");

                    TerminalShareCommand.IsVisible = true;
                    CloseWindowCommand.IsVisible = true;
                    IsExitShare = false;
                    //取消共享推送               
                    if (IsTeacher)
                        await StartPushWindow(false);
                }
                else
                {
                    if (result == LiveStates.RoomNoExist)
                    {
                        _smallClassTrainingManager.MeetingHangup(false);
                        UiManager.ShowHintMessage("RoomNoExist");
                    }
                    else
                    {
                        UiManager.ShowHintMessage("ShareFail");
                    }


                    Logger.WriteLineInfo(
                        $"ParticipantCourseLivePageViewModel OnHideMe Screen error.CurrentRole:{CurrentCourse.MyCourseRole},result:{result}");
                }
            }

        }

        /// <summary>
        /// Order matters: stop the push, exit the meeting, then finish the course. A failed finish
        /// keeps the page open and shows a hint. The dialog's owner page is looked up by the
        /// teacher page interface.
        /// </summary>
        private async void OnFinishCourse(object obj)
        {
            try
            {
                IsBusy = true;

                if (UiManager.ShowMessageBox("Warning", "CloseCourseWindowMsg", MessageBoxButtonEnum.OkCancel,
                        UiManager.GetCachedPage(typeof(ITeacherCourseLivePageViewModel))) == MessageBoxResult.Ok)
                {
                    await StopPushWindow();
                    bool exitResult =
                        await _smallClassTrainingManager.ExitTrainingMeetingAsync(CurrentCourse.Id,
                            CurrentCourse.MyCourseRole, CurrentCourse.MyCourseRole == CourseRole.Teacher);

                    Logger.WriteLineInfo($"ParticipantCourseLivePageViewModel OnFinishCourse result:{exitResult}");

                    //2、关闭课程 
                    CourseResult result = await _smallClassTrainingManager.FinishCourseAsync(CurrentCourse.Id);
                    if (result == CourseResult.Success)
                    {
                        //TrainingManager 未获取直播课结束状态，本地进行更新 (课程状态为已结束
                        TrainingManager.UpdateCourseState(CurrentCourse.Id, CourseState.Ended);
                        // The manager's course is cleared on a worker thread, as OnClosedRequest
                        // does.
                        await Task.Run(() =>
                        {
                            _smallClassTrainingManager.CurrentCourse = null;//停止拉流
                        });
                        ParticipantsRoomViewModel.ClearParticipantsRoomData();//清除参与者
                        CurrentCourse = null;
                        // Calls the base close directly and skips this class's override, because
                        // the meeting has already been exited and its leave steps must not run
                        // again.
                        base.OnClosedRequest();
                    }
                    else
                    {
                        UiManager.ShowHintMessage(result == CourseResult.Fail
                            ? "FinishCourseFailed"
                            : exitResult.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ParticipantCourseLivePageViewModel OnFinishCourse error:{ex}");
            }
            finally
            {
                Logger.WriteLineInfo("Finish CoursePage finally.");
                IsBusy = false;
            }
        }

        /// <summary>
        /// Does nothing when no course is set. The meeting is exited for every role, and only a
        /// teacher then stops the push and calls LeaveClass. The course is set back to Ready
        /// locally only when LeaveClass succeeds. Errors are logged and never thrown to
        /// OnClosedRequest.
        /// </summary>
        private async Task LeaveCourse()
        {
            try
            {
                if (CurrentCourse == null)
                    return;

                //在关闭房间前查出课程ID，避免课程已经关闭查不出来课程ID
                string courseId = CurrentCourse.Id;
                //在关闭房间前退出课程
                bool result = await _smallClassTrainingManager.ExitTrainingMeetingAsync(courseId,
                    CurrentCourse.MyCourseRole,
                    CurrentCourse.MyCourseRole == CourseRole.Teacher);
                if (IsTeacher)
                {
                    await StopPushWindow();
                    bool leaveResult = await _smallClassTrainingManager.Training.LeaveClass(courseId);
                    if (leaveResult)
                    {
                        TrainingManager.UpdateCourseState(courseId, CourseState.Ready);
                    }
                }

                Logger.WriteLineInfo($"ParticipantCourseLivePageViewModel LeaveCourse result:{result},courseId:{courseId}");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ParticipantCourseLivePageViewModel LeaveCourse error:{ex}");
            }
        }

        /// <summary>
        /// 平板是否可选
        /// </summary>
        /// <param name="isTerminalEnable"></param>
        private void SetTerminalIsEnable(bool isTerminalEnable)
        {
            // Passed to the device settings page as a callback, so changes from there go through
            // the same checks in the IsShareTerminal setter.
            IsShareTerminal = isTerminalEnable;
        }

        /// <summary>
        /// The command parameter must be an integer string that is a valid index into the new
        /// page's DeviceSettings. Index 3 is refused while this client's own share is active.
        /// </summary>
        private void OnShowDeviceSetting(object obj)
        {
            if (IsExitShare && _smallClassTrainingManager.IsMyShare() && int.Parse(obj.ToString()) == 3)
            {
                UiManager.ShowHintMessage("TerminalSharing");
                return;
            }
            TeacherConfigPageViewModel vm = new TeacherConfigPageViewModel(true, SetTerminalIsEnable);
            vm.SelectedSettingViewModel = vm.DeviceSettings[int.Parse(obj.ToString())];
            UiManager.ShowPage<IParticipantTeacherConfigPageViewModel>(vm);
        }

        /// <summary>
        /// Detaches from course detail updates and drops BigLiveViewModel before the current course
        /// is replaced, so events for the old course stop reaching this page.
        /// </summary>
        protected override void OnCurrentCourseChanging()
        {
            if (CurrentCourse != null)
            {
                TrainingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
                BigLiveViewModel = null;
            }
        }

        /// <summary>
        /// Ignores updates for any course other than the current one. Items are handled in order,
        /// and a TeacherState item updates CurrentCourse.TeacherState for any State item that comes
        /// later in the same batch.
        /// </summary>
        private void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            if (CurrentCourse == null || CurrentCourse.Id != e.CourseId)
            {
                Logger.WriteLineInfo("ParticipantCourseLivePageViewModel OnCourseDetailUpdated CurrentCourse:" + CurrentCourse?.ToString() + ",CurrentCourseId:" + CurrentCourse?.Id + ",e.CourseId:" + e.CourseId);
                return;
            }
            try
            {
                foreach (CourseDetailItem item in e.Items)
                {
                    if (item.CourseDetailItemType == CourseDetailItemType.State)
                    {
                        CourseState state = item.GetValue<CourseState>();
                        // Only non-teachers react to an end state, and only once per session
                        // because of IsNotEndCourse. Confirming the prompt goes through
                        // OnExecuteClose, which checks CurrentCourse.State to choose between a
                        // confirmed leave and a direct close.
                        if ((state == CourseState.Ended || state == CourseState.Finished) && (CurrentCourse.MyCourseRole != CourseRole.Teacher)&&IsNotEndCourse)
                        {
                            IsNotEndCourse = false;
                            Logger.WriteLineInfo(string.Format("Student Receive Course End:{0}", state));
                            //课程结束
                            PlatformManager.MainDispatcher.Invoke(async () => 
                            {
                                if (await UiManager.ShowMessageBoxAsync("Prompt", "CourseHasEnded", MessageBoxButtonEnum.Ok, UiManager.GetCachedPage(typeof(IStudentCourseLivePageViewModel)), "", "") == MessageBoxResult.Ok)
                                {
                                    OnExecuteClose(null);
                                }
                            });
                        }
                        Logger.WriteLineInfo($"ParticipantCourseLivePageViewModel OnCourseDetailUpdated item.CourseDetailItemType:{item.CourseDetailItemType}, value:{state},CurrentCourse.MyCourseRole:{CurrentCourse.MyCourseRole}");

                        if (state == CourseState.Started)
                        {
                            // This return leaves the whole handler, so any items after this one in
                            // e.Items are skipped while the teacher is not online.
                            if (CurrentCourse.TeacherState != TeacherState.Online)
                                return;
                            if (CurrentCourse.MyCourseRole == CourseRole.Student)
                            {
                                PlatformManager.MainDispatcher.Invoke(() =>
                                {
                                    StartLiveCommand.IsVisible = true;
                                    IsShowMessage = false;
                                    CourseStateMessage = "";
                                });
                            }
                        }
                        // Ready is read as the teacher having left: the teacher is marked offline
                        // and the enter button is hidden. These properties are set on the calling
                        // thread, without the dispatcher used in the Started branch.
                        if (state == CourseState.Ready)
                        {
                            CurrentCourse.TeacherState = TeacherState.Offline;
                            CourseStateMessage = TranslateHelper.Translate("TeacherHasOffline");
                            IsShowMessage = true;
                            StartLiveCommand.IsVisible = false;
                        }
                    }
                    else if (item.CourseDetailItemType == CourseDetailItemType.TeacherState)
                    {
                        Logger.WriteLineInfo($"ParticipantCourseLivePageViewModel OnCourseDetailUpdated item.CourseDetailItemType:{item.CourseDetailItemType},CurrentCourse.TeacherState:{CurrentCourse.TeacherState}");
                        CurrentCourse.TeacherState = item.GetValue<TeacherState>();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("ParticipantCourseLivePageViewModel OnCourseDetailUpdated error:{0}", ex));
            }
        }

        /// <summary>
        /// The manager's course is updated even when the new course is null. For a non-null course
        /// the handler subscribes to detail updates and lays out the page.
        /// </summary>
        protected override void OnCurrentCourseChanged()
        {
            _smallClassTrainingManager.CurrentCourse = CurrentCourse;
            if (CurrentCourse != null)
            {
                TrainingManager.CourseDetailUpdated += OnCourseDetailUpdated;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    Title = CurrentCourse.Name;
                    if (CurrentCourse.MyCourseRole == CourseRole.Teacher)
                    {
                        StartLiveCommand.IsVisible = true;
                    }
                    else
                    {
                        StartLiveCommand.IsVisible = false;
                    }
                    //是课程正在开始并且老师在线
                    if (CurrentCourse.State == CourseState.Started && CurrentCourse.TeacherState == TeacherState.Online && CurrentCourse.MyCourseRole != CourseRole.Teacher)
                    {
                        StartLiveCommand.IsVisible = true;
                        IsShowMessage = false;
                    }
                    else
                    {                        
                        if (CurrentCourse.MyCourseRole != CourseRole.Teacher)
                        {
                            StartLiveCommand.IsVisible = false;
                            if (CurrentCourse.State != CourseState.Started && CurrentCourse.MyCourseRole != CourseRole.Teacher)
                            {
                                //未开始课程
                                CourseStateMessage = TranslateHelper.Translate("CourseNotStarted");
                                IsShowMessage = true;
                            }
                            else if (CurrentCourse.TeacherState == TeacherState.Offline && CurrentCourse.MyCourseRole != CourseRole.Teacher)
                            {
                                //老师离线中 老师会掉线导致，会议结束后回调到此
                                CourseStateMessage = TranslateHelper.Translate("TeacherHasOffline");
                                IsShowMessage = true;
                            }
                            else
                            {
                                IsShowMessage = false;
                            }
                        }
                    }


                    // The constructor leaves the start button disabled, so it becomes clickable
                    // only after a course has been laid out here.
                    StartLiveCommand.IsEnabled = true;
                });
            }
        }

        /// <summary>
        /// Empty override: this page sets up no chat area.
        /// </summary>
        protected override void SetChatArea(LocalCourse course, TrainingChatLiveBase trainingChatLiveBase)
        {

        }

        #region Other
        /// <summary>
        /// A teacher leaves through LeaveCourse. A non-teacher in a course that hasn't ended exits
        /// the meeting directly. After that the terminal id, the manager's course and the
        /// participant list are cleared, and the relogin handler is detached before the base close.
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                if (CurrentCourse?.MyCourseRole == CourseRole.Teacher)
                {
                    await LeaveCourse();
                }
                else if (CurrentCourse != null && CurrentCourse.State != CourseState.Ended && CurrentCourse.State != CourseState.Finished)
                {
                    var result = await _smallClassTrainingManager.ExitTrainingMeetingAsync(CurrentCourse.Id,CurrentCourse.MyCourseRole,CurrentCourse.MyCourseRole == CourseRole.Teacher );  //关闭会议室
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        IsCourseStarted = false;
                    });
                }
                
                _smallClassTrainingManager.TerminalId = "";//退出课堂时清除当前课堂的TerminalID
                //using Task to prevent possible deadlock.
                await Task.Run(() =>
                {
                    _smallClassTrainingManager.CurrentCourse = null;
                });
                ParticipantsRoomViewModel.ClearParticipantsRoomData();//清除参与者
                _smallClassTrainingManager.AccountRelogin -= OnAccountRelogin;
                // Cleared last, after the manager and participants no longer refer to this course.
                // OnCurrentCourseChanging then detaches the detail update handler.
                CurrentCourse = null;
                
                base.OnClosedRequest();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ParticipantCourseLivePageViewModel OnClosedRequest error:{ex}");
            }
        }

        /// <summary>
        /// Detaches the hangup, sharing, terminal frame and terminal refresh handlers from the
        /// manager before base disposal.
        /// </summary>
        protected override void DoDispose()
        {
            _smallClassTrainingManager.MeetingHangupNotificationArrived -= OnMeetingHangupNotificationArrived;
            _smallClassTrainingManager.IsSharing -= OnIsSharing;
            _smallClassTrainingManager.TerminalVideoFrameArrived -= OnTerminalVideoFrameArrived;
            _smallClassTrainingManager.TerminalRefreshCaseHappened -= OnTerminalRefreshCaseHappened;
            base.DoDispose();
        }
        #endregion
    }
}
