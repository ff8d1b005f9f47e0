/*
 * Drives the page a guest sees in a training course: it starts by watching the shared student
 * screen (pull mode) and can switch to pushing its own stream after accepting a live chat
 * invitation. The training guest chat manager raises events for an incoming invitation, its
 * acceptance, the switch to push or back to pull, and a disconnect. The handlers here update the
 * page state and point the teacher and student live sessions at the right stream. IsPullCurrent
 * records which mode is active and guards the switches. Course state and teacher presence updates
 * toggle the big screen view and close the page when the course ends.
 */
using System;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.ViewModels;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;
using TrainningRoleTypeInChatting = Alsaren.vCloud.Protocol.Infrastructures.TrainningRoleTypeInChatting;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    public class GuestCourseLivePageViewModel : AbstractCourseTeacherPageViewModel, IGuestCourseLivePageViewModel
    {
        #region 相关属性和字段
        /// <summary>
        /// Raised at the end of DisconnectGuest, once the page has returned to pull mode and the
        /// chat controls are hidden.
        /// </summary>
        public event Action Disconnect;
        /// <summary>
        /// Passed to AcceptLiveTalking when the guest accepts a chat; they stay 0 unless a caller
        /// sets them before accepting.
        /// </summary>
        public int ScreenWidth { get; set; }

        public int ScreenHeight { get; set; }

        private string _courseStateMessage;

        private bool _settingVisible;

        private string _displayName;

        private byte[] _smallAvatar;

        public string CourseStateMessage
        {
            get { return _courseStateMessage; }
            set
            {
                if (_courseStateMessage != value)
                {
                    _courseStateMessage = value;
                    OnPropertyChanged(nameof(CourseStateMessage));
                }
            }
        }

        public ButtonCommand RejectCommand { get; set; }

        public ButtonCommand AcceptCommand { get; set; }

        public TrainingGuestChatLiveManager GuestChatLiveManager { get; set; }

        public bool SettingVisible
        {
            get { return _settingVisible; }
            set
            {
                if (_settingVisible != value)
                {
                    _settingVisible = value;
                    OnPropertyChanged(() => SettingVisible);
                }
            }
        }

        
        /// <summary>
        /// Falls back to the default user avatar when no image or an empty array is stored, so a
        /// contact without an avatar still shows one. The setter compares array references, not
        /// contents.
        /// </summary>
        public byte[] SmallAvatar
        {
            get
            {
                if (_smallAvatar != null && _smallAvatar.Length > 0)
                    return _smallAvatar;
                else
                    return LoadImageHelper.LoadDefaultUserAvatar();
            }
            set
            {
                if (_smallAvatar != value)
                {
                    _smallAvatar = value;
                    OnPropertyChanged(() => SmallAvatar);
                }
            }
        }
           
        public string Name
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    OnPropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// Wraps the student live screen. It becomes the big view when the teacher is online and
        /// the course screen channel is active, and it is disposed with the page.
        /// </summary>
        private readonly LiveViewModel _screenLiveViewModel;
        private readonly IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Set only once the background setting page has been opened; until then the null checks
        /// skip the background resets on push and disconnect.
        /// </summary>
        private BackgroundSettingPageViewModel backgroundSettingPageViewModel;
        #endregion
        #region 构造函数

        /// <summary>
        /// Handlers are wired before Initialize, so the page starts in pull mode with sharing
        /// hidden. DoDispose removes some of these handlers again.
        /// </summary>
        public GuestCourseLivePageViewModel()
        {
            _screenLiveViewModel = new LiveViewModel(TrainingManager.StudentLive.Screen)
            {
                Description = Screen
            };
            

            GuestChatLiveManager = new TrainingGuestChatLiveManager();
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _vCloudClientManager.ConnectionReplacing += OnConnectionReplacing;

            RejectCommand = new ButtonCommand(OnRejectLiveTalking, "Reject");
            AcceptCommand = new ButtonCommand(OnAcceptLiveTalking, "Accept");
            GuestChatLiveManager.GuestAcceptingTraingChat += OnTrainingChatLiveAccepted;
            GuestChatLiveManager.CurrentClientStartPull += OnCurrentClientStartPull;
            GuestChatLiveManager.CurrentClientStartPush += OnCurrentClientStartPush;
            GuestChatLiveManager.Disconnected += DisconnectGuest;
            GuestChatLiveManager.TrainingChatLiveArrived += OnTrainingChatLiveArrived;

            Description = "InviteCourse";
            Initialize();
        }
       
        /// <summary>
        /// Acts only while the guest is pushing. It hangs up the chat and starts stopping the guest
        /// course without awaiting it. It then clears both live course references on a worker
        /// thread before the page closes. In pull mode nothing happens.
        /// </summary>
        private async void OnConnectionReplacing(object sender, EventArgs e)
        { 
            if (!IsPullCurrent)
            {
                GuestChatLiveManager.TrainingChatHangup();
                TrainingManager.TeacherLive.StopGuestCourseAsync();
                await Task.Run(() =>
                {
                    TrainingManager.TeacherLive.CurrentCourse = null;
                    TrainingManager.StudentLive.CurrentCourse = null;
                });
                // Calls the base close directly, so the LeaveLiveCourse path in this class's
                // override, with its disconnect check, is not run.
                base.OnClosedRequest();
            }
        }

        /// <summary>
        /// The guest starts as a viewer: pulling, camera unavailable, and the share screen button
        /// hidden until OnTrainingChatLiveAccepted shows it.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            IsPullCurrent = true;
            CameraAvailable = false;
            ShareScreenCommand.IsVisible = false;
        }

        /// <summary>
        /// The contact is looked up by the inviter id. If none matches, Name and SmallAvatar become
        /// null and the default avatar shows. IsCalling marks the ringing state that Accept, Reject
        /// and LeaveLiveCourse clear.
        /// </summary>
        private void OnTrainingChatLiveArrived(string id)
        {
          
            var address =
                AppManager.Instance.GetManager<IContactsManager>()
                    .ContactsAddresses.FirstOrDefault(x => x.Id == id);
            Name = address?.DisplayName;
            SmallAvatar = address?.SmallAvatar;
            IsCalling = true;
        }

        /// <summary>
        /// Shows the disconnect button through the main dispatcher, then passes the current
        /// ScreenWidth and ScreenHeight to the chat manager.
        /// </summary>
        private void OnAcceptLiveTalking(object obj)
        {
            IsCalling = false;
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                DisconCommand.IsVisible = true;
            });

            GuestChatLiveManager.AcceptLiveTalking(ScreenWidth, ScreenHeight);
        }

        private void OnRejectLiveTalking(object obj)
        {
            IsCalling = false;
            GuestChatLiveManager.RejectLiveTalking();
        }
      
        /// <summary>
        /// The disconnect button only asks the chat manager to end the chat. The page reset itself
        /// is done by DisconnectGuest when the manager raises Disconnected.
        /// </summary>
        protected override void OnDisConnection(object obj)
        {
            GuestChatLiveManager.DisconnectCom();
        }

        /// <summary>
        /// Reverts from push to pull. It switches audio mode back on, stops the guest course, plays
        /// the student screen again, marks the teacher screen as not live, and stops all sharing.
        /// IsPullCurrent is set last, and the guard makes a call in pull mode do nothing.
        /// </summary>
        private void OnCurrentClientStartPull()
        {
            if (!IsPullCurrent)
            {
                TrainingManager.TeacherLive.SetAudioMode(true);
                TrainingManager.TeacherLive.StopGuestCourseAsync();
                TrainingManager.StudentLive.Screen.Play();
                TrainingManager.TeacherLive.Screen.IsLive = false;
                IsBigViewAvailable = false;
                // BigLiveViewModel stays null until a course start or OnCurrentCourseChanged
                // assigns it, and a Stoping state sets it back to null.
                if (BigLiveViewModel != null)
                {
                    BigLiveViewModel.IsLive = true;
                }


    
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    IsShareTerminal = false;
                    IsShareCamera = false;
                    if (IsShareScreen)
                    {
                        StopShareScreenCommand.Execute(null);
                    }
                });

                StopShareScreenCommand.Execute(null);
                IsPullCurrent = true;
            }
        }
        
        /// <summary>
        /// Runs when the chat manager reports a disconnect. It returns to pull mode first, then
        /// hides the share and disconnect buttons and restores both background settings. Next it
        /// clears the setting and calling flags, and finally raises Disconnect. Any exception is
        /// logged instead of reaching the manager.
        /// </summary>
        private void DisconnectGuest()
        {
           
            try
            {
                OnCurrentClientStartPull();
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    ShareScreenCommand.IsVisible = false;
                    DisconCommand.IsVisible = false;
                   backgroundSettingPageViewModel?.BackgroundSettings.FirstOrDefault()?.SetBackBroundImage(true);
                   backgroundSettingPageViewModel?.BackgroundSettings.LastOrDefault()?.SetBackBroundImage(true);
                });
                SettingVisible = false;
                IsCalling = false;
                Disconnect.Invoke();
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Error happend while guest disconnect {0}", e));
            }
        }

        /// <summary>
        /// Only a course provider starts the guest course here. IsShareCamera is cleared before it
        /// is set from the camera check, so a true result is written after a false value instead of
        /// repeating true.
        /// </summary>
        protected override void OnPushAppStarted(object sender, EventArgs e)
        {
            if (TrainingManager.TrainingChatRoom.CurrentCourse.MyCourseRole ==
                Protocol.Infrastructures.CourseRole.Provider)
            {
                TrainingManager.TeacherLive.StartGuestCourseAsync();
                if (IsShareCamera)
                {
                    IsShareCamera = false;
                }
                IsShareCamera = TrainingManager.TeacherLive.CheckCameraAvailable();
            }
        }

        /// <summary>
        /// Makes the setting panel visible, which LeaveLiveCourse later reads as a chat in
        /// progress, and shows the share screen button on the main dispatcher.
        /// </summary>
        private void OnTrainingChatLiveAccepted()
        {
            SettingVisible = true;
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                ShareScreenCommand.IsVisible = true;
            });
        }

        /// <summary>
        /// Leaving pull mode first means OnCurrentClientStartPull and OnConnectionReplacing will
        /// run their push-side cleanup later. The background images are switched off before the
        /// push starts.
        /// </summary>
        private void OnCurrentClientStartPush(string e)
        {
            IsPullCurrent = false;
            backgroundSettingPageViewModel?.BackgroundSettings.FirstOrDefault().SetBackBroundImage(false);
            backgroundSettingPageViewModel?.BackgroundSettings.LastOrDefault().SetBackBroundImage(false);
            StartPush(e);
        }

        /// <summary>
        /// Stops the local student screen, then replaces the course screen channel with one that
        /// passes the push url as both url arguments. The new channel keeps the old id, description
        /// and active flag. That course is handed to the teacher live session, and IsBusy is
        /// cleared in finally whether or not this fails.
        /// </summary>
        private void StartPush(string guestTrainingPushUrl)
        {
            try
            {
                TrainingManager.StudentLive.Screen.Stop();
                TrainingManager.TeacherLive.SetAudioMode(false);
                var channel = new Managers.Interfaces.Data.Training.ChannelInfo(CurrentCourse.ScreenChannel.ChannelId,
                    guestTrainingPushUrl, guestTrainingPushUrl, CurrentCourse.ScreenChannel.Description, CurrentCourse.ScreenChannel.IsActive);
                CurrentCourse.ScreenChannel = channel;
                TrainingManager.TeacherLive.Screen.LiveUrl = guestTrainingPushUrl;
                TrainingManager.TeacherLive.CurrentCourse = CurrentCourse;
                TrainingManager.TeacherLive.Screen.IsLive = true;
                
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Start course {0} error {1}",TrainingManager.TeacherLive.CurrentCourse?.Id,e));
            }
            finally
            {
                IsBusy = false;
            }
          
        }
        /// <summary>
        /// In pull mode this asks for confirmation before sharing, and Cancel returns false with
        /// nothing changed. On OK the chat room is told the guest pushes in the teacher role, and
        /// pull mode ends. When the guest is already pushing, it returns true without a prompt.
        /// </summary>
        protected override bool IsShareCourse()
        {
            if (IsPullCurrent)
            {
                var result = UiManager.ShowMessageBox("Warning", "PlayCoursePush", MessageBoxButtonEnum.OKCancel,
                  UiManager.GetCachedPage(typeof(IGuestCourseLivePageViewModel)));

                if (result != MessageBoxResult.OK)
                    return false;

                TrainingManager.TrainingChatRoom.CurrentRoleStartPush(TrainningRoleTypeInChatting.Teacher);
                IsPullCurrent = false;
                IsShareCamera = false;
                Logger.WriteLineInfo(typeof(GuestCourseLivePageViewModel).Name + ".IsShareCourse: Guest Start Push!!!");
            }

            return true;
        }
        /// <summary>
        /// args carries the device settings tab index as text, and int.Parse throws on non-numeric
        /// text. Camera changes made on that page update CameraAvailable through OnCameraChanged.
        /// </summary>
        protected override void OnShowDeviceSetting(object args)
        {
            var vm = new TeacherConfigPageViewModel(false);
            vm.CameraChanged += OnCameraChanged;
            vm.SelectedSettingViewModel = vm.DeviceSettings[int.Parse(args.ToString())];
            UiManager.ShowPage<IGuestTeacherConfigPageViewModel>(vm, false, true);
        }

        /// <summary>
        /// The camera counts as available only when one is detected, camera sharing is on, and
        /// terminal sharing is off.
        /// </summary>
        private void OnCameraChanged(object sender, EventArgs e)
        {
            CameraAvailable = (TrainingManager.TeacherLive.CheckCameraAvailable() && IsShareCamera && !IsShareTerminal);
        }


        /// <summary>
        /// LeaveLiveCourse handles its own errors. Because it is async void, this method returns
        /// before the course references are cleared and the page is closed.
        /// </summary>
        protected override void OnClosedRequest()
        {
            try
            {
                LeaveLiveCourse();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Guest live page OnClosed error:{e}");
            }
        }
 
        /// <summary>
        /// A new background page is created on each call and kept in the field, so push and
        /// disconnect reset the backgrounds of the most recently opened one.
        /// </summary>
        protected override void OnShowImageSetting(object obj)
        {
            backgroundSettingPageViewModel = new BackgroundSettingPageViewModel();
            UiManager.ShowPage<IGuestBackgroundSettingPageViewModel>(backgroundSettingPageViewModel, false, true);
            
        }

        protected override void OnShowCameraRegionSetting(object obj)
        {
           
            UiManager.ShowPage<IGuestCameraRegionSettingPageViewModel>(new CameraRegionSettingPageViewModel(), false, true);
        }

        /// <summary>
        /// Runs only for a provider role. It subscribes to course detail updates and sets the
        /// title. Then, on the main dispatcher, it builds the chat area and shows the screen as the
        /// big view if the teacher is online and the screen channel is active.
        /// </summary>
        protected override void OnCurrentCourseChanged()
        {
            if (CurrentCourse == null || CurrentCourse.MyCourseRole != Protocol.Infrastructures.CourseRole.Provider)
                return;
            TrainingManager.CourseDetailUpdated += OnCourseDetailUpdated;
            Title = CurrentCourse.Name;

            PlatformManager.MainDispatcher.Invoke(() =>
            {
                Title = CurrentCourse.Name;

                SetChatArea(CurrentCourse, GuestChatLiveManager);
                if (CurrentCourse.TeacherState == TeacherState.Online)
                {
                    if (CurrentCourse.ScreenChannel.IsActive)
                    {
                        BigLiveViewModel = _screenLiveViewModel;
                    }
                }
            });


        }
        /// <summary>
        /// Releases the screen view and chat area, clears both live course references, and detaches
        /// handlers from the chat and client managers before disposing the chat manager. Errors are
        /// logged; the base disposal has already run by then.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            try
            {
                _screenLiveViewModel.Dispose();
                ChatArea?.Dispose();
                TrainingManager.StudentLive.CurrentCourse = null;
                TrainingManager.TeacherLive.CurrentCourse = null;
                GuestChatLiveManager.GuestAcceptingTraingChat -= OnTrainingChatLiveAccepted;
                GuestChatLiveManager.Disconnected -= DisconnectGuest;
                GuestChatLiveManager.CurrentClientStartPull -= OnCurrentClientStartPull;
                _vCloudClientManager.ConnectionReplacing -= OnConnectionReplacing;
                GuestChatLiveManager?.Dispose();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Guest Course DoDispose Error:{e}");
            }

        }

        /// <summary>
        /// Message keys go through TranslateHelper before display. OnCourseDetailUpdated passes
        /// null when no message should be shown.
        /// </summary>
        public void UpdateCourseStateMessage(string message)
        {
            CourseStateMessage = TranslateHelper.Translate(message);
        }



        #endregion
        /// <summary>
        /// If a chat was accepted (SettingVisible), the close is abandoned when DisconnectCom
        /// returns false. A ringing invitation is rejected before leaving. Both course references
        /// are cleared on a worker thread, and the base close runs only after that completes.
        /// </summary>
        private async void LeaveLiveCourse()
        {
            try
            {
                if (SettingVisible && !GuestChatLiveManager.DisconnectCom())
                {
                    return;
                }
                if (IsCalling)
                {
                    IsCalling = false;
                    GuestChatLiveManager.RejectLiveTalking();
                }

                await
                    Task.Run(() =>
                    {
                        TrainingManager.TeacherLive.CurrentCourse = null;
                        TrainingManager.StudentLive.CurrentCourse = null;
                    });
                
                base.OnClosedRequest();
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Leave course {0} error {1}", TrainingManager.StudentLive.CurrentCourse?.Id, e));
            }
        }

        /// <summary>
        /// Handles updates only for the course held by the teacher live session, matched by id.
        /// Items are processed in order. A Start state while the teacher is not online returns
        /// immediately and skips any items after it.
        /// </summary>
        protected override async void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            if (TrainingManager.TeacherLive.CurrentCourse != null && TrainingManager.TeacherLive.CurrentCourse.Id == e.CourseId)
            {
                try
                {
                    var course = TrainingManager.TeacherLive.CurrentCourse;
                    foreach (var item in e.Items)
                    {
                        if (item.CourseDetailItemType == CourseDetailItemType.State)
                        {
                            var subState = item.GetValue<CourseState>();
                            
                            // End closes the page only if it is visible. Sharing flags are reset
                            // at once. Then, on the main dispatcher, the guest confirms the
                            // prompt, the course references are cleared on a worker thread, and
                            // the page closes.
                            if (subState == CourseState.End)
                            {
                                if (IsVisible)
                                {
                                    IsShareCamera = false;
                                    IsShareTerminal = false;
                                    IsShareScreen = false;
                                    CameraIsFullScreen = false;
                                    IsBigViewAvailable = false;
                                    PlatformManager.MainDispatcher.Invoke(async () =>
                                    {
                                        await UiManager.ShowMessageBoxAsync("Prompt", "CourseHasEnded",
                                            MessageBoxButtonEnum.OK,
                                            UiManager.GetCachedPage(typeof(ITeacherCourseLivePageViewModel)));
                                        Logger.WriteLineInfo("Start Close CoursePage.");
                                        await
                                                Task.Run(() =>
                                                {
                                                    Logger.WriteLineInfo("Start Empty CurrentCourse:" +
                                                                         TrainingManager.TeacherLive.CurrentCourse?.Id);
                                                    TrainingManager.TeacherLive.CurrentCourse = null;
                                                    TrainingManager.StudentLive.CurrentCourse = null;
                                                    Logger.WriteLineInfo("End Empty CurrentCourse");
                                                });
                                        Logger.WriteLineInfo("End Close CoursePage.");
                                        base.OnClosedRequest();
                                    });
                                }
                                
                            }
                            
                            if (subState == CourseState.Start)
                            {
                                if (course.TeacherState == TeacherState.Online)
                                {
                                    BigLiveViewModel = _screenLiveViewModel;
                                }
                                else
                                {
                                    return;
                                }
                            }
                            // Stoping removes the big view until a later Start with the teacher
                            // online brings it back.
                            if (subState == CourseState.Stoping)
                            {
                                BigLiveViewModel = null;
                            }
                        }
                        else if (item.CourseDetailItemType == CourseDetailItemType.TeacherState)
                        {
                            // While pulling, the message reads TeacherHasOffline unless the
                            // teacher is online; while pushing, it is always cleared. Each Online
                            // update also records a direct browse of the course on a worker
                            // thread.
                            var state = item.GetValue<TeacherState>();
                            if (IsPullCurrent)
                            {
                                UpdateCourseStateMessage(state == TeacherState.Online ? null : "TeacherHasOffline");
                            }
                            else
                            {
                                UpdateCourseStateMessage(null);
                            }

                            if (state == TeacherState.Online)
                            {
                                await Task.Run(() =>
                                {
                                    TrainingManager.CreateBrowseTrainingRecord(course.Id, TrainingType.Direct);
                                });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"On Course Detail Updated error:{ex}");
                }
            }
        }
    }
}
