/*
 * Base view model for a teacher's live-course page, wrapping the TeacherLive session from
 * TrainingManager and its Screen push object. Frames from the push are routed to a big or small
 * preview event based on the sharing flags and full-screen state. The sharing setters for camera,
 * terminal and screen write to the live session, then call Switch helpers that keep the other
 * flags consistent. Refresh statuses, course-end updates, chat setup and the More menu also change
 * page state. The constructor subscribes to the push and live events, DoDispose detaches them, and
 * derived classes supply the dialogs, disconnection and IsShareCourse.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Parameters;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Push.Configuration;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Derived pages implement the abstract hooks; CurrentCourse, ChatArea, BigLiveViewModel and
    /// the close and dispose flow are inherited from BaseCoursePageViewModel.
    /// </summary>
    public abstract class AbstractCourseTeacherPageViewModel : BaseCoursePageViewModel
    {
        /// <summary>
        /// The Screen push of the teacher live, captured once in the constructor; its frame,
        /// push-start and refresh events are detached in DoDispose.
        /// </summary>
        readonly CoursePushLive _pushLive;
        /// <summary>
        /// The teacher live session; each sharing setter writes its Enable flag here before
        /// changing the local field.
        /// </summary>
        TeacherLive _roleLive;

        /// <summary>
        /// Raised with camera frames while the camera is full screen, and with preview frames while
        /// the terminal is shared or IsPullCurrent is set.
        /// </summary>
        public event EventHandler<VideoFrameData> BigPreviewImageReceived;
        /// <summary>
        /// Raised with camera frames when the camera is not full screen and neither the terminal
        /// nor a pulled stream owns the view.
        /// </summary>
        public event EventHandler<VideoFrameData> SmallPreviewImageReceived;
        /// <summary>
        /// Raised by SwitchScreen with true when screen sharing turns on and with false when it
        /// turns off.
        /// </summary>
        public event EventHandler<bool> ShareScreenHandler;

        #region bool

        private bool _isShareCamera;
        private bool _isShareTerminal;
        private bool _isShareScreen;
        private bool _isCourseStarted;
        private bool _cameraIsFullScreen;
        private bool _cameraAvailable;
        private bool _isBigViewAvailable;
        private bool _isTerminalRefreshVisible;
        private bool _isTerminalLoading;
        /// <summary>
        /// While set, camera frames are dropped, preview frames go to the big view, and
        /// SwitchCamera keeps the camera hidden.
        /// </summary>
        private bool _isPullCurrent;
        private bool _isCalling;
        #endregion

        public ButtonCommand ShowDeviceSettingCommand { get; }
        public ButtonCommand ShareScreenCommand { get; }
        public ButtonCommand StopShareScreenCommand { get; }
        public ButtonCommand CameraFullScreenCommand { get; }
        public ButtonCommand DisconCommand { get; set; }
        private MoreMember _selectedMember;

        /// <summary>
        /// Choosing a More entry runs its action; the selection is then cleared through the
        /// dispatcher, which re-enters this setter with null, and OnSelectMoreMembers returns
        /// early.
        /// </summary>
        public MoreMember SelectedMember
        {
            get => _selectedMember;
            set
            {
                if (_selectedMember != value)
                {
                    _selectedMember = value;
                    OnPropertyChanged(() => SelectedMember);
                    OnSelectMoreMembers();
                }
            }
        }

        public bool IsCalling
        {
            get => _isCalling;
            set
            {
                if (_isCalling != value)
                {
                    _isCalling = value;
                    OnPropertyChanged(() => IsCalling);
                }
            }
        }

        public bool CameraAvailable
        {
            get => _cameraAvailable;
            set
            {
                if (_cameraAvailable != value)
                {
                    _cameraAvailable = value;
                    OnPropertyChanged(() => CameraAvailable);
                }
            }
        }

        public bool IsTerminalLoading
        {
            get => _isTerminalLoading;
            set
            {
                if (_isTerminalLoading != value)
                {
                    _isTerminalLoading = value;
                    OnPropertyChanged(() => IsTerminalLoading);
                }
            }
        }

        /// <summary>
        /// If writing EnableCamera throws, the error is logged and the field, the notification and
        /// SwitchCamera are all skipped, so the page keeps its old value.
        /// </summary>
        public bool IsShareCamera
        {
            get => _isShareCamera;
            set
            {
                try
                {
                    if (_isShareCamera != value)
                    {
                        _roleLive.EnableCamera = value;
                        _isShareCamera = value;
                        OnPropertyChanged(() => IsShareCamera);
                        SwitchCamera(_isShareCamera);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Share Camera Error,{value}:{ex}");
                }
            }
        }

        /// <summary>
        /// Turning the terminal on makes SwitchTerminal set IsShareScreen to false, so terminal and
        /// screen sharing are never both on after a change goes through here.
        /// </summary>
        public bool IsShareTerminal
        {
            get => _isShareTerminal;
            set
            {
                try
                {
                    if (_isShareTerminal != value)
                    {
                        _roleLive.EnableTerminal = value;
                        _isShareTerminal = value;
                        OnPropertyChanged(() => IsShareTerminal);
                        SwitchTerminal(_isShareTerminal);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Share Terminal Error,{value}:{ex}");
                }
            }
        }

        /// <summary>
        /// For example, with the terminal shared, setting this to true runs SwitchScreen, which
        /// sets IsShareTerminal to false; that runs SwitchTerminal(false), which restores the
        /// camera and hides the big view and the refresh button.
        /// </summary>
        public bool IsShareScreen
        {
            get => _isShareScreen;
            set
            {
                try
                {
                    if (_isShareScreen != value)
                    {
                        _roleLive.EnableScreen = value;
                        _isShareScreen = value;
                        OnPropertyChanged(() => IsShareScreen);
                        SwitchScreen(_isShareScreen);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Share Screen Error,{value}:{ex}");
                }
            }
        }

        /// <summary>
        /// SetButtonVisibleStatus runs before the notification, so derived button states are
        /// already updated when listeners react.
        /// </summary>
        public bool IsCourseStarted
        {
            get => _isCourseStarted;
            set
            {
                if (_isCourseStarted != value)
                {
                    _isCourseStarted = value;
                    SetButtonVisibleStatus();
                    OnPropertyChanged(() => IsCourseStarted);
                }
            }
        }

        public bool CameraIsFullScreen
        {
            get { return _cameraIsFullScreen; }
            set
            {
                if (_cameraIsFullScreen != value)
                {
                    _cameraIsFullScreen = value;
                    OnPropertyChanged(() => CameraIsFullScreen);
                }
            }
        }

        public bool IsBigViewAvailable
        {
            get => _isBigViewAvailable;
            set
            {
                if (_isBigViewAvailable != value)
                {
                    _isBigViewAvailable = value;
                    OnPropertyChanged(() => IsBigViewAvailable);
                }
            }
        }

        public ButtonCommand RefreshCommand { get; }

        public bool IsTerminalRefreshVisible
        {
            get => _isTerminalRefreshVisible;
            set
            {
                if (_isTerminalRefreshVisible != value)
                {
                    _isTerminalRefreshVisible = value;
                    OnPropertyChanged(() => IsTerminalRefreshVisible);
                }
            }
        }

        /// <summary>
        /// Has no backing field; the value lives on the live session, so the getter reflects
        /// changes made to that session elsewhere.
        /// </summary>
        public bool EnableNewMessageNote
        {
            get => _roleLive.EnableNewMessageNote;
            set
            {
                if (_roleLive.EnableNewMessageNote != value)
                {
                    _roleLive.EnableNewMessageNote = value;
                    OnPropertyChanged(() => EnableNewMessageNote);
                }
            }
        }

        public bool IsPullCurrent
        {
            get => _isPullCurrent;
            set
            {
                if (_isPullCurrent != value)
                {
                    _isPullCurrent = value;
                    OnPropertyChanged(() => IsPullCurrent);
                }
            }
        }
        public RangeIntOptionViewModel MicVolumeViewModel { get; protected set; }
        public ObservableCollection<MoreMember> MoreMembers { get; }
        /// <summary>
        /// The three More-menu labels in display order. Index 2 is the reminder toggle, and its
        /// text switches between the enable and turn-off labels.
        /// </summary>
        private string[] morelist =
        {
            TranslateHelper.Translate("PageStyle"),
            TranslateHelper.Translate("LiveBackground"),
            TranslateHelper.Translate("EnableNewMessageReminder")
        };
        /// <summary>
        /// Subscribes to the push and live events that DoDispose later detaches, builds the
        /// commands, and calls SetMoreMember(true) so the reminder starts off and the menu is
        /// populated.
        /// </summary>
        public AbstractCourseTeacherPageViewModel()
        {
            _roleLive = TrainingManager.TeacherLive;
            MoreMembers = new ObservableCollection<MoreMember>();
            _roleLive = TrainingManager.TeacherLive;
            _pushLive = _roleLive.Screen;
            _pushLive.CameraImageReceived += OnCameraImageReceived;
            _pushLive.PreviewImageReceived += OnPreviewImageReceived;
            _pushLive.PushAppStarted += OnPushAppStarted;
            _pushLive.RefreshCaseHappened += OnRefreshCaseHappened;
            _roleLive.TerminalChanged += OnTerminalChanged;
            _roleLive.CurrentCourseChanged += OnCurrentCourseChanged;
            // Each volume model is bound to a system parameter looked up by name; the "{0}" format
            // shows the raw integer.
            MicVolumeViewModel = new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemMICVolume"), "{0}");
            SpeakerVolumeViewModel = new RangeIntOptionViewModel(SystemManager.GetParameter<RangeIntParameter>("SystemSpeakerVolume"), "{0}");
            ShowDeviceSettingCommand = new ButtonCommand(OnShowDeviceSetting, "");
            ShareScreenCommand = new ButtonCommand(OnShareScreen, "ShareScreen") { IsVisible = false };
            StopShareScreenCommand = new ButtonCommand(OnStopShareScreen, "StopShareScreen");
            CameraFullScreenCommand = new ButtonCommand(OnCameraFullScreen, "");
            RefreshCommand = new ButtonCommand(OnRetry, "");
            DisconCommand = new ButtonCommand(OnDisConnection, "DisConnected")
            {
                IsVisible = false
            };
            SetMoreMember(true);
        }


        /// <summary>
        /// Hides the refresh button before restarting the terminal. It reappears only when a later
        /// refresh status falls into the failure branch of OnRefreshCaseHappened.
        /// </summary>
        void OnRetry(object obj)
        {
            IsTerminalRefreshVisible = false;
            _roleLive.Screen.RestartTerminal();
        }
        protected abstract void OnDisConnection(object obj);

        void OnShareScreen(object args)
        {
            IsShareScreen = true;
        }

        void OnStopShareScreen(object args)
        {
            IsShareScreen = false;
        }
        /// <summary>
        /// The argument is parsed from its string form, so a bool or a string such as "true" works;
        /// null or unparsable input is ignored. For example, "true" with no terminal sharing sets
        /// full screen on, hides the small camera and shows the big view; with the terminal shared,
        /// the big view flag is left to the terminal.
        /// </summary>
        void OnCameraFullScreen(object args)
        {
            if (args == null)
            {
                return;
            }
            if (bool.TryParse(args.ToString(), out var isFullScreen))
            {
                CameraIsFullScreen = isFullScreen;
                CameraAvailable = !isFullScreen;
                if (!IsShareTerminal)
                {
                    IsBigViewAvailable = isFullScreen;
                }
            }
        }

        /// <summary>
        /// Refreshes the talking devices and resets state. Setting IsShareCamera false goes through
        /// its setter, so if it was on, EnableCamera is also cleared and SwitchCamera(false) runs.
        /// </summary>
        public virtual void Initialize()
        {
            PlatformManager.DeviceManager?.UpdateLiveTalkingDevices();
            IsCourseStarted = false;
            IsShareCamera = false;
            IsBigViewAvailable = false;
            IsTerminalLoading = false;
        }

        /// <summary>
        /// Mirrors the session's current course into the inherited CurrentCourse property whenever
        /// the session reports a change.
        /// </summary>
        private void OnCurrentCourseChanged(object sender, EventArgs e)
        {
            CurrentCourse = _roleLive.CurrentCourse;
        }

        /// <summary>
        /// Camera frames are ignored while the terminal or a pulled stream owns the preview;
        /// otherwise full-screen state picks the big or small event.
        /// </summary>
        private void OnCameraImageReceived(object sender, VideoFrameData e)
        {
            if (IsShareTerminal || IsPullCurrent)
            {
                return;
            }
            if (CameraIsFullScreen)
            {
                BigPreviewImageReceived?.Invoke(this, e);
            }
            else
            {
                SmallPreviewImageReceived?.Invoke(this, e);
            }
        }

        /// <summary>
        /// The counterpart of OnCameraImageReceived: preview frames are shown only while the
        /// terminal is shared or IsPullCurrent is set, and always in the big view.
        /// </summary>
        private void OnPreviewImageReceived(object sender, VideoFrameData e)
        {
            if (!IsShareTerminal && !IsPullCurrent)
            {
                return;
            }
            BigPreviewImageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Camera sharing is switched on only when the session's camera check passes; derived pages
        /// then run their own work in DoAfterPushAppStarted.
        /// </summary>
        protected virtual void OnPushAppStarted(object sender, EventArgs e)
        {
            IsShareCamera = _roleLive.CheckCameraAvailable();
            DoAfterPushAppStarted();
        }

        protected virtual void DoAfterPushAppStarted()
        {
        }

        /// <summary>
        /// StartLiving shows the loading state and ImageTimeoutDuringLiving is only logged.
        /// TerminalIsOffline shows a hint and then takes the failure path. Success hides loading,
        /// and every other status hides loading and shows the refresh button. Each UI property
        /// change runs on the main dispatcher.
        /// </summary>
        private void OnRefreshCaseHappened(object sender, RefreshStatus e)
        {
            if (e == RefreshStatus.StartLiving)
            {
                PlatformManager.MainDispatcher.Invoke(() => IsTerminalLoading = true);
            }
            else if (e == RefreshStatus.ImageTimeoutDuringLiving)
            {
                Logger.WriteLineInfo($"RefreshCaseHappened Auto Refresh");
            }
            else
            {
                if (e == RefreshStatus.TerminalIsOffline)
                {
                    UiManager.ShowHintMessage("TerminalOffLine");
                }
                if (e == RefreshStatus.Success)
                {
                    PlatformManager.MainDispatcher.Invoke(() => IsTerminalLoading = false);
                    Logger.WriteLineInfo("Refresh success hide reletive ui.");
                }
                else
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        IsTerminalLoading = false;
                        IsTerminalRefreshVisible = true;
                    });
                    Logger.WriteLineInfo("RefreshCaseHappened Show Refresh Button");
                }
            }
        }

        /// <summary>
        /// A terminal change makes any earlier refresh prompt stale, so the button is hidden.
        /// </summary>
        private void OnTerminalChanged(object sender, EventArgs e)
        {
            PlatformManager.MainDispatcher.Invoke(() => IsTerminalRefreshVisible = false);
        }

        /// <summary>
        /// Runs only when a previous course exists: it stops listening for that course's detail
        /// updates, drops the big live view and disposes the chat.
        /// </summary>
        protected override void OnCurrentCourseChanging()
        {
            if (CurrentCourse != null)
            {
                TrainingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
                BigLiveViewModel = null;
                ChatArea?.Dispose();
            }
        }

        /// <summary>
        /// Updates for other courses, or with no current course, are ignored. A State item with the
        /// value End on a visible page turns off every share and the big view, then shows a prompt
        /// on the UI thread. After that it clears the session's course on the thread pool and
        /// closes the page.
        /// </summary>
        protected virtual void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            if (_roleLive.CurrentCourse == null || e.CourseId != _roleLive.CurrentCourse.Id)
            {
                return;
            }
            try
            {
                foreach (CourseDetailItem item in e.Items)
                {
                    if (item.CourseDetailItemType == CourseDetailItemType.State
                        && item.GetValue<CourseState>() == CourseState.End && IsVisible)
                    {
                        IsShareCamera = false;
                        IsShareTerminal = false;
                        IsShareScreen = false;
                        CameraIsFullScreen = false;
                        IsBigViewAvailable = false;
                        // The prompt is anchored to the cached teacher live page so it appears
                        // over it.
                        PlatformManager.MainDispatcher.Invoke(async () =>
                        {
                            await UiManager.ShowMessageBoxAsync("Prompt", "CourseHasEnded",
                                MessageBoxButtonEnum.OK, UiManager.GetCachedPage(typeof(ITeacherCourseLivePageViewModel)));
                            Logger.WriteLineInfo($"Start Close CoursePage.");
                            await Task.Run(() =>
                            {
                                Logger.WriteLineInfo("Start Empty CurrentCourse:" + _roleLive.CurrentCourse?.Id);
                                _roleLive.CurrentCourse = null;
                                Logger.WriteLineInfo("End Empty CurrentCourse");
                            });
                            Logger.WriteLineInfo($"End Close CoursePage.");
                            // Calls the base close directly, because the flag resets this class's
                            // override would repeat have already been done above.
                            base.OnClosedRequest();
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(
                    $"On Course Detail Updated error:{ex}");
            }
        }

        /// <summary>
        /// A null course is logged and skipped. The local chat table keyed by ChatTableId is
        /// loaded, or created as a course group with the teacher as master and stored. Group
        /// details are fetched before the chat model is built, local messages are loaded, and then
        /// server message and member fetching starts. Being async void, callers cannot await it.
        /// </summary>
        protected override async void SetChatArea(LocalCourse course, TrainingChatLiveBase trainingChatLiveBase)
        {
            if (course == null)
            {
                Logger.WriteLineError("Set Chat Area Error,Local Course is Null");
                return;
            }
            var localDataMgr = AppManager.Instance.GetManager<ILocalDataManager>();
            LocalChatTable chatTable = localDataMgr.Get<LocalChatTable>(course.ChatTableId);
            if (chatTable == null)
            {
                chatTable = new LocalChatTable()
                {
                    Id = course.ChatTableId,
                    Name = IdHelper.Generate<string>(),
                    IsGroup = true,
                    MasterId = course.TeacherId,
                    LastUpdateTime = DateTime.Now,
                    IsCourse = true
                };
                localDataMgr.Store(chatTable);
            }

            await AppManager.Instance.GetManager<IGroupManager>().GetGroupDetailAsync(course.ChatTableId);
            ChatArea = new CourseManagerChatViewModel(chatTable, course,trainingChatLiveBase);
            await ChatArea.InitLocalMessage();
            OnPropertyChanged(() => ChatArea);
            ChatArea?.StartToGetMessageFromServer();
            (ChatArea as CourseManagerChatViewModel).StartToGetMembersFromServer();
        }

        /// <summary>
        /// Turning screen sharing on clears full screen, terminal sharing and the big view. The
        /// camera stays visible, small, only if it is shared and the session reports it available.
        /// </summary>
        void SwitchScreen(bool isOpen)
        {
            if (isOpen)
            {
                CameraIsFullScreen = false;
                IsShareTerminal = false;
                IsBigViewAvailable = false;
                CameraAvailable = IsShareCamera && _roleLive.CheckCameraAvailable();
                ShareScreenHandler?.Invoke(this, true);
            }
            else
            {
                ShareScreenHandler?.Invoke(this, false);
            }
        }

        /// <summary>
        /// When on, the terminal takes the big view, hides the camera and stops screen sharing.
        /// When off, the camera returns if shared and available, the big view closes and the
        /// refresh button is hidden.
        /// </summary>
        void SwitchTerminal(bool isOpen)
        {
            if (isOpen)
            {
                CameraIsFullScreen = false;
                IsShareScreen = false;
                IsBigViewAvailable = true;
                CameraAvailable = false;
            }
            else
            {
                CameraAvailable = IsShareCamera && _roleLive.CheckCameraAvailable();
                IsBigViewAvailable = false;
                IsTerminalRefreshVisible = false;
            }
        }

        /// <summary>
        /// While IsPullCurrent is set, the expression below always evaluates to false, whatever
        /// isOpen is, so the camera stays hidden. Turning the camera off closes the big view only
        /// if no terminal, screen or pulled stream still uses it.
        /// </summary>
        void SwitchCamera(bool isOpen)
        {
            if (IsPullCurrent)
            {
                CameraAvailable = _roleLive.CheckCameraAvailable() && !IsShareTerminal && !IsPullCurrent;
                return;
            }
            if (isOpen)
            {
                CameraAvailable = _roleLive.CheckCameraAvailable() && !IsShareTerminal;
            }
            else
            {
                CameraAvailable = false;
                CameraIsFullScreen = false;
                if (!IsShareTerminal && !IsShareScreen && !IsPullCurrent)
                {
                    IsBigViewAvailable = false;
                }
            }
        }
        /// <summary>
        /// Entries are matched by their translated label. The reminder entries flip the flag, swap
        /// the label at index 2 and rebuild the menu without reinitializing it. The page-style and
        /// background entries open the derived dialogs, and clearing is queued with BeginInvoke so
        /// it runs after this setter call returns.
        /// </summary>
        private void OnSelectMoreMembers()
        {
            if (SelectedMember == null) return;
            if (SelectedMember.MemberName == TranslateHelper.Translate("EnableNewMessageReminder"))
            {
                EnableNewMessageNote = true;
                morelist[2] = TranslateHelper.Translate("TurnOffNewMessageReminder");
                SetMoreMember(false);
            }
            else if (SelectedMember.MemberName == TranslateHelper.Translate("TurnOffNewMessageReminder"))
            {
                EnableNewMessageNote = false;
                morelist[2] = TranslateHelper.Translate("EnableNewMessageReminder");
                SetMoreMember(false);
            }
            else if (SelectedMember.MemberName == TranslateHelper.Translate("PageStyle"))
            {
                OnShowCameraRegionSetting(null);
            }
            else if (SelectedMember.MemberName == TranslateHelper.Translate("LiveBackground"))
            {
                OnShowImageSetting(null);
            }

            PlatformManager.MainDispatcher.BeginInvoke(() => ClearSelecredMember());
        }

        void ClearSelecredMember()
        {
            SelectedMember = null;
        }

        /// <summary>
        /// Rebuilds the menu from morelist; with isInit true, the reminder is forced off and its
        /// label reset to the enable text first.
        /// </summary>
        public void SetMoreMember(bool isInit)
        {
            if (MoreMembers?.Count > 0)
            {
                MoreMembers.Clear();
            }
            if (isInit)
            {
                EnableNewMessageNote = false;
                morelist[2] = TranslateHelper.Translate("EnableNewMessageReminder");
            }
            foreach (string t in morelist)
            {
                MoreMember moreMember = new MoreMember();
                moreMember.MemberName = t;
                MoreMembers.Add(moreMember);
            }
        }

        /// <summary>
        /// Derived pages report here whether the course is being shared.
        /// </summary>
        protected abstract bool IsShareCourse();
        /// <summary>
        /// Called on every change of IsCourseStarted; the default does nothing.
        /// </summary>
        protected virtual void SetButtonVisibleStatus()
        {

        }

        /// <summary>
        /// IsPullCurrent is cleared first so that turning the camera off below takes SwitchCamera's
        /// normal path. Each flag goes through its setter, so the session's Enable flags are
        /// cleared too, and the session's course is cleared on the thread pool before the base
        /// close.
        /// </summary>
        protected override async void OnClosedRequest()
        {
            IsPullCurrent = false;
            IsShareCamera = false;
            IsShareTerminal = false;
            IsShareScreen = false;
            CameraIsFullScreen = false;
            IsBigViewAvailable = false;
            await Task.Run(() =>
            {
                _roleLive.CurrentCourse = null;
            });
            base.OnClosedRequest();
        }

        protected abstract void OnShowDeviceSetting(object args);
        protected abstract void OnShowImageSetting(object obj);
        protected abstract void OnShowCameraRegionSetting(object obj);
        /// <summary>
        /// Runs the base disposal first, then detaches; any error is logged rather than thrown from
        /// disposal.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            try
            {
                // Clearing the page's course runs OnCurrentCourseChanging, which detaches the
                // per-course handlers.
                CurrentCourse = null;
                ChatArea?.Dispose();
                _pushLive.PreviewImageReceived -= OnPreviewImageReceived;
                _pushLive.CameraImageReceived -= OnCameraImageReceived;
                _pushLive.PushAppStarted -= OnPushAppStarted;
                _pushLive.RefreshCaseHappened -= OnRefreshCaseHappened;
                _roleLive.TerminalChanged -= OnTerminalChanged;
                _roleLive.CurrentCourseChanged -= OnCurrentCourseChanged;
                // The session is shared through TrainingManager, so its course is cleared here as
                // well to keep it from outliving this page.
                _roleLive.CurrentCourse = null;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Teacher Course DoDispose Error:{e}");
            }
        }
    }
}
