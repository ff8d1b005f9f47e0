/*
 * Drives the teacher's live-course page: starting, finishing and leaving the course, and bringing
 * a guest into the broadcast. Button commands made in the constructor route to handlers that call
 * TrainingManager.TeacherLive and the TrainingTeacherChatLiveManager. Events from the chat manager
 * (start pull, start push, disconnect, reject) flip flags inherited from the base page, such as
 * IsPullCurrent, IsShareCamera and IsShareScreen, together with IsCalling. Picking a guest sends
 * an invitation; once the guest's stream is pulled, the page shows it with background and
 * camera-region settings, and a disconnect undoes that. Closing either leaves or simply closes,
 * depending on the course state.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    #region Namespace Directive

    using global::System;
    using global::System.Threading.Tasks;
    using global::System.Collections.ObjectModel;
    using Alsaren.IUS.Common.Client.ViewModels;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Protocol.Infrastructures;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
    using Alsaren.IUS.Common.Client.Enums;
    using global::System.Linq;
    using Alsaren.IUS.Common.Client.ViewModels;
    using Alsaren.IUS.Common.Client.Enums;
    using global::System;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using global::System.Collections.ObjectModel;
    #endregion

    public class TeacherCourseLivePageViewModel : AbstractCourseTeacherPageViewModel, ITeacherCourseLivePageViewModel
    {
        #region Fields

        /// <summary>
        /// Flag bound to the guest list's open state; TeacherStartPull sets it back to false once a
        /// guest stream is being pulled.
        /// </summary>
        private bool _isGuestOpen;
        /// <summary>
        /// The guest being invited. It is non-null while an invitation is outstanding and is set
        /// back to null on accept, reject, cancel and disconnect.
        /// </summary>
        private TrainingMember _selectedGuestMember;
        /// <summary>
        /// Created only when the background settings page is opened, so it is null until then; the
        /// guest pull and disconnect handlers use null-conditional access for that reason.
        /// </summary>
        private BackgroundSettingPageViewModel backgroundSettingPageViewModel;
        /// <summary>
        /// Created once in the constructor and reused by every camera-region settings page and by
        /// the guest handlers that switch the camera region on and off.
        /// </summary>
        private CameraRegionSettingPageViewModel cameraRegionSettingPageViewModel;
        #endregion

        #region Properties

        /// <summary>
        /// Handles guest invitations and the guest connection; its events are subscribed in the
        /// constructor and unsubscribed in DoDispose.
        /// </summary>
        public TrainingTeacherChatLiveManager TeacherChatLiveManager { get; set; }

        public TrainingMember SelectedGuestMember
        {
            get { return this._selectedGuestMember; }
            // Only a changed value does anything. A non-null guest raises the change, sends the
            // invitation through OnInviteMember and sets IsCalling. Null only clears IsCalling;
            // cancelling the call on the chat manager is left to OnCancelLiveTalking.
            set
            {
                if (this._selectedGuestMember != value)
                {
                    this._selectedGuestMember = value;
                    this.OnPropertyChanged(() => this.SelectedGuestMember);

                    //invite guest
                    if (value != null)
                    {
                        TeacherChatLiveManager.OnInviteMember(value);
                        this.IsCalling = true;
                        return;
                    }

                    this.IsCalling = false;
                }
            }
        }

        public bool IsGuestOpen
        {
            get { return _isGuestOpen; }
            set
            {
                _isGuestOpen = value;
                OnPropertyChanged(() => IsGuestOpen);
            }
        }

        /// <summary>
        /// Guests of the current course, refilled by SetTeacherChatLiveViewModel; its count decides
        /// whether the guest-list button is shown.
        /// </summary>
        public ObservableCollection<TrainingMember> TrainingGuestMembers { get; }

        public ButtonCommand StartLiveCommand { get; }

        public ButtonCommand EndLiveCommand { get; }

        public ButtonCommand CancelCommand { get; set; }

        public ButtonCommand OpenGuestList { get; set; }

        #endregion
        /// <summary>
        /// Fetched from AppManager in the constructor and kept so the ConnectionReplacing handler
        /// can be detached in DoDispose.
        /// </summary>
        readonly IvCloudClientManager _vCloudClientManager;
        public TeacherCourseLivePageViewModel()
        {
            this.TeacherChatLiveManager = new TrainingTeacherChatLiveManager();

            this.TrainingGuestMembers = new ObservableCollection<TrainingMember>();
            _vCloudClientManager = Alsaren.vCloud.Common.Client.Managers.AppManager.Instance.GetManager<IvCloudClientManager>();
            _vCloudClientManager.ConnectionReplacing += OnConnectionReplacing;

            // Stays disabled until DoAfterPushAppStarted enables it, so a course cannot be started
            // before the push app is running.
            this.StartLiveCommand = new ButtonCommand(this.OnStartLive, "StartLive")
            {
                IsEnabled = false
            };
            // End live and the guest list stay hidden until SetButtonVisibleStatus sees a started
            // course.
            this.EndLiveCommand = new ButtonCommand(this.OnFinishCourse, "EndLive")
            {
                IsVisible = false
            };

            this.OpenGuestList = new ButtonCommand(this.OnOpenGuestList, "ConnectingGuest")
            {
                IsVisible = false
            };

            this.CancelCommand = new ButtonCommand(this.OnCancelLiveTalking, "Cancel");

            this.TeacherChatLiveManager.CurrentClientStartPull += this.OnCurrentClientStartPull;
            this.TeacherChatLiveManager.CurrentClientStartPush += this.OnCurrentClientStartPush;
            this.TeacherChatLiveManager.Disconnected += this.OnDisconnectGuest;
            this.TeacherChatLiveManager.TrainingGuestReject += this.OnTrainingGuestReject;

            // The page opens with a waiting description, which is a translated text key.
            base.Description = TranslateHelper.Translate("WaitingForCourseAccepting");

            this.cameraRegionSettingPageViewModel = new CameraRegionSettingPageViewModel();
        }

        /// <summary>
        /// IsEnabled is bound UI state, so it is set through the main dispatcher whatever thread
        /// raises this callback.
        /// </summary>
        protected override void DoAfterPushAppStarted()
        {
            PlatformManager.MainDispatcher.Invoke(() => { this.StartLiveCommand.IsEnabled = true; });
        }

        protected override void OnDisConnection(object obj)
        {
            this.TeacherChatLiveManager.DisconnectCom();
        }
        /// <summary>
        /// Clearing the selection first also resets IsCalling; the chat manager is then told to
        /// cancel the pending call.
        /// </summary>
        private void OnCancelLiveTalking(object obj)
        {
            this.SelectedGuestMember = null;
            this.TeacherChatLiveManager.CancelLiveTalking();
        }

        private void OnOpenGuestList(object obj)
        {
        }

        /// <summary>
        /// Resets per-visit state after the base setup: start is disabled again, no guest stream
        /// counts as pulled, and camera availability is read again from TeacherLive.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this.StartLiveCommand.IsEnabled = false;
            this.IsPullCurrent = false;
            this.StartLiveCommand.IsVisible = true;
            this.OpenGuestList.IsVisible = false;

            this.CameraAvailable = TrainingManager.TeacherLive.CheckCameraAvailable();
        }

        /// <summary>
        /// Empties the list and then fetches the current course's guests, so CurrentCourse must be
        /// set. A null result leaves the list empty. Items are added on the UI thread; each is cast
        /// to AccountDetail, so any other item type throws InvalidCastException inside the
        /// dispatcher call.
        /// </summary>
        public async void SetTeacherChatLiveViewModel()
        {
            if(this.TrainingGuestMembers?.Count > 0)
            {
                this.TrainingGuestMembers.Clear();
            }
            var userList = await TrainingManager.FindCourseGuestAsync(TrainingManager.TeacherLive.CurrentCourse.Id);
            if (userList == null)
            {
                return;
            }

            PlatformManager.MainDispatcher.Invoke(() =>
            {
                foreach (object obj in userList)
                {
                    TrainingMember trainingMember = new TrainingMember();

                    AccountDetail accountDetail = (AccountDetail)obj;
                    trainingMember.MemberId = accountDetail.Id;
                    trainingMember.MemberSmallAvatar = accountDetail.SmallAvatar;
                    trainingMember.MemberName = accountDetail.Name;
                    // Every guest is given the Teacher chatting role.
                    trainingMember.TrainningRoleTypeInChatting = TrainningRoleTypeInChatting.Teacher;

                    this.TrainingGuestMembers.Add(trainingMember);
                }
            });
        }

        /// <summary>
        /// Start shows only before the course starts, while share screen and end live show only
        /// after it. The guest-list button shows only when at least one guest was loaded; an empty
        /// list hides it.
        /// </summary>
        protected override void SetButtonVisibleStatus()
        {
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                this.StartLiveCommand.IsVisible = !this.IsCourseStarted;
                this.ShareScreenCommand.IsVisible = this.IsCourseStarted;
                if (this.TrainingGuestMembers?.Count > 0)
                {
                    this.OpenGuestList.IsVisible = true;
                }
                else
                {
                    this.OpenGuestList.IsVisible = false;
                }
                this.EndLiveCommand.IsVisible = this.IsCourseStarted;
            });
        }

        private void OnStartLive(object args)
        {
            this.StartCourse();
        }

        private async void StartCourse()
        {
            try
            {
                // Both pull and push channels are requested. Any result code other than Success
                // leaves the course unstarted and shows nothing.
                var result = await TrainingManager.TeacherLive.StartCourseAsync(ChannelDescription.PullAndPush);
                if (result.Result == (int)CourseResult.Success)
                {
                    PlatformManager.DeviceManager.EliminateNoise();
                    this.IsCourseStarted = true;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Start course {TrainingManager.TeacherLive.CurrentCourse?.Id} error {ex}");
            }
            finally
            {
                // IsBusy is cleared even when the start call throws; the exception is only logged.
                this.IsBusy = false;
            }
        }

        private void LeaveCourse()
        {
            // While a guest stream is pulled, the guest connection is dropped first. If
            // DisconnectCom returns false, leaving stops before any confirmation is shown.
            if (this.IsPullCurrent && !this.TeacherChatLiveManager.DisconnectCom())
            {
                return;
            }
            // The course is left only when the user confirms with OK; Cancel keeps the page and
            // course as they are.
            var confirmResult = UiManager.ShowMessageBox("Warning", $"LeaveCourseWindowMsg", MessageBoxButtonEnum.OKCancel, UiManager.GetCachedPage(typeof(ITeacherCourseLivePageViewModel)));
            if (confirmResult == MessageBoxResult.OK)
            {
                this.LeaveLiveCourse();
            }
        }

        private void LeaveLiveCourse()
        {
            try
            {
                this.IsBusy = true;
                Logger.WriteLineInfo($"TeacherCourseLivePageViewModel LeaveLiveCourse Start");
                // The leave call starts here, and a worker thread waits for it before clearing
                // CurrentCourse. The page closes right away, and leave failures are logged on
                // that worker thread.
                var leaveTask = TrainingManager.TeacherLeaveCourseAsync();
                Task.Run(async () =>
                {
                    try
                    {
                        await leaveTask;
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Leave course error {ex}");
                    }
                    TrainingManager.TeacherLive.CurrentCourse = null;
                });
                Logger.WriteLineInfo($"TeacherCourseLivePageViewModel LeaveLiveCourse end");
                // An outstanding invitation is cancelled before the page is closed.
                if (this.IsCalling)
                {
                    this.OnCancelLiveTalking(null);
                }
                // Calls the base close rather than this class's override, which would route a
                // course in progress back into LeaveCourse.
                base.OnClosedRequest();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Leave course {TrainingManager.TeacherLive.CurrentCourse?.Id} error {ex}");
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        /// <summary>
        ///     OnFinishCourse.
        /// </summary>
        /// <param name="args"></param>
        private async void OnFinishCourse(object args)
        {
            try
            {
                // Same guard as LeaveCourse: a failed DisconnectCom aborts finishing before the
                // confirmation dialog.
                if (this.IsPullCurrent && !this.TeacherChatLiveManager.DisconnectCom())
                {
                    return;
                }
                this.IsBusy = true;
                var confirmResult = UiManager.ShowMessageBox("Warning", $"CloseCourseWindowMsg", MessageBoxButtonEnum.OKCancel, UiManager.GetCachedPage(typeof(ITeacherCourseLivePageViewModel)));
                if (confirmResult == MessageBoxResult.OK)
                {
                    // The course is finished on the server only after OK. The page closes only on
                    // Success; any other result keeps it open.
                    var result = await TrainingManager.TeacherLive.FinishCourseAsync(TrainingManager.TeacherLive.CurrentCourse.Id);
                    if (result == CourseResult.Success)
                    {
                        Logger.WriteLineInfo($"Start Close CoursePage.");
                        if (this.IsCalling)
                        {
                            this.OnCancelLiveTalking(null);
                        }
                        base.OnClosedRequest();
                        Logger.WriteLineInfo($"End Close CoursePage.");
                    }
                    else
                    {
                        // Fail maps to the FinishCourseFailed text key; any other non-success
                        // result is shown by its enum name.
                        UiManager.ShowHintMessage(result == CourseResult.Fail ? "FinishCourseFailed" : result.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Finish course {TrainingManager.TeacherLive.CurrentCourse?.Id} error {ex}");
            }
            finally
            {
                Logger.WriteLineInfo($"Finish CoursePage finally.");
                this.IsBusy = false;
            }
        }

        /// <summary>
        /// Runs when the invited guest's stream is ready. The guest's name is read into the
        /// guest-list button label before SelectedGuestMember is cleared, and clearing it also
        /// resets IsCalling. The guest frame is then pulled at the chat manager's guest width and
        /// height, and the disconnect button, backgrounds and camera region are switched on.
        /// </summary>
        private void OnCurrentClientStartPull(string GuestTrainningPullUrl)
        {
            this.TeacherStartPull();
            this.OpenGuestList.Description = this.TeacherChatLiveManager.LimitMemberNameLength(this.SelectedGuestMember.MemberName);
            this.SelectedGuestMember = null;
            TrainingManager.TeacherLive.StartPullGuestFrame(GuestTrainningPullUrl, this.TeacherChatLiveManager.GuestTrainingWidth, this.TeacherChatLiveManager.GuestTrainingHeight);
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                //open the Display the backtround and turn on camera
                this.DisconCommand.IsVisible = true;
                // Touches the first and last background settings; with a single entry both calls
                // act on the same one.
                this.backgroundSettingPageViewModel?.BackgroundSettings.FirstOrDefault().SetBackBroundImage(true);
                this.backgroundSettingPageViewModel?.BackgroundSettings.LastOrDefault().SetBackBroundImage(true);
                this.cameraRegionSettingPageViewModel.SetCameraRegion(true);
            });
        }

        /// <summary>
        /// Runs when the teacher pushes again. It stops the guest frame and then turns the active
        /// share mode off and back on, but back on only if a camera is available now. Terminal
        /// sharing is checked first; screen sharing is handled only when terminal sharing was off.
        /// </summary>
        private void OnCurrentClientStartPush()
        {
            TrainingManager.TeacherLive.StopPullGuestFrame();
            if (this.IsShareTerminal)
            {
                this.IsShareTerminal = false;
                this.IsShareTerminal = TrainingManager.TeacherLive.CheckCameraAvailable();
                return;
            }

            if (this.IsShareScreen)
            {
                this.IsShareScreen = false;
                this.IsShareScreen = TrainingManager.TeacherLive.CheckCameraAvailable();
            }
        }
        /// <summary>
        /// Leaves the course, clears CurrentCourse on a worker thread, and after that finishes
        /// requests the base close.
        /// </summary>
        private async void OnConnectionReplacing(object sender, EventArgs e)
        {
            LeaveLiveCourse();
            await Task.Run(() =>
            {
                TrainingManager.TeacherLive.CurrentCourse = null;
            });
            base.OnClosedRequest();
        }
        /// <summary>
        /// Clearing the selection after a rejection also resets IsCalling.
        /// </summary>
        private void OnTrainingGuestReject()
        {
            this.SelectedGuestMember = null;
        }

        private void OnDisconnectGuest()
        {
            // The pulled-stream state is undone only if a guest stream was being pulled. Camera
            // sharing is switched off and back on, and the big view is removed.
            if (this.IsPullCurrent)
            {
                this.IsShareCamera = false;
                this.IsPullCurrent = false;
                this.IsBigViewAvailable = false;
                this.IsShareCamera = true;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    //don't Display the backtround and turn off camera
                    this.ShareScreenCommand.IsVisible = true;
                    // Restores the default guest-button label that the pull handler replaced with
                    // the guest's name.
                    this.OpenGuestList.Description = "ConnectingGuest";
                    this.DisconCommand.IsVisible = false;
                    this.backgroundSettingPageViewModel?.BackgroundSettings.FirstOrDefault().SetBackBroundImage(false);
                    this.backgroundSettingPageViewModel?.BackgroundSettings.LastOrDefault().SetBackBroundImage(false);
                    this.cameraRegionSettingPageViewModel.SetCameraRegion(false);
                });

               // Stops the guest frame after the UI has been restored.
               TrainingManager.TeacherLive.StopPullGuestFrame();
            }

            // The selection is cleared in every case, which also resets IsCalling.
            this.SelectedGuestMember = null;
        }

        /// <summary>
        ///     OnShowImageSetting.
        /// </summary>
        /// <param name="obj"></param>
        protected override void OnShowImageSetting(object obj)
        {
            // A new background settings model each time; the guest handlers act on the most
            // recently opened one.
            this.backgroundSettingPageViewModel = new BackgroundSettingPageViewModel();
            UiManager.ShowPage<IBackgroundSettingPageViewModel>(this.backgroundSettingPageViewModel, false, true);
        }

        /// <summary>
        ///     OnShowCameraRegionSetting.
        /// </summary>
        /// <param name="obj"></param>
        protected override void OnShowCameraRegionSetting(object obj)
        {
            UiManager.ShowPage<ICameraRegionSettingPageViewModel>(this.cameraRegionSettingPageViewModel, false, true);
        }

        protected override void OnShowDeviceSetting(object args)
        {
            var teacherConfigPageViewModel = new TeacherConfigPageViewModel(false);
            teacherConfigPageViewModel.CameraChanged += this.OnCameraChanged;
            // The device-setting index is parsed from the command argument's text, so a
            // non-numeric argument throws FormatException.
            teacherConfigPageViewModel.SelectedSettingViewModel =
                teacherConfigPageViewModel.DeviceSettings[int.Parse(args.ToString())];
            UiManager.ShowPage<ITeacherConfigPageViewModel>(teacherConfigPageViewModel, false, true);
        }

        void OnCameraChanged(object sender, EventArgs e)
        {
            // The camera counts as available only when a device is present, camera sharing is on
            // and terminal sharing is off.
            this.CameraAvailable = TrainingManager.TeacherLive.CheckCameraAvailable() && this.IsShareCamera && !this.IsShareTerminal;
        }
        protected override void OnClosedRequest()
        {
            // With no current course nothing happens and the page stays open. A course not in the
            // Doing state closes at once; one in progress goes through LeaveCourse and its
            // confirmation.
            try
            {
                if (this.TrainingManager.TeacherLive?.CurrentCourse == null)
                {
                    return;
                }
                if (TrainingManager.TeacherLive?.CurrentCourse?.State != CourseState.Doing)
                {
                    base.OnClosedRequest();
                }
                else
                {
                    this.LeaveCourse();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnClosedRequest LeaveCourse. {ex}");
            }
        }

        /// <summary>
        /// The teacher's own sharing modes are turned off on the UI thread, and any screen share is
        /// stopped, before the page is marked as pulling the guest. IsPullCurrent then gates
        /// LeaveCourse, OnFinishCourse, IsShareCourse and OnDisconnectGuest.
        /// </summary>
        private void TeacherStartPull()
        {
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                this.IsShareTerminal = false;
                this.IsShareCamera = false;
                this.ShareScreenCommand.IsVisible = false;
                if (this.IsShareScreen)
                {
                    // ReSharper disable once PossibleNullReferenceException
                    this.StopShareScreenCommand.Execute(null);
                }
            });
            this.IsGuestOpen = false;
            this.IsBigViewAvailable = true;
            this.IsPullCurrent = true;
        }

        /// <summary>
        /// With no guest stream pulled, sharing is always allowed. While one is pulled, the user
        /// must confirm with OK; the teacher then starts pushing again and the pull flags are
        /// cleared, while Cancel returns false.
        /// </summary>
        protected override bool IsShareCourse()
        {
            if (this.IsPullCurrent)
            {
                if (UiManager.ShowMessageBox("Warning", "PlayCoursePush", MessageBoxButtonEnum.OKCancel, UiManager.GetCachedPage(typeof(ITeacherCourseLivePageViewModel))) != MessageBoxResult.OK)
                    return false;
                TrainingManager.TrainingChatRoom.CurrentRoleStartPush(TrainningRoleTypeInChatting.Teacher);
                this.IsShareCamera = false;
                this.IsPullCurrent = false;
            }
            return true;
        }

        protected override void OnCurrentCourseChanged()
        {
            // 判断是否是当前课程的老师
            if (this.CurrentCourse != null && this.CurrentCourse.MyCourseRole == CourseRole.Teacher)
            {
                // This handler is added each time the teacher's course changes and is removed when
                // the course changes again or the page is disposed.
                this.TrainingManager.CourseDetailUpdated += this.OnCourseDetailUpdated;
                // The title and chat area are set only when the user is the course's teacher;
                // other roles leave the page unchanged.
                this.Title = this.CurrentCourse.Name;
                // Marks the teacher's screen as live.
                this.TrainingManager.TeacherLive.Screen.IsLive = true;
                this.SetChatArea(this.CurrentCourse, this.TeacherChatLiveManager);
            }
        }

        protected override void DoDispose()
        {
            // Leaves the course first, then runs the base dispose, then disposes the chat manager
            // and detaches the event handlers.
            LeaveLiveCourse();
            base.DoDispose();
            this.TeacherChatLiveManager?.Dispose();
            _vCloudClientManager.ConnectionReplacing -= OnConnectionReplacing;
            this.TeacherChatLiveManager.CurrentClientStartPull -= this.OnCurrentClientStartPull;
            this.TeacherChatLiveManager.CurrentClientStartPush -= this.OnCurrentClientStartPush;
            this.TeacherChatLiveManager.Disconnected -= this.OnDisconnectGuest;
        }
    }
}
