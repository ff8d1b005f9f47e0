/*
 * Teacher-side view model for the live course page, built on the shared TeacherLive model from the
 * training manager. It mirrors the model's current course into CurrentCourse. Its course-changing
 * and course-changed overrides detach and attach the device-config and member-collection handlers,
 * reset the UI, and start or stop a one-shot countdown to the scheduled start. The member list is
 * rebuilt only through collection-change events from the manager, which GetCourseMembers, paging
 * and search trigger. Finishing, leaving or closing calls the manager first. Only on success does
 * it clear the model's course on a worker task, then call the base close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.vCloud.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.UI;
using System.Timers;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Schedule.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Schedule.Managers.Data;
using Alsaren.vCloud.Common.Client.Shared.Common.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Parser;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using MessageBoxResult = Alsaren.IUS.Common.Client.Enums.MessageBoxResult;
using vCloud.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Protocol.WebAPI.ResponseModels;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    internal class LiveUsCoursePageViewModel : AbstractCourseLivePageViewModel, ILiveUsCoursePageViewModel
    {
        /// <summary>
        /// One-shot countdown to the scheduled start time. It is null whenever no countdown is
        /// running, and StartCountDown only creates one while it is null.
        /// </summary>
        private Timer _timer;
        private bool _isStart;
        private readonly TeacherLive _model;

        public ButtonCommand FinishCourseCommand { get; }

        public ButtonCommand LeaveCourseCommand { get; }

        public ButtonCommand AdvanceStartCommand { get; }

        /// <summary>
        /// Assigned on the dispatcher when a course becomes current; its setter raises no change
        /// notification.
        /// </summary>
        public bool HasEnded { get; set; }

        public bool IsStarted
        {
            get { return _isStart; }
            set
            {
                if (_isStart != value)
                {
                    _isStart = value;
                    OnPropertyChanged(() => IsStarted);
                }
            }
        }

        public ObservableCollection<LiveUsCourseMemberViewModel> Members { get; private set; }

        public ButtonCommand ForbidSpeakingForAllCommand { get; }

        public ButtonCommand CancelForbidSpeakingForAllCommand { get; }

        public DeviceConfigViewModel DeviceConfigViewModel { get; }

        public ButtonCommand ShowAudioConfigCommand { get; }

        public ButtonCommand ShowCameraConfigCommand { get; }

        public ButtonCommand ShowTerminalConfigCommand { get; }

        public ButtonCommand StartCourseCommand { get; }

        public PrimarySearchBarViewModel SearchViewModel { get; private set; }

        /// <summary>
        /// Stored on the shared TeacherLive model rather than in a field, so the value belongs to
        /// the model, not to this page instance.
        /// </summary>
        public bool EnableNewMessageNote
        {
            get { return _model.EnableNewMessageNote; }
            set
            {
                if (_model.EnableNewMessageNote != value)
                {
                    _model.EnableNewMessageNote = value;
                    OnPropertyChanged(() => EnableNewMessageNote);
                }
            }
        }

        /// <summary>
        /// SpeakerVolume is located by its "SpeakerVolume" description and cast with as, so it is
        /// null if no option matches or the match is another type. StartCourseCommand starts hidden
        /// and is shown again only after a failed start. The model subscription is made last and is
        /// removed in DoDispose.
        /// </summary>
        public LiveUsCoursePageViewModel()
        {
            _model = TrainingManager.TeacherLive;
            PlatformManager.DeviceManager.UpdateTrainingDevices();
            ForbidSpeakingForAllCommand = new ButtonCommand(ForbidSpeakingForAll, "NoSpeakingAll");
            CancelForbidSpeakingForAllCommand = new ButtonCommand(CancelForbidSpeakingForAll, "CancelNoSpeaking");
            Members = new ObservableCollection<LiveUsCourseMemberViewModel>();
            FinishCourseCommand = new ButtonCommand(FinishCourse, "FinishCourse");
            LeaveCourseCommand = new ButtonCommand(LeaveCourse, "LeaveCourse");
            AdvanceStartCommand = new ButtonCommand(StartCourseInAdvance, "StartCourse");
            DeviceConfigViewModel = new DeviceConfigViewModel();
            SpeakerVolume = DeviceConfigViewModel.AudioSettingViewModel.Options.FirstOrDefault(s => s.Description == "SpeakerVolume") as RangeIntOptionViewModel;
            SearchViewModel = new PrimarySearchBarViewModel(OnSearch);
            ShowAudioConfigCommand = new ButtonCommand(ShowAudioConfigPage);
            ShowCameraConfigCommand = new ButtonCommand(ShowCameraConfigPage);
            ShowTerminalConfigCommand = new ButtonCommand(ShowTerminalConfigPage);
            StartCourseCommand = new ButtonCommand(OnStartCourse, "StartCourse")
            {
                IsVisible = false
            };
            // Order matters: StartCourseAsync selects the first entry, the screen live, once a
            // start succeeds.
            Lives = new List<LiveViewModel>
            {
                new LiveViewModel(_model.Screen){Description = "Screen"},
                new LiveViewModel(_model.Camera){Description = "Camera", DisableDescription = "CameraLiveDisableDescription"},
                new LiveViewModel(_model.Terminal){Description = "Terminal", DisableDescription = "TerminalLiveDisableDescription"}
            };
            _model.CurrentCourseChanged += OnCurrentCourseChanged;
        }

        async void FinishCourse(object args)
        {
            await FinishCourseAsync();
        }

        /// <summary>
        /// On success it stops the countdown, swaps the visible buttons and marks the course
        /// HasStartInAdvance, so a later StartCountDown for it creates no timer. On false, nothing
        /// changes.
        /// </summary>
        private async void StartCourseInAdvance(object obj)
        {
            var success = await TrainingManager.StartCourseInAdvance(CurrentCourse.Id);
            if (success)
            {
                StopCountDown();
                FinishCourseCommand.IsVisible = true;
                LeaveCourseCommand.IsVisible = true;
                AdvanceStartCommand.IsVisible = false;
                _model.CurrentCourse.HasStartInAdvance = true;
            }
        }

        /// <summary>
        /// The model's course is cleared on a worker task, and that task is awaited before closing.
        /// UI work in the course-change hooks is marshalled through MainDispatcher.Invoke.
        /// </summary>
        private async void LeaveCourse(object obj)
        {
            try
            {
                var success = await TrainingManager.TeacherLeaveCourseAsync();
                if (success)
                {
                    await Task.Run(() =>
                    {
                        _model.CurrentCourse = null;
                    });
                    // Calls the base close directly, bypassing this class's override and its
                    // started-state check, so no finish prompt appears.
                    base.OnClosedRequest();
                }
                else
                {
                    UiManager.ShowHintMessage("LeaveCourseFail");
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Leave course {_model.CurrentCourse.Id} error {e}");
            }
        }

        /// <summary>
        /// Attached only while a course is current (see the course-changed override), so it is
        /// raised for the active course only.
        /// </summary>
        void OnDeviceConfigFinished(object sender, EventArgs e)
        {
            StartCourseAsync();
        }

        /// <summary>
        /// Copies the model's course into the page and resets the device-config button text to
        /// "Next" for the new course.
        /// </summary>
        void OnCurrentCourseChanged(object sender, EventArgs e)
        {
            CurrentCourse = _model.CurrentCourse;
            DeviceConfigViewModel.NextConfigCommand.Description = "Next";
        }

        void OnStartCourse(object obj)
        {
            StartCourseCommand.IsVisible = false;
            StartCourseAsync();
        }

        /// <summary>
        /// Starts on the desk channel. On Success it runs noise elimination and, on the dispatcher,
        /// selects the first live and marks it live. On Fail it re-shows StartCourseCommand so the
        /// teacher can retry. Any other result changes nothing. IsBusy is cleared in every case,
        /// including after a logged exception.
        /// </summary>
        async void StartCourseAsync()
        {
            try
            {
                var result = await TrainingManager.TeacherLive.StartCourseAsync(ChannelDescription.DeskChannel);
                switch (result.Result)
                {
                    case CourseResult.Success:
                        var screenLive = Lives.FirstOrDefault();
                        if (screenLive != null)
                        {
                            PlatformManager.DeviceManager.EliminateNoise();
                            PlatformManager.MainDispatcher.Invoke(() =>
                            {
                                SelectedLive = screenLive;
                                SelectedLive.IsLive = true;
                            });
                        }
                        break;
                    case CourseResult.Fail:
                        PlatformManager.MainDispatcher.Invoke(() => StartCourseCommand.IsVisible = true);
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start course {_model.CurrentCourse?.Id} error {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Each config page is built over a sub view model of the one shared DeviceConfigViewModel,
        /// so edits there act on the same settings this page holds.
        /// </summary>
        async void ShowAudioConfigPage(object obj)
        {
            DeviceConfigPageViewModel deviceConfigPageViewModel = new DeviceConfigPageViewModel(DeviceConfigViewModel.AudioSettingViewModel);
            await UiManager.ShowPageAsync<IDeviceConfigPageViewModel>(deviceConfigPageViewModel);
        }

        async void ShowCameraConfigPage(object obj)
        {
            DeviceConfigPageViewModel deviceConfigPageViewModel = new DeviceConfigPageViewModel(DeviceConfigViewModel.CameraSettingViewModel);
            await UiManager.ShowPageAsync<IDeviceConfigPageViewModel>(deviceConfigPageViewModel);
        }

        async void ShowTerminalConfigPage(object obj)
        {
            DeviceConfigPageViewModel deviceConfigPageViewModel = new DeviceConfigPageViewModel(DeviceConfigViewModel.TerminalSettingViewModel);
            await UiManager.ShowPageAsync<IDeviceConfigPageViewModel>(deviceConfigPageViewModel);
        }

        /// <summary>
        /// Makes no call when no loaded member is muted. It uses the bulk form (true and an empty
        /// id) for the course's chat table. On success every loaded row is unmuted locally; for
        /// example, three muted rows lead to one call and three flags set to false.
        /// </summary>
        private async void CancelForbidSpeakingForAll(object obj)
        {
            try
            {
                if (Members.Any(m => m.IsNoSpeaking))
                {
                    var result = await TrainingManager.SetStudentStateAsync(_model.CurrentCourse?.ChatTableId, SpeakingState.Normal, true, "");
                    if (result)
                    {
                        UpdateMemberIsNoSpeaking(false);
                    }
                    else
                    {
                        UiManager.ShowHintMessage("CancelNoSpeakingFailed");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Cancel forbid speaking for all error {e}");
            }
        }

        /// <summary>
        /// Mirror of the bulk unmute: it runs only if at least one loaded member is not yet muted,
        /// and on success it mutes all loaded rows.
        /// </summary>
        private async void ForbidSpeakingForAll(object obj)
        {
            try
            {
                if (Members.Any(m => !m.IsNoSpeaking))
                {
                    var result = await TrainingManager.SetStudentStateAsync(_model.CurrentCourse?.ChatTableId, SpeakingState.NoSpeaking, true, "");
                    if (result)
                    {
                        UpdateMemberIsNoSpeaking(true);
                    }
                    else
                    {
                        UiManager.ShowHintMessage("NoSpeakingFailed");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Forbid speaking for all error {e}");
            }
        }

        /// <summary>
        /// Goes through each row's setter, so every Student is updated and a notification is raised
        /// per changed row.
        /// </summary>
        private void UpdateMemberIsNoSpeaking(bool value)
        {
            foreach (var member in Members)
            {
                member.IsNoSpeaking = value;
            }
        }

        private async Task FinishCourseAsync()
        {
            // The box offers Yes, No and Minimized. Yes finishes the course, Minimized only leaves
            // it, and No or any other answer does nothing.
            var msgBoxresult = UiManager.ShowMessageBox("Warning", "CloseCourseWindowMsg", MessageBoxButtonEnum.YesNoMinimized, UiManager.GetCachedPage
                (typeof(ILiveUsCoursePageViewModel)));
            switch (msgBoxresult)
            {
                case MessageBoxResult.Yes:
                    try
                    {
                        IsBusy = true;
                        // _model.CurrentCourse must be non-null here; if it is null, the exception
                        // is logged and the page stays open.
                        var result = await TrainingManager.TeacherLive.FinishCourseAsync(_model.CurrentCourse.Id);
                        if (result == CourseResult.Success)
                        {
                            Logger.WriteLineInfo("Start Close CoursePage.");
                            await Task.Run(() =>
                            {
                                Logger.WriteLineInfo("Start Empty CurrentCourse:" + _model.CurrentCourse?.Id);
                                _model.CurrentCourse = null;
                                Logger.WriteLineInfo("End Empty CurrentCourse");
                            });
                            base.OnClosedRequest();
                            Logger.WriteLineInfo("End Close CoursePage.");
                        }
                        else
                        {
                            // A Fail result shows the "FinishCourseFailed" hint. Any other
                            // non-Success value is shown by its enum name through ToString.
                            UiManager.ShowHintMessage(result == CourseResult.Fail ? "FinishCourseFailed" : result.ToString());
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Finish course {_model.CurrentCourse.Id} error {e}");
                    }
                    finally
                    {
                        Logger.WriteLineInfo("Finish CoursePage finally.");
                        IsBusy = false;
                    }
                    break;
                // Same sequence as LeaveCourse, but wrapped in IsBusy.
                case MessageBoxResult.Minimized:
                    try
                    {
                        IsBusy = true;
                        var success = await TrainingManager.TeacherLeaveCourseAsync();
                        if (success)
                        {
                            await Task.Run(() =>
                            {
                                _model.CurrentCourse = null;
                            });
                            base.OnClosedRequest();
                        }
                        else
                        {
                            UiManager.ShowHintMessage("LeaveCourseFail");
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Leave course {_model.CurrentCourse.Id} error {e}");
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// A course that is not in the Started state is cleared and the page closes at once. A
        /// started course goes through the FinishCourseAsync prompt, which closes only on a
        /// successful finish or leave. A null current course throws here; the exception is logged
        /// and nothing closes.
        /// </summary>
        protected override async void OnClosedRequest()
        {
            try
            {
                if (_model.CurrentCourse.State != CourseState.Started)
                {
                    await Task.Run(() =>
                    {
                        _model.CurrentCourse = null;
                    });
                    base.OnClosedRequest();
                }
                else
                {
                    await FinishCourseAsync();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LiveUsCoursePageViewModel OnClosedRequest ex：{e}");
            }
        }

        /// <summary>
        /// Disposes the lives, the chat area and the device settings, detaches from the model, and
        /// clears both course references. Any exception is logged, so disposal itself does not
        /// throw.
        /// </summary>
        protected override void DoDispose()
        {
            try
            {
                CurrentCourse = null;
                foreach (var item in Lives)
                {
                    item.Dispose();
                }
                ChatArea?.Dispose();
                DeviceConfigViewModel.Dispose();
                _model.CurrentCourseChanged -= OnCurrentCourseChanged;
                _model.CurrentCourse = null;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LiveUsCoursePageViewModel DoDispose ex：{e}");
            }
        }

        /// <summary>
        /// Clears the list first, then asks the manager to fetch with the current search text. Rows
        /// come back through OnMembersCollectionChanged, not from the awaited call.
        /// </summary>
        public async void GetCourseMembers()
        {
            try
            {
                IsBusy = true;
                Members.Clear();
                await TrainingManager.GetCourseMembersByTeacherAsync(_model.CurrentCourse.Id, SearchViewModel.SearchBarText);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get course {_model.CurrentCourse.Id} mebmers error {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Does not clear, so the next batch is appended through the same event; a student already
        /// listed is skipped by Id there.
        /// </summary>
        public async void GetMoreCourseMembers()
        {
            try
            {
                IsBusy = true;
                await TrainingManager.GetMoreCourseMembersByTeacherAsync(_model.CurrentCourse.Id, SearchViewModel.SearchBarText);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get more course {_model.CurrentCourse.Id} mebmers error {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Removals are applied before additions, and both are matched by StudentId. For example,
        /// removed {A} with added {A, B} drops A's row, then builds a fresh row for A and a new one
        /// for B. An added student whose row already exists keeps that row and its flags.
        /// </summary>
        void OnMembersCollectionChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<Student> e)
        {
            try
            {
                foreach (var removedItem in e.RemovedItems)
                {
                    var model = Members.FirstOrDefault(m => m.Id == removedItem.StudentId);
                    if (model != null)
                    {
                        Members.Remove(model);
                    }
                }
                foreach (var addedItem in e.AddedItems)
                {
                    var original = Members.FirstOrDefault(m => m.Id == addedItem.StudentId);
                    if (original == null)
                    {
                        Members.Add(new LiveUsCourseMemberViewModel(addedItem, _model.CurrentCourse.Id, _model.CurrentCourse.ChatTableId));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Course {_model.CurrentCourse.Id} members collection updated error {ex}");
            }
        }

        /// <summary>
        /// Same fetch as GetCourseMembers but without clearing first; existing rows leave only when
        /// the manager reports them removed.
        /// </summary>
        private async void OnSearch()
        {
            try
            {
                IsBusy = true;
                string keyword = SearchViewModel.SearchBarText;
                await TrainingManager.GetCourseMembersByTeacherAsync(_model.CurrentCourse.Id, keyword);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Search course {_model.CurrentCourse.Id} members error {e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Paired with the changing override below: each subscription here is removed there.
        /// Without that pairing, handlers would pile up as courses switch. Title, HasEnded and the
        /// chat area are set on the UI thread.
        /// </summary>
        protected override void OnCurrentCourseChanged()
        {
            if (CurrentCourse != null)
            {
                StartCountDown(CurrentCourse);
                TrainingManager.TeacherLive.DeviceConfigFinished += OnDeviceConfigFinished;
                TrainingManager.OnMembersCollectionChanged += OnMembersCollectionChanged;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    Title = CurrentCourse.Name;
                    HasEnded = CurrentCourse.State == CourseState.HasEnded;
                    SetChatArea(CurrentCourse);
                });
            }
        }

        /// <summary>
        /// Undoes the outgoing course's hooks: it stops the countdown, detaches both events and, on
        /// the dispatcher, resets the chat area, start button, device settings, member list,
        /// full-screen and started state.
        /// </summary>
        protected override void OnCurrentCourseChanging()
        {
            if (CurrentCourse != null)
            {
                StopCountDown();
                TrainingManager.OnMembersCollectionChanged -= OnMembersCollectionChanged;
                TrainingManager.TeacherLive.DeviceConfigFinished -= OnDeviceConfigFinished;
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    ChatArea?.Dispose();
                    StartCourseCommand.IsVisible = false;
                    DeviceConfigViewModel.Refresh();
                    Members.Clear();
                    IsFullScreen = false;
                    IsStarted = false;
                });
            }
        }

        /// <summary>
        /// A timer is created only when none exists, the course was not started in advance and its
        /// start time is still ahead. For example, a start at 10:30 checked at 10:25 gives an
        /// Interval of 300000 ms. AutoReset false makes it fire once.
        /// </summary>
        private void StartCountDown(LocalCourse course)
        {
            if (_timer == null && !course.HasStartInAdvance && course.StarTime > DateTime.Now)
            {
                var remindTime = course.StarTime - DateTime.Now;
                _timer = new Timer();
                _timer.Interval = remindTime.TotalMilliseconds;
                _timer.AutoReset = false;
                _timer.Elapsed += OnTimesUp;
                _timer.Start();
            }
        }

        /// <summary>
        /// Nulling the field after Close lets a later StartCountDown create a new timer.
        /// </summary>
        private void StopCountDown()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Close();
                _timer = null;
            }
        }

        /// <summary>
        /// Elapsed is raised on a timer thread, so the check runs on the dispatcher.
        /// StartCourseInAdvance hides AdvanceStartCommand on success, so an earlier manual start
        /// prevents a second call here.
        /// </summary>
        private void OnTimesUp(object sender, ElapsedEventArgs e)
        {
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                if (AdvanceStartCommand.IsVisible)
                {
                    StartCourseInAdvance(null);
                }
            });
        }
    }
}
