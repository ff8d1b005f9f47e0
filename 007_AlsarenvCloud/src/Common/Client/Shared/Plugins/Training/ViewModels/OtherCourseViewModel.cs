/*
 * Shows one course to the current account as something it can sign up for, cancel, or enter as a
 * student or recorder. The constructor reads the account id, builds the sign-up and cancel
 * buttons, and sets the first visibility of these and the enter button from the signed-up flag,
 * the course state and the course's start time and deadline. Sign-up, cancel and pushed sign-up
 * events for this account and course then flip the flag and the three buttons together. Pushed
 * course details update the underlying course and rerun the visibility rules. Entering refreshes
 * the course from the server, checks it can be entered, and opens a student or recorder page by
 * login source and account role.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    /// <summary>
    /// Course entry for courses the user attends rather than teaches; the enter button is
    /// relabelled "Play" and the user must be signed up to use it.
    /// </summary>
    internal class OtherCourseViewModel : AbstractCourseViewModel
    {
        #region Fields

        /// <summary>
        /// Compared with the student id of pushed sign-up events, so changes made for other
        /// accounts never touch these buttons.
        /// </summary>
        private readonly string _accountId;
        /// <summary>
        /// Set directly in the constructor so no property-change notice fires during construction;
        /// later changes go through IsSignedUp.
        /// </summary>
        private bool _isSignedUp;

        #endregion Fields

        #region Constructors

        public OtherCourseViewModel(LocalCourse course, bool isSignedUp)
            : base(course, isSignedUp)
        {
            // State here is the value held after the base constructor has run with this course.
            CourseStateString = State.ToString();
            EnterCourseCommand.Description = "Play";
            var localData = AppManager.Instance.GetManager<ILocalDataManager>();
            _accountId = localData.AccountId;
            SignUpCommand = new ButtonCommand(SubscribeCourse, "SignUp");
            CancelSignUpCommand = new ButtonCommand(CancelSubscribe, "CancelSignedUp");
            if (isSignedUp)
            {
                _isSignedUp = true;
                SignUpCommand.IsVisible = false;
                // Cancelling is offered only before start: with StarTime at 10:00, a view built at
                // 09:59 shows Cancel, one built at 10:01 hides it even if the state is still
                // NotStarted.
                CancelSignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.StarTime;
                // Ended, overdue or any other state hides Enter even for a signed-up user.
                EnterCourseCommand.IsVisible = State == CourseState.Started || State == CourseState.NotStarted;
            }
            else
            {
                EnterCourseCommand.IsVisible = false;
                CancelSignUpCommand.IsVisible = false;
                // Sign-up closes at Course.Deadline, not at the start time, and only while the
                // course has not started.
                SignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.Deadline;
            }
            // Removed again in DoDispose; while attached, the training manager keeps calling this
            // view model for every sign-up change.
            TrainingManager.SignedUpStateChanged += OnSignedUpStateChanegd;
        }

        #endregion Constructors

        #region Properties

        public ButtonCommand SignUpCommand { get; }
        public ButtonCommand CancelSignUpCommand { get; }

        /// <summary>
        /// Raises a change notice only when the value actually changes, so repeated pushes with the
        /// same flag cause no UI updates.
        /// </summary>
        public bool IsSignedUp
        {
            get => _isSignedUp;
            set
            {
                if (value == _isSignedUp) return;
                _isSignedUp = value;
                OnPropertyChanged(() => IsSignedUp);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns false with a hint when the user is teaching a course now, or the course has
        /// ended or is overdue, or it has not started and starts more than 24 hours away. Example:
        /// StarTime 30 hours ahead gives 30h &gt; 24h, so "CourseNotStarted" and false; 2 hours
        /// ahead passes. Started and any other state fall to default and pass.
        /// </summary>
        private bool CheckBeforeEnterCourse()
        {
            var hasTeachingCourse = TrainingManager.TeacherLive.CurrentCourse != null;
            if (hasTeachingCourse)
            {
                UiManager.ShowHintMessage("CannotAttendCouseWhenTeaching");
                return false;
            }

            switch (State)
            {
                case CourseState.NotStarted:
                    // Uses the StarTime property of this view model, not Course.StarTime; a start
                    // already in the past gives a negative span and passes.
                    if (StarTime - DateTime.Now > TimeSpan.FromHours(24))
                    {
                        UiManager.ShowHintMessage("CourseNotStarted");
                        return false;
                    }

                    return true;
                case CourseState.HasEnded:
                    UiManager.ShowHintMessage("CourseHasEnded");
                    return false;
                case CourseState.Overdue:
                    UiManager.ShowHintMessage("CourseHasOverdue");
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Applies a pushed sign-up change only when both the student and the course match. Unlike
        /// the constructor, visibility here follows the flag alone, without looking at state, start
        /// time or deadline.
        /// </summary>
        private void OnSignedUpStateChanegd(object sender, SignUpStateChangedArgs e)
        {
            if (e.StudentId != _accountId) return;
            if (e.CourseId != Id) return;
            var isSignedUp = e.IsSignedUp;
            IsSignedUp = isSignedUp;
            SignUpCommand.IsVisible = !isSignedUp;
            CancelSignUpCommand.IsVisible = isSignedUp;
            EnterCourseCommand.IsVisible = isSignedUp;
        }


        /// <summary>
        /// Command handler for the cancel button. IsBusy is held true for the whole call and
        /// cleared in finally even on failure. Any non-success result is shown as a hint keyed by
        /// its enum name; an exception is only logged, so the user sees no message and the buttons
        /// stay as they were.
        /// </summary>
        private async void CancelSubscribe(object obj)
        {
            try
            {
                IsBusy = true;
                var result = await TrainingManager.UnSubscribeCourseAsync(Id);
                // Only success changes the flag and buttons; the three visibilities move together
                // so exactly one of sign-up or cancel/enter is offered.
                if (result == CourseResult.Success)
                {
                    IsSignedUp = false;
                    SignUpCommand.IsVisible = true;
                    CancelSignUpCommand.IsVisible = false;
                    EnterCourseCommand.IsVisible = false;
                    UiManager.ShowHintMessage("CancelSignedUpSuccess");
                }
                else
                {
                    UiManager.ShowHintMessage(result.ToString());
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("Failed to cancel sign up course: {0}", e));
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Mirror of CancelSubscribe: on success the user becomes signed up, sign-up hides and
        /// cancel and enter appear; other results become hints and exceptions are only logged.
        /// </summary>
        private async void SubscribeCourse(object obj)
        {
            try
            {
                IsBusy = true;
                var result = await TrainingManager.SubscribeCourseAsync(Id);
                if (result == CourseResult.Success)
                {
                    IsSignedUp = true;
                    SignUpCommand.IsVisible = false;
                    CancelSignUpCommand.IsVisible = true;
                    EnterCourseCommand.IsVisible = true;
                    UiManager.ShowHintMessage("SignUpSuccess");
                }
                else
                {
                    UiManager.ShowHintMessage(result.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Subscribe course failed; {0}", ex));
            }
            finally
            {
                IsBusy = false;
            }

        }

        /// <summary>
        /// Handles pushed course changes, ignoring pushes for other courses. Each item in the push
        /// updates one field of Course; item types not listed are skipped. After all items are
        /// applied the button rules run once. Any exception, including a failed GetValue
        /// conversion, is logged at info level and stops the remaining items.
        /// </summary>
        protected override void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            try
            {
                if (e.CourseId == Course.Id)
                {
                    foreach (var item in e.Items)
                    {
                        switch (item.CourseDetailItemType)
                        {
                            case CourseDetailItemType.State:
                                var state = item.GetValue<CourseState>();
                                // An Offline state is not stored, so the course keeps the last
                                // state it had and the buttons do not react to it.
                                if (state != CourseState.Offline)
                                {
                                    Course.State = state;
                                    State = state;
                                    CourseStateString = State.ToString();
                                    // State is set directly, so the change notice is raised by
                                    // hand here.
                                    OnPropertyChanged(() => State);
                                }
                                break;
                            case CourseDetailItemType.Poster:
                                Course.Poster = item.GetValue<string>();
                                // The poster string alone is not enough for display; the bytes are
                                // rebuilt from the new value.
                                InitializePosterBytes();
                                break;
                            case CourseDetailItemType.ScreenChannelActive:
                                Course.ScreenChannel.IsActive = item.GetValue<bool>();
                                break;
                            case CourseDetailItemType.CameraChannelActive:
                                Course.CameraChannel.IsActive = item.GetValue<bool>();
                                break;
                            case CourseDetailItemType.TerminalChannelActive:
                                Course.TerminalChannel.IsActive = item.GetValue<bool>();
                                break;
                            case CourseDetailItemType.TeacherState:
                                Course.TeacherState = item.GetValue<TeacherState>();
                                break;
                            case CourseDetailItemType.TerminalId:
                                Course.TerminalId = item.GetValue<string>();
                                break;
                            case CourseDetailItemType.TeminalLiveDataSourceType:
                                Course.LiveDataSourceType = item.GetValue<Protocol.Messages.Client.Training.LiveDataSourceType>();
                                break;
                        }
                    }
                    // Runs after the loop so the rules see the state just applied.
                    UpdateCommandVisibility();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo(string.Format("Course Detail Updated Fail:{0}", ex));
            }
        }

        /// <summary>
        /// The stored sign-up flag tells whether the user is signed up, which is why only the
        /// sign-up button's rule runs in the first branch.
        /// </summary>
        private void UpdateCommandVisibility()
        {
            if (!_isSignedUp)
            {
                SignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.Deadline;
            }
            else
            {
                CancelSignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.StarTime;
                // Enter here also follows the current state, so a course that ends hides Enter
                // even for a signed-up user.
                EnterCourseCommand.IsVisible = State == CourseState.NotStarted || State == CourseState.Started;
            }
        }

        /// <summary>
        /// Entry path: refuse when not signed up or offline, refresh the course from the server,
        /// run CheckBeforeEnterCourse, then open one of three pages: a new student page on mobile,
        /// the recorder page for recorder accounts, or the student page otherwise. Every exception
        /// on this path is caught and logged, as this method is async void.
        /// </summary>
        protected override async void EnterCourse(object obj)
        {
            try
            {
                // A user who is not signed up cannot enter, so entering is skipped with no
                // message.
                if (!_isSignedUp) return;
                if (!VCloudClientManager.IsConnected)
                {
                    UiManager.ShowHintMessage("NetworkDisconnection");
                    return;
                }

                // If the server returns null, the local course values are kept and the check below
                // runs on them.
                var courseInfo = await TrainingManager.GetCourseById(Course.Id);
                if (courseInfo != null)
                {
                    Course.State = courseInfo.State;
                    CourseStateString = courseInfo.State.ToString();
                    Course.TeacherState = courseInfo.TeacherState;
                    Course.TerminalId = courseInfo.TerminalId;
                    Course.LiveDataSourceType = courseInfo.LiveDataSourceType;
                    Course.ScreenChannel = courseInfo.ScreenChannel;
                    Course.CameraChannel = courseInfo.CameraChannel;
                    Course.TerminalChannel = courseInfo.TerminalChannel;
                }

                // The check sees the state just fetched, so a course that ended since the list was
                // loaded is refused.
                if (CheckBeforeEnterCourse())
                {
                    var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                    // Mobile always builds a fresh student page, rather than reusing a cached one,
                    // and shows it with a different second argument than the desktop student path.
                    if (PlatformManager.LoginSource == LoginSource.MobileDevice)
                    {
                        var pageViewModel = new StudentLiveCoursePageViewModel();
                        if (Course.State == CourseState.Started)
                        {
                            if (Course.TeacherState != TeacherState.OnLine)
                            {
                                pageViewModel.UpdateCourseStateMessage("TeacherHasOffline");
                            }
                            // Terminal info is fetched off the UI thread only for terminal live
                            // courses with a terminal id; otherwise it is cleared so an earlier
                            // course's terminal is not reused.
                            if (Course.LiveDataSourceType == Protocol.Messages.Client.Training.LiveDataSourceType.TerminalLive && !string.IsNullOrEmpty(Course.TerminalId))
                            {
                                await Task.Run(() =>
                                {
                                    var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                                    Course.TerminalInfo = liveUSManager.GetTerminalLiveInfo(Course.TerminalId);
                                });
                            }
                            else
                            {
                                Course.TerminalInfo = null;
                            }
                        }
                        else if (Course.State == CourseState.NotStarted)
                        {
                            pageViewModel.UpdateCourseStateMessage("CourseNotStarted");
                        }
                        // The page is shown first, then the course is handed to the student live
                        // model on a background thread while the page reports busy.
                        await UiManager.ShowPageAsync<IStudentLiveCoursePageViewModel>(pageViewModel, false, true, null);
                        try
                        {
                            pageViewModel.IsBusy = true;
                            await Task.Run(() => TrainingManager.StudentLive.CurrentCourse = Course);
                        }
                        catch (Exception ex)
                        {
                            var e = ex;
                            Logger.WriteLineError(string.Format("Student UpdateCourse() ex: {0}", e));
                        }
                        finally
                        {
                            pageViewModel.IsBusy = false;
                        }
                    }
                    else
                    {
                        if (accountManager.IsRecorder)
                        {
                            // Reuses a cached recorder page when one exists, so its panels stay
                            // bound to the same recorder live model.
                            var pageViewModel = UiManager.GetPageViewModel<IRecordCoursePageViewModel>() ?? new RecordCoursePageViewModel();
                            await UiManager.ShowPageAsync<IRecordCoursePageViewModel>(pageViewModel, true, true, null);
                            try
                            {
                                pageViewModel.IsBusy = true;
                                await Task.Run(() =>
                                {
                                    // Terminal info is fetched in the same background task, before
                                    // the course is given to the recorder live model.
                                    if (Course.LiveDataSourceType == Protocol.Messages.Client.Training.LiveDataSourceType.TerminalLive)
                                    {
                                        var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                                        Course.TerminalInfo = liveUSManager.GetTerminalLiveInfo(Course.TerminalId);
                                    }
                                    TrainingManager.RecorderLive.CurrentCourse = Course;
                                });
                            }
                            catch (Exception ex)
                            {
                                var e = ex;
                                Logger.WriteLineError(string.Format("Recorder UpdateCourse() ex: {0}", e));
                            }
                            finally
                            {
                                pageViewModel.IsBusy = false;
                            }

                        }
                        else
                        {
                            // Desktop students reuse a cached page; the state message is reset to
                            // null first so a message from an earlier course does not remain.
                            var pageViewModel = (UiManager.GetPageViewModel<IStudentLiveCoursePageViewModel>()) ?? new StudentLiveCoursePageViewModel();
                            if (pageViewModel is StudentLiveCoursePageViewModel studentLiveCoursePageViewModel)
                            {
                                studentLiveCoursePageViewModel.UpdateCourseStateMessage(null);
                                if (Course.State == CourseState.Started)
                                {
                                    if (Course.TeacherState != TeacherState.OnLine)
                                    {
                                        studentLiveCoursePageViewModel.UpdateCourseStateMessage("TeacherHasOffline");
                                    }
                                    if (Course.LiveDataSourceType == Protocol.Messages.Client.Training.LiveDataSourceType.TerminalLive)
                                    {
                                        await Task.Run(() =>
                                        {
                                            var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                                            Course.TerminalInfo = liveUSManager.GetTerminalLiveInfo(Course.TerminalId);
                                        });
                                    }
                                }
                                // Not chained with else: a course that is Started fails this test,
                                // so only one message is set.
                                if (Course.State == CourseState.NotStarted)
                                {
                                    studentLiveCoursePageViewModel.UpdateCourseStateMessage("CourseNotStarted");
                                }
                            }

                            await UiManager.ShowPageAsync<IStudentLiveCoursePageViewModel>(pageViewModel, true, true, null);
                            try
                            {
                                pageViewModel.IsBusy = true;
                                await Task.Run(() => TrainingManager.StudentLive.CurrentCourse = Course);
                            }
                            catch (Exception ex)
                            {
                                var e = ex;
                                Logger.WriteLineError(string.Format("Student UpdateCourse() ex: {0}", e));
                            }
                            finally
                            {
                                pageViewModel.IsBusy = false;
                            }
                        }
                    }

                    // A browse record is written for every non-recorder entry, mobile or desktop,
                    // after the page is opened.
                    if (!accountManager.IsRecorder)
                    {
                        TrainingManager.CreateBrowseTrainingRecord(Course.Id, TrainingType.Course);
                    }
                }
            }
            catch (Exception ex)
            {
                var e = ex;
                Logger.WriteLineError(string.Format("Enter course error:{0}", e));
            }
        }
        /// <summary>
        /// Unsubscribes before base disposal so no sign-up push reaches a disposed view model.
        /// </summary>
        protected override void DoDispose()
        {
            if (TrainingManager != null)
                TrainingManager.SignedUpStateChanged -= OnSignedUpStateChanegd;
            base.DoDispose();
        }
        #endregion Methods
    }
}
