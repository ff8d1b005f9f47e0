/*
 * Drives the live-course page: it starts and finishes the course on the server, keeps a list of
 * terminals in sync with the live manager, and owns two video panes, one for a terminal stream and
 * one for the desk. StartCourse picks a terminal or desk channel from the command parameter,
 * resolves a still-running earlier course by finishing it and retrying, then shows both panes with
 * the chosen one full screen. Selecting a terminal forwards it to the terminal pane, and expanding
 * that pane selects the first terminal when none is chosen. Terminal updates arrive as events and
 * are merged into the bound collection on the main dispatcher. Closing or disposing leaves the
 * class, stops the pusher, unsubscribes both handlers and closes the players.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// Course-wide mute and unmute, along with Members, CourseId, TeachingManager and UiManager,
    /// come from the abstract base built from the same LocalCourse.
    /// </summary>
    internal class LiveUsCoursePageViewModel : AbstractCourseLivePageViewModel, ILiveUsCoursePageViewModel
    {
        #region Fields

        private readonly ILiveUSManager _liveUsManager;
        private readonly IUIManager _uiManager;
        private readonly LocalCourse _course;
        private bool _isStart;
        private TerminalViewModel _selectedTerminal;

        #endregion

        #region Ctros

        public LiveUsCoursePageViewModel(LocalCourse course)
            : base(course)
        {
            Terminals = new ObservableCollection<TerminalViewModel>();
            // Set true at construction, so by default every SelectedTerminal change switches the
            // live stream.
            ChangTerminalLive = true;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
            _course = course;
            Title = _course.Name;
            // HasEnded is only read from the course state here and is not recomputed afterwards.
            HasEnded = _course.State == CourseState.HasEnded;
            // Both panes start hidden and become visible only once StartCourse receives channel
            // data.
            LiveTerminal = new LiveUsViewModel { IsVisible = false };
            LiveDesk = new LiveDeskViewModel { IsVisible = false };
            FinishCourseCommand = new ButtonCommand(FinishCourse, "FinishCourse");
            StartCourseCommand = new ButtonCommand(StartCourse, "StartCourse");
            SwitchTerminalAndDeskCommand = new RelayCommand(SwitchTerminalAndDeskLive);
            // Subscriptions made here are removed in Dispose; without that the manager would keep
            // this page alive.
            _liveUsManager.TerminalsChanged += OnTerminalsChanged;
            LiveTerminal.PropertyChanged += LiveTerminal_PropertyChanged;
            // Kicks off an asynchronous refresh; the list is filled later by OnTerminalsChanged,
            // not by this call.
            LoadTerminals();
        }

        #endregion

        public LiveUsViewModel LiveTerminal { get; }
        public LiveDeskViewModel LiveDesk { get; }

        public ButtonCommand FinishCourseCommand { get; }
        public ButtonCommand StartCourseCommand { get; }
        public ICommand SwitchTerminalAndDeskCommand { get; }
        public bool HasEnded { get; set; }

        public bool IsStarted
        {
            get { return _isStart; }
            set
            {
                if (_isStart == value) return;
                _isStart = value;
                OnPropertyChanged(() => IsStarted);
            }
        }

        public ObservableCollection<TerminalViewModel> Terminals { get; private set; }

        public TerminalViewModel SelectedTerminal
        {
            get { return _selectedTerminal; }
            set
            {
                if (_selectedTerminal == value) return;
                _selectedTerminal = value;
                // The field and the notification update even when ChangTerminalLive is false; only
                // the stream switch is skipped.
                if (ChangTerminalLive)
                {
                    LiveTerminal.ChangTerminal(_selectedTerminal);
                }
                OnPropertyChanged(() => SelectedTerminal);
            }
        }

        public bool ChangTerminalLive { get; set; }

        #region Private Methods

        private void LiveTerminal_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any change of the terminal pane's IsCollapse re-runs the selection check below.
            if (e.PropertyName == "IsCollapse")
            {
                StartTeminalLive();
            }
        }

        private void StartTeminalLive()
        {
            // With no terminals the pane is forced back to collapsed and the user is told there is
            // nothing to stream.
            if (Terminals == null || !Terminals.Any())
            {
                LiveTerminal.IsCollapse = true;
                _uiManager.ShowHintMessage("NoTerminalsToLive");
            }
            else if (!LiveTerminal.IsCollapse && SelectedTerminal == null)
            {
                // Expanding the pane with no selection picks the first terminal, which through the
                // SelectedTerminal setter starts its stream.
                SelectedTerminal = Terminals.FirstOrDefault();
            }
        }

        protected override async void CancelFobidSpeakingForAll(object obj)
        {
            // Only calls the server if at least one member is muted; the whole member id list is
            // sent, with true as the last argument.
            if (Members.Any(m => m.IsNoSpeaking))
            {
                var result = await TeachingManager.SetStudentStateAsync(CourseId, Members.Select(m => m.Id),
                    StudentState.Normal, true);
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

        protected override async void ForbidSpeakingForAll(object obj)
        {
            // Only calls the server if at least one member can still speak, then marks every
            // member muted on success.
            if (Members.Any(m => !m.IsNoSpeaking))
            {
                var result = await TeachingManager.SetStudentStateAsync(CourseId, Members.Select(m => m.Id),
                    StudentState.NoSpeaking, true);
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

        /// <summary>
        /// Sets the flag through each member's property, which also writes it to the member's
        /// Student.
        /// </summary>
        private void UpdateMemberIsNoSpeaking(bool value)
        {
            foreach (var m in Members)
            {
                m.IsNoSpeaking = value;
            }
        }

        private void SwitchTerminalAndDeskLive(object args)
        {
            // A click on the pane that is already full screen changes nothing; otherwise the
            // clicked pane goes full screen and the other does not.
            if (args is LiveUsViewModel)
            {
                if (!LiveTerminal.IsFullScreen)
                {
                    LiveTerminal.IsFullScreen = true;
                    LiveDesk.IsFullScreen = false;
                    return;
                }
            }
            if (args is LiveDeskViewModel)
            {
                if (!LiveDesk.IsFullScreen)
                {
                    LiveDesk.IsFullScreen = true;
                    LiveTerminal.IsFullScreen = false;
                }
            }
        }

        private async void StartCourse(object parameter)
        {
            // Any parameter other than "Terminal" selects the desk channel.
            var courseLiveMode = parameter.ToString() == "Terminal" ? ChannelDescription.TerminalChannel : ChannelDescription.DeskChannel;
            var info = await TeachingManager.StartCourseAsync(_course.Id, courseLiveMode);
            // Another course is still running: the start button stays visible and the user may
            // choose to end that course first.
            if (info.Result == CourseResult.BeforeCourseNotEnd)
            {
                StartCourseCommand.IsVisible = true;
                var result = UiManager.ShowMessageBox("Warning",
                    CourseResult.BeforeCourseNotEnd.ToString(), MessageBoxButtonEnum.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // Finishes the course id returned by the server, which is the earlier course,
                    // not this page's course.
                    var courseResult = await TeachingManager.FinishCourseAsync(info.CourseId);
                    if (courseResult != CourseResult.Success)
                    {
                        UiManager.ShowHintMessage("FinishCourseFailed");
                        return;
                    }
                    // Retries with the same parameter once the earlier course has ended; a No
                    // answer just returns with nothing started.
                    StartCourse(parameter);
                }
                return;
            }
            // No channel data means the start failed, so the start button is shown again for
            // another attempt.
            if (info.ChannelData == null)
            {
                UiManager.ShowHintMessage("StartCourseFailed");
                StartCourseCommand.IsVisible = true;
            }
            else
            {
                StartCourseCommand.IsVisible = false;
                var liveParameter = parameter.ToString();
                LiveTerminal.IsVisible = true;
                LiveDesk.IsVisible = true;
                // With "Terminal" the terminal pane is full screen and expanded while the desk is
                // collapsed; otherwise the reverse.
                LiveTerminal.IsFullScreen = liveParameter == "Terminal";
                LiveTerminal.IsCollapse = !LiveTerminal.IsFullScreen;
                LiveDesk.IsFullScreen = !LiveTerminal.IsFullScreen;
                LiveDesk.IsCollapse = !LiveDesk.IsFullScreen;
                LiveDesk.UploadUrl = info.ChannelData.UpLoadUrl;
                IsStarted = true;
                // IsStarted is set before the desk pane is told the course has started.
                LiveDesk.RaiseStarted();
                if (liveParameter == "Terminal")
                {
                    // Terminal mode also runs the selection check so the first terminal begins
                    // streaming immediately.
                    StartTeminalLive();
                }
            }
        }

        private async void FinishCourse(object obj)
        {
            var result = await TeachingManager.FinishCourseAsync(_course.Id);
            if (result == CourseResult.Success)
            {
                // Only a successful finish closes the page; on failure it stays open and a hint is
                // shown.
                OnClosedRequest();
            }
            else
            {
                UiManager.ShowHintMessage("FinishCourseFailed");
            }
        }

        #endregion

        #region Overrides of ViewModel

        protected override void OnClosedRequest()
        {
            // Disposes before the base close logic runs, so the class is left and the players are
            // closed when the page closes.
            Dispose();
            base.OnClosedRequest();
        }

        /// <summary>
        /// Order: base disposal, leave the class, stop the pusher, detach both handlers, then close
        /// both video players.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            LeaveClass();
            TeachingManager.StopPusher();
            _liveUsManager.TerminalsChanged -= OnTerminalsChanged;
            LiveTerminal.PropertyChanged -= LiveTerminal_PropertyChanged;
            LiveTerminal.CloseVideoPlayer();
            LiveDesk.CloseVideoPlayer();
        }

        public void LeaveClass()
        {
            TeachingManager.LeaveClass(_course?.Id);
        }

        #endregion

        #region Private

        /// <summary>
        /// IsBusy is held true for the whole refresh and reset in finally; exceptions are logged,
        /// not rethrown, since this is async void.
        /// </summary>
        public async void LoadTerminals()
        {
            try
            {
                IsBusy = true;
                await _liveUsManager.RefreshTerminalsAsync(string.Empty, true);
            }
            catch (Exception e)
            {
                Alsaren.IUS.Common.Log.Logger.WriteLineError($"RefreshTerminalsAsync ex:{e}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void OnTerminalsChanged(object sender, EventArgs e)
        {
            // Online terminals come first, then by CreateTime newest first; e.g. A(offline, t1),
            // B(online, t0), C(online, t2) orders as C, B, A.
            var newTerminals = _liveUsManager.Terminals?.OrderByDescending(m=>m.IsOnline).ThenByDescending(m=>m.CreateTime).ToList();
            if (newTerminals == null || !newTerminals.Any())
            {
                // Cleared on the dispatcher, like the update path below.
                PlatformManager.MainDispatcher.Invoke(() => Terminals.Clear());
                return;
            }
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                for (int i = 0; i < newTerminals.Count; i++)
                {
                    var terminal = newTerminals[i];
                    // Existing view models are reused by terminal Id, so only the online flag is
                    // refreshed for a terminal already shown.
                    var tmpViewModel = Terminals.FirstOrDefault(m => m.CurrentTerminalInfo.Id == terminal.Id);
                    if (tmpViewModel != null)
                    {
                        tmpViewModel.IsTerminalOnline = terminal.IsOnline;
                    }
                    else
                    {
                        tmpViewModel = new TerminalViewModel(terminal, false);
                        Terminals.Add(tmpViewModel);
                    }
                    // After an add the item sits at the end; Move puts it at index i, so positions
                    // 0..i match the new order.
                    var oldIndex = Terminals.IndexOf(tmpViewModel);

                    if (oldIndex != i)
                    {
                        Terminals.Move(oldIndex, i);
                    }
                    // Drops view models whose Id is absent from the new list; it runs on every
                    // pass, so stale entries are gone after the first one.
                    var newIds = newTerminals.Select(m => m.Id);
                    var removedTerminals = Terminals.Where(m => !newIds.Contains(m.CurrentTerminalInfo.Id)).ToList();
                    foreach (var removedTerminal in removedTerminals)
                    {
                        Terminals.Remove(removedTerminal);
                    }
                }
            });
        }

        #endregion
    }
}
