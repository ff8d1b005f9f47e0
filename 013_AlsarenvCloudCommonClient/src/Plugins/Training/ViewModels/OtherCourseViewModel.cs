/*
 * Drives a course that the current account can attend as a student. It decides which of the
 * sign-up, cancel and enter buttons are visible, asks the training manager to subscribe or
 * unsubscribe, and opens the student live page. The constructor sets button visibility from the
 * initial signed-up flag and the course state, then hooks the training manager's
 * SignedUpStateChanged event, which DoDispose unhooks. Sign-up changes arrive from the command
 * results, from that event, or from the constructor flag, and each source rewrites the same three
 * visibility flags. Entering re-fetches the course, runs the entry checks, shows the live page and
 * assigns the course to the student live session.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Course view model for other's training courses
    /// </summary>
    public class OtherCourseViewModel : AbstractCourseViewModel
    {
        #region Fields

        /// <summary>
        /// Read once at construction from the local data manager. OnSignedUpStateChanegd compares
        /// each event's student id with it, so events for other accounts are ignored.
        /// </summary>
        private readonly string _accountId;
        private bool _isSignedUp;

        #endregion

        #region Constructors

        public OtherCourseViewModel(LocalCourse course, bool isSignedUp) : base(course, isSignedUp)
        {
            // This cached display string has to be refreshed wherever State changes, as
            // OnCourseDetailUpdated and EnterCourse do.
            CourseStateString = State.ToString();
            
            EnterCourseCommand.Description = ResourceKeys.Play;
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _accountId = localDataManager.AccountId;
            // Both commands are created before the visibility block below, because that block sets
            // IsVisible on them.
            SignUpCommand = new ButtonCommand(SubscribeCourse, ResourceKeys.SignUp);
            CancelSignUpCommand = new ButtonCommand(CancelSubscribe, ResourceKeys.CancelSignedUp);


            if (isSignedUp)
            {
                _isSignedUp = true;
                SignUpCommand.IsVisible = false;
                // Cancelling is offered only before the course starts and while the clock has not
                // passed Course.StarTime. For example, with a start of 10:00 the button shows at
                // 09:59 and is hidden at 10:01.
                CancelSignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.StarTime;
                // A signed-up account sees Enter only while the course is Started or NotStarted;
                // any other state hides it.
                EnterCourseCommand.IsVisible = State == CourseState.Started || State == CourseState.NotStarted;
            }
            else
            {
                EnterCourseCommand.IsVisible = false;
                CancelSignUpCommand.IsVisible = false;
                // Signing up needs a NotStarted course and a current time no later than
                // Course.Deadline.
                SignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.Deadline;
            }

            // The manager keeps this handler, and therefore this view model, until DoDispose
            // removes it.
            TrainingManager.SignedUpStateChanged += OnSignedUpStateChanegd;
        }

        #endregion

        #region Properties

        public ButtonCommand SignUpCommand { get; }

        public ButtonCommand CancelSignUpCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false after showing a hint, and true otherwise. It refuses while the account is
        /// teaching a course. A NotStarted course can be entered only within 24 hours of its start:
        /// 30 hours away is refused, 23 hours away passes. Ended and Overdue are refused, and every
        /// other state, including Started, passes.
        /// </summary>
        private bool CheckBeforeEnterCourse()
        {
            if (TrainingManager.TeacherLive.CurrentCourse != null)
            {
                UiManager.ShowHintMessage(ResourceKeys.CannotAttendCouseWhenTeaching);
                return false;
            }
                

            switch (State)
            {
                case CourseState.NotStarted:
                    // This uses the view model's own StarTime property, while the constructor uses
                    // Course.StarTime.
                    if ((StarTime - DateTime.Now) > TimeSpan.FromHours(24))
                    {
                        UiManager.ShowHintMessage(ResourceKeys.CourseNotStarted);
                        return false;
                    }  
                    break;
                case CourseState.Ended:
                    UiManager.ShowHintMessage(ResourceKeys.CourseHasEnded);
                    return false;
                case CourseState.Overdue:
                    UiManager.ShowHintMessage(ResourceKeys.CourseHasOverdue);
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Applies pushed sign-up changes only when both the student id and the course id match.
        /// Unlike the constructor, visibility here ignores course state and deadlines. Signing up
        /// shows cancel and enter, and cancelling shows only sign-up.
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
        /// Runs as a command callback, so it is async void. IsBusy brackets the server call and is
        /// reset in finally. If the call throws, the error is only logged and no hint is shown.
        /// </summary>
        private async void CancelSubscribe(object obj)
        {
            try
            {
                IsBusy = true;
                var result = await TrainingManager.UnSubscribeCourseAsync(Id);
                if (result == CourseResult.Successful)
                {
                    IsSignedUp = false;
                    SignUpCommand.IsVisible = true;
                    CancelSignUpCommand.IsVisible = false;
                    EnterCourseCommand.IsVisible = false;
                    UiManager.ShowHintMessage(ResourceKeys.CancelSignedUpSuccess);
                }
                else
                {
                    // For any result other than Successful, the enum member's name is shown as the
                    // hint text.
                    UiManager.ShowHintMessage(result.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Failed to cancel sign up course: {ex}");
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Mirrors CancelSubscribe. On success the account is marked signed up, and cancel and
        /// enter become visible whatever the course state is.
        /// </summary>
        private async void SubscribeCourse(object obj)
        {
            try
            {
                IsBusy = true;
               

                var result = await TrainingManager.SubscribeCourseAsync(Id);
                if (result == CourseResult.Successful)
                {
                    IsSignedUp = true;
                    SignUpCommand.IsVisible = false;
                    CancelSignUpCommand.IsVisible = true;
                    EnterCourseCommand.IsVisible = true;
                    UiManager.ShowHintMessage(ResourceKeys.SignUpSuccess);
                }
                else
                {
                    UiManager.ShowHintMessage(result.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Subscribe course failed; {ex}");
                return;
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Ignores updates for other courses; each item updates one field of Course. An exception
        /// is logged at info level and ends processing of the rest of the batch.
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
                                // A Canceled state is skipped with continue, so neither Course nor
                                // this view model takes it. Later items in the same batch are
                                // still applied.
                                if (state == CourseState.Canceled) continue;
                                Course.State = state;
                                this.State = state;
                                CourseStateString = State.ToString();
                                // Course.State, State and the display string are all updated
                                // before the notification is raised, so listeners see consistent
                                // values.
                                OnPropertyChanged(() => State);
                                break;
                            case CourseDetailItemType.Poster:
                                Course.Poster = item.GetValue<string>();
                                // The poster bytes are rebuilt right after the poster value
                                // changes.
                                InitializePosterBytes();
                                break;
                            case CourseDetailItemType.TeacherState:
                                Course.TeacherState = item.GetValue<TeacherState>();
                                break;
                            case CourseDetailItemType.TerminalId:
                                Course.TerminalId = item.GetValue<string>();
                                break;
                            case CourseDetailItemType.TeminalLiveDataSourceType:
                                Course.LiveDataSourceType = item.GetValue<LiveDataSourceType>();
                                break;
                            case CourseDetailItemType.ScreenChannelActive:
                                // The three channel-activity items are accepted but change nothing
                                // here.
                                break;
                            case CourseDetailItemType.CameraChannelActive:
                                break;
                            case CourseDetailItemType.TerminalChannelActive:
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"Course Detail Updated Fail:{ex}");
            }
        }

        /// <summary>
        /// The guards run in this order: signed up, no student course already active, not teaching,
        /// and connected. Then the course is re-fetched so that CheckBeforeEnterCourse and the live
        /// page work with fresh state.
        /// </summary>
        protected override async void EnterCourse(object obj)
        {
            try
            {
                // An account that is not signed up cannot enter, so entering is refused without
                // any message.
                if (!IsSignedUp) return;

                if(TrainingManager.StudentLive.CurrentCourse != null)
                {
                    if(TrainingManager.StudentLive.CurrentCourse.Id != Course.Id)
                    {
                        // A different active course gets the "multiple courses" hint; the same
                        // course gets the "duplicate" hint.
                        UiManager.ShowHintMessage(ResourceKeys.CannotStudyMultipleCoursesAtTheSameTime);
                    }
                    else
                    {
                        UiManager.ShowHintMessage(ResourceKeys.EnterDuplicateCourse);
                    }
                    
                    return;
                }

                if (TrainingManager.TeacherLive.CurrentCourse != null)
                {
                    UiManager.ShowHintMessage(ResourceKeys.CannotBeStudentWhenTeaching);
                    return;
                }

                if (!VCloudClientManager.IsConnected)
                {
                    UiManager.ShowHintMessage(ResourceKeys.NetworkDisconnection);
                    return;
                }

                // The fetched values are copied field by field into the existing Course object, so
                // the object itself is not replaced. If the fetch returns null, the cached values
                // stay and the checks use them.
                var course = await TrainingManager.GetCourseById(Course.Id, false);//更新课程状态
                if (course != null)
                {
                    Course.State = course.State;
                    State = course.State;
                    CourseStateString = State.ToString();
                    Course.TeacherState = course.TeacherState;
                    Course.TerminalId = course.TerminalId;
                    Course.LiveDataSourceType = course.LiveDataSourceType;
                    Course.ScreenChannel = course.ScreenChannel;
                    Course.CourseNotice = course.CourseNotice;
                }

                if (!CheckBeforeEnterCourse()) return;
                
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                // Hyperlink logins always build a new live page view model, passing whether the
                // course is not marked LicenseOverflow. Other logins reuse the page view model
                // registered with UiManager when there is one.
                if (PlatformManager.LoginSource == LoginSource.Hyperlink)
                {
                    var viewModel = new StudentCourseLivePageViewModel(Course?.CourseAvailability != CourseAvailability.LicenseOverflow);
                    if (Course.State == CourseState.Started)
                    {
                        if (Course.TeacherState != TeacherState.Online) viewModel.UpdateCourseStateMessage(ResourceKeys.TeacherHasOffline);
                        // Terminal info is fetched on a worker thread only for terminal-sourced
                        // live data with a non-empty TerminalId. Otherwise it is cleared to null.
                        if (Course.LiveDataSourceType == LiveDataSourceType.Terminal && !string.IsNullOrEmpty(Course.TerminalId))
                            await Task.Run(() => {
                            var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                            Course.TerminalInfo = liveUSManager.GetTerminalLiveInfo(Course.TerminalId);
                            });
                        else Course.TerminalInfo = null;
                    }
                    else if (Course.State == CourseState.NotStarted)
                    {
                        viewModel.UpdateCourseStateMessage(ResourceKeys.CourseNotStarted);
                    }

                    // The record-audio permission gates both showing the page and setting the
                    // current course. If permission is denied, only the refreshed Course fields
                    // have changed.
                    var permissionResult = await PlatformManager.PermissionsHelper.RequestPermissionsRecordAudio();
                    if (permissionResult)
                    {
                        await UiManager.ShowPageAsync<IStudentCourseLivePageViewModel>(viewModel, true);
                    }
                    try
                    {
                        viewModel.IsBusy = true;
                        if (permissionResult)
                        {
                            // CurrentCourse is assigned on a worker thread while the page shows
                            // busy. Failures are logged, and IsBusy is cleared in finally.
                            await Task.Run(() => TrainingManager.StudentLive.CurrentCourse = Course);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Student UpdateCourse() ex: {ex}");
                    }
                    finally
                    {
                        viewModel.IsBusy = false;
                    }

                }
                else
                {
                    var studentLiveViewModel = UiManager.GetPageViewModel<IStudentCourseLivePageViewModel>();
                    if (studentLiveViewModel == null)
                    {
                        studentLiveViewModel = new StudentCourseLivePageViewModel();
                    }

                    var viewModel = studentLiveViewModel as StudentCourseLivePageViewModel;
                    
                    if (viewModel != null)
                    {
                       
                            // Clears any earlier message, since a reused view model may still hold
                            // one from a previous entry.
                            viewModel.UpdateCourseStateMessage(null);
                            if (Course.State == CourseState.Started)
                            {
                                if (Course.TeacherState != TeacherState.Online) viewModel.UpdateCourseStateMessage(ResourceKeys.TeacherHasOffline);
                                
                                // On this path terminal info is requested whenever the source is
                                // Terminal, and it is left unchanged otherwise.
                                if (Course.LiveDataSourceType == LiveDataSourceType.Terminal)
                                    await Task.Run(() => {
                                var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                                Course.TerminalInfo = liveUSManager.GetTerminalLiveInfo(Course.TerminalId);
                                    });
                            }
                            else if (Course.State == CourseState.NotStarted)
                            {
                                viewModel.UpdateCourseStateMessage(ResourceKeys.CourseNotStarted);
                            }

                            await UiManager.ShowPageAsync<IStudentCourseLivePageViewModel>(studentLiveViewModel, true);

                    }
                    else
                    {
                        // If the registered view model is some other
                        // IStudentCourseLivePageViewModel, it is shown without state messages or
                        // terminal info.
                        await UiManager.ShowPageAsync<IStudentCourseLivePageViewModel>(studentLiveViewModel, true);
                    }
                        try
                        {
                            studentLiveViewModel.IsBusy = true;
                            // On this path the course is assigned without a permission request.
                            await Task.Run(() => TrainingManager.StudentLive.CurrentCourse = Course);
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLineError($"Student UpdateCourse() ex: {ex}");
                        }
                        finally
                        {
                            studentLiveViewModel.IsBusy = false;
                        }
                    
                }
                // A browse record of type OnLine is created for accounts that are not recorders.
                // This runs after either path finishes without throwing, including when the
                // hyperlink path was denied permission.
                if(!accountManager.IsRecorder)
                {
                    TrainingManager.CreateBrowseTrainingRecord(Course.Id,TrainingType.OnLine);
                }
                
            }
            catch(Exception ex)
            {
                Logger.WriteLineError($"Enter course error:{ex}");
            }
          
        }



        /// <summary>
        /// The sign-up handler is detached before base disposal. The null check avoids a
        /// NullReferenceException if TrainingManager is null at that point.
        /// </summary>
        protected override void DoDispose()
        {
            if (TrainingManager != null)
            {
                TrainingManager.SignedUpStateChanged -= OnSignedUpStateChanegd;
            }
            base.DoDispose();
        }

        #endregion
    }
}
