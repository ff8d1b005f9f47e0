/*
 * Drives a student's view of a live course: two video panes (desk and terminal), whether the
 * student may chat, the assistant role, and reactions to course and teacher events. The
 * constructor creates both panes hidden and subscribes to teaching-manager events and to each
 * pane's retry event. Dispose removes those subscriptions and closes both players, and
 * OnClosedRequest calls Dispose first. After course info arrives, InitializeAfterGetCourseInfo
 * reads this student's own flags and calls GetCourseChannels. That method fetches channels only
 * once the course has started and the teacher is present, then picks the main, full-screen pane
 * from the live mode. Channel-change events and the switch command later rearrange the same two
 * panes through the shared _mainLiveMode.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using CourseState = Alsaren.vCloud.Protocol.Infrastructures.CourseState;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    class StudentLiveCoursePageViewModel : AbstractCourseLivePageViewModel, IStudentLiveCoursePageViewModel
    {
        /// <summary>
        /// Last live mode taken from the server or a channel event: TerminalChannel makes the
        /// terminal pane the main one, and any other value makes the desk pane main.
        /// </summary>
        private ChannelDescription _mainLiveMode;
        private bool _isAssistant;
        private int _selectedTabItemIndex;

        public LiveCourseViewModel DeskLive { get; private set; }
        public LiveCourseViewModel TerminalLive { get; private set; }
        public System.Windows.Input.ICommand SwitchMainAndDeputyLiveCommand { get; }

        public bool IsAssistant
        {
            get { return _isAssistant; }
            set
            {
                if (_isAssistant != value)
                {
                    _isAssistant = value;
                    OnPropertyChanged(()=>IsAssistant);
                }
            }
        }

        public int SelectedTabItemIndex
        {
            get { return _selectedTabItemIndex; }
            set
            {
                if (_selectedTabItemIndex != value)
                {
                    _selectedTabItemIndex = value;
                    OnPropertyChanged(()=>SelectedTabItemIndex);
                }
            }
        }

        /// <summary>
        /// Both panes start hidden, with the desk flagged full screen so it is the main pane until
        /// channel data says otherwise. Every subscription made here is undone in Dispose, so any
        /// new one must be removed there too.
        /// </summary>
        public StudentLiveCoursePageViewModel(LocalCourse course)
            : base(course)
        {
            _selectedTabItemIndex = 0;
            DeskLive = new LiveCourseViewModel("Desk")
            {
                IsVisible = false,
                IsFullScreen = true
            };
            TerminalLive = new LiveCourseViewModel("Terminal")
            {
                IsVisible = false
            };
            SwitchMainAndDeputyLiveCommand = new RelayCommand(SwitchMainAndDeputyLive);


            TeachingManager.CourseChannelDataChanged += OnCourseChannelDataChanged;
            TeachingManager.CourseTerminalChanged += OnCourseTerminalChanged;
            TeachingManager.CourseDetailUpdated += OnCourseDetailUpdated;
            TeachingManager.TeacherHasLeft += OnTeacherHasLeft;
            DeskLive.RetryEvent += OnReTry;
            TerminalLive.RetryEvent += OnReTry;
        }


        protected override async Task InitializeAfterGetCourseInfo()
        {
            // Awaited, so the base initialization has finished before the channels are fetched
            // below.
            await base.InitializeAfterGetCourseInfo();

            // If this account is not in the student list, the assistant flag and the chat command
            // keep their defaults.
            var self = CourseInfo.Students.FirstOrDefault(s => s.StudentId == AccountId);
            if (self != null)
            {
                IsAssistant = self.IsAssistant;
                // A student muted by the teacher cannot send text messages.
                ChatArea.SendTextMessageCommand.IsEnabled = !self.IsNoSpeaking;
            }

            await GetCourseChannels();
        }

        /// <summary>
        /// Returns true only when the course has started and the teacher state is neither NotEnter
        /// nor OffLine. Otherwise it sets a state message key and returns false, so
        /// GetCourseChannels stops before fetching. For example, a course that has not started
        /// shows "CourseNotStarted" whatever the teacher state is.
        /// </summary>
        private bool InitializeCourse(CourseInfo courseInfo)
        {
            if (courseInfo.Course.State == CourseState.Started)
            {
                switch (courseInfo.TeacherState)
                {
                    case TeacherState.NotEnter:
                        UpdateCourseStateMessage("TeacherNotEnter");
                        return false;
                    case TeacherState.OffLine:
                        UpdateCourseStateMessage("TeacherHasOffline");
                        return false;
                    default:
                        break;
                }
            }
            else
            {
                UpdateCourseStateMessage("CourseNotStarted");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs when either pane raises its retry event; GetCourseChannels catches its own
        /// exceptions, so none escape this async void handler.
        /// </summary>
        private async void OnReTry(object sender, EventArgs e)
        {
            await GetCourseChannels();
        }

        #region OnSpeaking

        /// <summary>
        /// The request is sent only if at least one member is muted. It covers every non-assistant
        /// member in one call and waits for the outcome. Local flags change only on success; on
        /// failure a hint is shown and the flags stay as they were.
        /// </summary>
        protected async override void CancelFobidSpeakingForAll(object obj)
        {
            if (Members.Any(m => m.IsNoSpeaking))
            {
                bool result = await
                TeachingManager.SetStudentStateAsync(CourseId, Members.Where(m => !m.IsAssistant).Select(m => m.Id), StudentState.Normal, wait: true);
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

        /// <summary>
        /// Mirror of CancelFobidSpeakingForAll: it acts only if someone can still speak, mutes
        /// every non-assistant member in one call, and updates local flags only on success.
        /// </summary>
        protected async override void ForbidSpeakingForAll(object obj)
        {
            if (Members.Any(m => !m.IsNoSpeaking))
            {
                bool result = await
                    TeachingManager.SetStudentStateAsync(CourseId, Members.Where(m => !m.IsAssistant).Select(m => m.Id), StudentState.NoSpeaking, wait: true);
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
        /// Skips assistants so the local flags match the set of members sent to the server.
        /// </summary>
        private void UpdateMemberIsNoSpeaking(bool value)
        {
            foreach (
                LiveUsCourseMemberViewModel member in Members.Where(m => !m.IsAssistant))
            {
                member.IsNoSpeaking = value;
            }
        }

        #endregion

        /// <summary>
        /// Work is marshalled to the UI dispatcher because the pane and message properties are
        /// bound to the view. The message is set directly and both players are hidden and closed.
        /// </summary>
        private void OnTeacherHasLeft(object sender, string e)
        {
            PlatformManager.MainDispatcher.Invoke(() =>
            {
                CourseStateMessage = "TeacherHasOffline";
                DeskLive.IsVisible = false;
                DeskLive.CloseVideoPlayer();
                TerminalLive.IsVisible = false;
                TerminalLive.CloseVideoPlayer();
            });
        }

        /// <summary>
        /// Only events for this course are handled here. Every member's assistant flag is cleared
        /// first, and the base handler, which runs for every event, then applies the change. When
        /// the event concerns this account, tab index 1 is reset to 0 if the student is no longer
        /// an assistant.
        /// </summary>
        protected override void OnAssistantChanged(object sender, AssistantChangedArgs e)
        {
            if (e.CourseId == CourseId)
            {
                foreach (LiveUsCourseMemberViewModel member in Members)
                {
                    member.IsAssistant = false;
                }
                if (e.StudentId == AccountId)
                {
                    IsAssistant = e.IsAssistant;
                    if (SelectedTabItemIndex == 1 && !IsAssistant)
                    {
                        SelectedTabItemIndex = 0;
                    }
                }
            }
            base.OnAssistantChanged(sender, e);
        }

        private void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            if (CourseId != e.CourseId)
                return;
            // Only the State item matters. An ended or canceled course shows a modal box on the UI
            // thread and closes the page once the user presses OK.
            var item = e.Items.FirstOrDefault(c => c.CourseDetailItemType == CourseDetailItemType.State);
            if (item != null)
            {
                var state = item.GetValue<CourseState>();
                if (state == CourseState.HasEnded || state == CourseState.HasCanceled)
                {
                    PlatformManager.MainDispatcher.Invoke(() =>
                    {
                        var result = UiManager.ShowMessageBox("Prompt", "CourseEnded", MessageBoxButtonEnum.Ok);
                        if (result == MessageBoxResult.Ok)
                        {
                            OnClosedRequest();
                        }
                    });
                }
            }
        }

        #region LiveChannel

        /// <summary>
        /// The base handler runs first. Afterwards, for this account only, the send command is
        /// enabled exactly when the new state is Normal.
        /// </summary>
        protected override void OnSpeakingStateChanged(object sender, SpeakingStateChangedArgs e)
        {
            base.OnSpeakingStateChanged(sender, e);
            if (e.CourseId == CourseId && e.StudentId == AccountId)
            {
                PlatformManager.MainDispatcher.Invoke(() =>
                {
                    ChatArea.SendTextMessageCommand.IsEnabled = e.StudentState == StudentState.Normal;
                });
            }
        }

        /// <summary>
        /// Terminal channel update, ignored when the URL is empty. The terminal pane is always
        /// shown. If the terminal is main it goes full screen and the desk shrinks, and the desk is
        /// hidden when it has no URL. Otherwise the terminal goes full screen only when the desk
        /// has no URL to show.
        /// </summary>
        private void OnCourseTerminalChanged(object sender, CourseChannelChangedArgs e)
        {
            if (!string.IsNullOrEmpty(e.Channel.DownLoadUrl))
            {
                UpdateCourseStateMessage();
                _mainLiveMode = e.CourseLiveMode;
                TerminalLive.LiveUrl = e.Channel.DownLoadUrl;
                TerminalLive.IsVisible = true;
               
                if (_mainLiveMode == ChannelDescription.TerminalChannel)
                {
                    TerminalLive.IsFullScreen = true;
                    DeskLive.IsFullScreen = false;
                    if (string.IsNullOrEmpty(DeskLive.LiveUrl))
                    {
                        DeskLive.IsVisible = false;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(DeskLive.LiveUrl))
                    {
                        DeskLive.IsVisible = false;
                        TerminalLive.IsFullScreen = true;
                    }
                }
            }
        }

        /// <summary>
        /// Desk channel update, ignored when the URL is empty. The desk pane is always shown. When
        /// the terminal is main and already has a URL, the terminal takes full screen and the desk
        /// shrinks. When the terminal is main but has no URL, the full-screen flags are left as
        /// they were. Otherwise the desk takes full screen.
        /// </summary>
        private void OnCourseChannelDataChanged(object sender, CourseChannelChangedArgs e)
        {
            if (!string.IsNullOrEmpty(e.Channel.DownLoadUrl))
            {
                UpdateCourseStateMessage();
                _mainLiveMode = e.CourseLiveMode;
                DeskLive.IsVisible = true;
                DeskLive.LiveUrl = e.Channel.DownLoadUrl;
                if (_mainLiveMode == ChannelDescription.TerminalChannel)
                {
                    if (!string.IsNullOrEmpty(TerminalLive.LiveUrl))
                    {
                        TerminalLive.IsVisible = true;
                        TerminalLive.IsFullScreen = true;
                        DeskLive.IsFullScreen = false;
                    }
                }
                else
                {
                    DeskLive.IsFullScreen = true;
                    TerminalLive.IsFullScreen = false;
                }
            }
        }

        /// <summary>
        /// Toggles each pane's flag on its own, so when exactly one pane is full screen the two
        /// swap roles.
        /// </summary>
        private void SwitchMainAndDeputyLive()
        {
            DeskLive.IsFullScreen = !DeskLive.IsFullScreen;
            TerminalLive.IsFullScreen = !TerminalLive.IsFullScreen;
        }

        #endregion

        /// <summary>
        /// Puts the main channel in the pane named by the live mode and the deputy channel in the
        /// other pane. If the main URL is empty, the deputy takes full screen and the main pane is
        /// hidden. For example, with mode TerminalChannel, an empty main URL and a deputy URL of x,
        /// the terminal is hidden and the desk plays x full screen.
        /// </summary>
        private async Task GetCourseChannels()
        {
            try
            {
                if (!InitializeCourse(CourseInfo))
                {
                    return;
                }
                var channelData = await TeachingManager.GetCourseChannelDataByStudentAsync(CourseId);
                var mainLiveUrl = channelData?.MainChannel?.DownLoadUrl;
                var deputyLiveUrl = channelData?.DeputyChannel?.DownLoadUrl;
                // The desk is made visible before the layout is decided; the branches below may
                // hide it again.
                DeskLive.IsVisible = true;
                UpdateCourseStateMessage();
                _mainLiveMode = channelData.CourseLiveMode;

                if (_mainLiveMode == ChannelDescription.TerminalChannel)
                {
                    if (!string.IsNullOrEmpty(mainLiveUrl))
                    {
                        TerminalLive.LiveUrl = mainLiveUrl;
                        TerminalLive.IsFullScreen = true;
                        TerminalLive.IsVisible = true;
                    }

                    if (!string.IsNullOrEmpty(deputyLiveUrl))
                    {
                        DeskLive.LiveUrl = deputyLiveUrl;
                        DeskLive.IsVisible = true;
                        DeskLive.IsFullScreen = false;
                        if (string.IsNullOrEmpty(mainLiveUrl))
                        {
                            TerminalLive.IsVisible = false;
                            DeskLive.IsFullScreen = true;
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(mainLiveUrl))
                    {
                        DeskLive.LiveUrl = mainLiveUrl;
                        DeskLive.IsFullScreen = true;
                        DeskLive.IsVisible = true;
                    }

                    if (!string.IsNullOrEmpty(deputyLiveUrl))
                    {
                        TerminalLive.LiveUrl = deputyLiveUrl;
                        TerminalLive.IsVisible = true;
                        TerminalLive.IsFullScreen = false;
                        if (string.IsNullOrEmpty(mainLiveUrl))
                        {
                            DeskLive.IsVisible = false;
                            TerminalLive.IsFullScreen = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure, including one from the fetch, marks the desk video as failed and is
                // logged. Retry from either pane re-enters this method.
                DeskLive.VideoStatus = ActivatorStatus.Fail;
                Logger.WriteLineError($"Student live course page initialize{e}");
            }
        }

        protected override void OnClosedRequest()
        {
            // Dispose runs before the base close so no handler fires on a page that is being
            // closed.
            Dispose();
            base.OnClosedRequest();
        }

        /// <summary>
        /// Calls the base cleanup, then removes every handler the constructor added and closes both
        /// players.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            TeachingManager.CourseChannelDataChanged -= OnCourseChannelDataChanged;
            TeachingManager.CourseTerminalChanged -= OnCourseTerminalChanged;
            TeachingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
            TeachingManager.TeacherHasLeft -= OnTeacherHasLeft;
            DeskLive.RetryEvent -= OnReTry;
            TerminalLive.RetryEvent -= OnReTry;

            TerminalLive.CloseVideoPlayer();
            DeskLive.CloseVideoPlayer();
        }
    }
}
