/*
 * View model for one course in a teacher's course list. It exposes editable information and price,
 * picks the state label and the enter-button text, and shows or hides the finish and enter
 * commands by course state. Detail updates reach it through OnCourseDetailUpdated and apply only
 * to this course. Entering runs a chain of checks before the live course page opens and the
 * teacher's current course is set: approval, state, time window, student attendance, network, and
 * whether another of the teacher's courses is still live. Delete and finish go through the
 * training manager and report their outcome with hint messages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    internal class UsCourseViewModel : AbstractCourseViewModel
    {
        public string Information
        {
            get => Course.Information;
            set
            {
                if (Course.Information != value)
                {
                    Course.Information = value;
                    OnPropertyChanged(() => Information);
                }
            }
        }

        public float Price
        {
            get => Course.Price;
            set
            {
                const double valueDoubleMinDifferenceValue = 0.0001;
                // Float prices are compared with a tolerance of 0.0001. A change from 10.00001 to
                // 10.00002 is smaller than that, so it isn't stored and raises no notification.
                if (Math.Abs(Course.Price - value) > valueDoubleMinDifferenceValue)
                {
                    Course.Price = value;
                    OnPropertyChanged(() => Price);
                }
            }
        }

        public ICommand DeleteCommand { get; }

        public ButtonCommand FinishCommand { get; }

        public bool HasEnded { get; set; }

        /// <summary>
        /// The label and enter text use the State set up by the base constructor.
        /// RefreshCommandsVisibility must come after FinishCommand exists because it sets that
        /// command's visibility. HasEnded is taken only here; later state updates leave it
        /// unchanged.
        /// </summary>
        public UsCourseViewModel(LocalCourse course) : base(course, false)
        {
            UpdateCourseStateString();
            UpdateEnterCourseCommandDescription();
            HasEnded = course.State == CourseState.HasEnded;
            DeleteCommand = new ButtonCommand(OnDelete, "Delete");
            FinishCommand = new ButtonCommand(FinishCourse, "FinishCourse");
            RefreshCommandsVisibility();
        }

        private void UpdateEnterCourseCommandDescription()
        {
            // The text defaults to StartCourse; only the Started state turns it into
            // ContinueCourse.
            EnterCourseCommand.Description = "StartCourse";
            if (State == CourseState.Started)
            {
                EnterCourseCommand.Description = "ContinueCourse";
            }
        }

        private void UpdateCourseStateString()
        {
            CourseStateString = State.ToString();
            // A not-started, approved course whose start is at most five minutes away, or already
            // past, gets CourseCanBeStarted instead of the state name. Example: with a start of
            // 10:00 and now 9:56, the gap is 4 minutes, so the label changes.
            if (State == CourseState.NotStarted && Course.ApplyState == ApplyState.Passed && StarTime - DateTime.Now <= TimeSpan.FromMinutes(5))
            {
                CourseStateString = "CourseCanBeStarted";
            }
        }

        protected override void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            // Updates for other courses are ignored. Name, State, StarTime and Duration raise
            // change notifications. ApplyState and Poster only change the model, and Poster also
            // reloads the poster bytes. Information, Price and Deadline items are skipped.
            if (e.CourseId == Course.Id)
            {
                foreach (var item in e.Items)
                {
                    switch (item.CourseDetailItemType)
                    {
                        case CourseDetailItemType.Name:
                            Name = item.GetValue<string>();
                            OnPropertyChanged(() => Name);
                            break;
                        case CourseDetailItemType.State:
                            State = item.GetValue<CourseState>();
                            OnPropertyChanged(() => State);
                            // Here the label is set to the plain state name, without the
                            // five-minute CourseCanBeStarted check made at construction.
                            CourseStateString = State.ToString();
                            UpdateEnterCourseCommandDescription();
                            RefreshCommandsVisibility();
                            break;
                        case CourseDetailItemType.StarTime:
                            StarTime = item.GetValue<DateTime>();
                            OnPropertyChanged(() => StarTime);
                            break;
                        case CourseDetailItemType.Duration:
                            Duration = item.GetValue<int>();
                            OnPropertyChanged(() => Duration);
                            break;
                        case CourseDetailItemType.ApplyState:
                            Course.ApplyState = item.GetValue<ApplyState>();
                            break;
                        case CourseDetailItemType.Poster:
                            Course.Poster = item.GetValue<string>();
                            InitializePosterBytes();
                            break;
                        case CourseDetailItemType.Information:
                            break;
                        case CourseDetailItemType.Price:
                            break;
                        case CourseDetailItemType.Deadline:
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The checks run in this order, and the first failure shows its hint and returns false:
        /// rejected or unapproved application, ended or cancelled course, a not-started course more
        /// than 24 hours past its start (also set to Overdue here), a start more than 24 hours
        /// ahead, and attendance as a student. Example: with a start tomorrow at 12:00 and now
        /// today at 10:00, the start is 26 hours ahead, so CourseNotStarted is shown.
        /// </summary>
        private bool CheckBeforeEnterCourse()
        {
            if (ApplyState == ApplyState.Reject)
            {
                UiManager.ShowHintMessage("RejectApproval");
                return false;
            }
            else if (ApplyState == ApplyState.NoApproval)
            {
                UiManager.ShowHintMessage("CourseNoApproved");
                return false;
            }
            else if (State == CourseState.HasEnded || State == CourseState.HasCancelled)
            {
                UiManager.ShowHintMessage("CourseHasEnded");
                return false;
            }
            else if (State == CourseState.NotStarted && DateTime.Now - StarTime > TimeSpan.FromHours(24))
            {
                State = CourseState.Overdue;
                UiManager.ShowHintMessage("CourseHasOverdue");
                return false;
            }
            else if (StarTime - DateTime.Now > TimeSpan.FromHours(24))
            {
                UiManager.ShowHintMessage("CourseNotStarted");
                return false;
            }
            else
            {
                // Teaching may start only when the student live session has no current course.
                bool result = TrainingManager.StudentLive.CurrentCourse == null;
                if (!result)
                {
                    UiManager.ShowHintMessage("CannotTeachingWhenAttendCourse");
                }
                return result;
            }
        }

        private void RefreshCommandsVisibility()
        {
            // States not listed, such as HasCancelled, leave visibility unchanged. Started and
            // NotStarted don't touch EnterCourseCommand.
            switch (State)
            {
                case CourseState.HasEnded:
                    FinishCommand.IsVisible = false;
                    EnterCourseCommand.IsVisible = false;
                    break;
                case CourseState.Started:
                    FinishCommand.IsVisible = true;
                    break;
                case CourseState.NotStarted:
                    FinishCommand.IsVisible = false;
                    break;
                case CourseState.Overdue:
                    FinishCommand.IsVisible = false;
                    EnterCourseCommand.IsVisible = false;
                    break;
            }
        }

        private async void FinishCourse(object obj)
        {
            CourseResult result = await TrainingManager.TeacherLive.FinishCourseAsync(Course.Id);
            // Any result other than Success shows FinishCourseFailed; this method doesn't change
            // State itself.
            UiManager.ShowHintMessage(result == CourseResult.Success ? "HasEnded" : "FinishCourseFailed");
        }

        private async void OnDelete(object o)
        {
            try
            {
                // A started course can't be deleted; any other course needs a Yes in the
                // confirmation box first.
                if (Course.State == CourseState.Started)
                {
                    UiManager.ShowHintMessage("CannotRemoveStartedCourse");
                }
                else
                {
                    var result = UiManager.ShowMessageBox("Warning", "ConfirmToRemoveCourse", MessageBoxButtonEnum.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        IsBusy = true;
                        await TrainingManager.DeleteCourseAsync(Course.Id);
                        // IsBusy is cleared here on success; the catch block clears it when the
                        // delete throws.
                        IsBusy = false;
                    }
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                UiManager.ShowHintMessage("DeleteCourseFailed");
                Logger.WriteLineError(string.Format("Delete course error {0}", ex));
            }
        }

        protected override async void EnterCourse(object obj)
        {
            // The local checks come first, then connectivity, then the live-course conflict check
            // under IsBusy; only after all of them is the page shown.
            if (!CheckBeforeEnterCourse()) return;
            if (!VCloudClientManager.IsConnected)
            {
                UiManager.ShowHintMessage("NetworkDisconnection");
                return;
            }
            try
            {
                IsBusy = true;
                // True means the teacher declined to finish another live course or finishing it
                // failed, so entry stops. An exception in the check is only logged, and entry
                // continues.
                var result = await CheckHasStartedCourse();
                if (result)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($" Check teacher  has started course error ex: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
            // The registered live page view model is reused if there is one; otherwise a new one
            // is made.
            LiveUsCoursePageViewModel viewModel = UiManager.GetPageViewModel<ILiveUsCoursePageViewModel>() as LiveUsCoursePageViewModel;
            if (viewModel == null)
            {
                viewModel = new LiveUsCoursePageViewModel();
            }
            // If the course was started early or its start time has passed, finish and leave are
            // shown. Otherwise only advance-start is shown: with a start of 14:00 and now 13:50,
            // AdvanceStart is visible.
            if (Course.HasStartInAdvance)
            {
                viewModel.FinishCourseCommand.IsVisible = true;
                viewModel.LeaveCourseCommand.IsVisible = true;
                viewModel.AdvanceStartCommand.IsVisible = false;
            }
            else if (Course.StarTime <= DateTime.Now)
            {
                viewModel.FinishCourseCommand.IsVisible = true;
                viewModel.LeaveCourseCommand.IsVisible = true;
                viewModel.AdvanceStartCommand.IsVisible = false;
            }
            else
            {
                viewModel.FinishCourseCommand.IsVisible = false;
                viewModel.LeaveCourseCommand.IsVisible = false;
                viewModel.AdvanceStartCommand.IsVisible = true;
            }
            // The page opens before the current course is assigned, so the page itself shows busy
            // during the assignment.
            await UiManager.ShowPageAsync<ILiveUsCoursePageViewModel>(viewModel);

            try
            {
                viewModel.IsBusy = true;
                // The CurrentCourse setter runs on a worker thread. An exception from it is
                // logged, and the page stays open.
                await Task.Run(() => TrainingManager.TeacherLive.CurrentCourse = Course);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Teacher UpdateCourse() ex: {ex}");
            }
            finally
            {
                viewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Looks for the first other applied course taught by the current account that is Started
        /// or Offline. It returns true, which blocks entry, when the teacher answers No or
        /// finishing returns Fail. It returns false when no such course exists or finishing returns
        /// any other result.
        /// </summary>
        private async Task<bool> CheckHasStartedCourse()
        {
            string accountId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Id;
            var liveCourse = TrainingManager.AppliedCourses.Where(x => (x.State == CourseState.Started || x.State == CourseState.Offline) && x.TeacherId == accountId && x.Id != Course.Id).FirstOrDefault();
            if (liveCourse != null)
            {
                var result = UiManager.ShowMessageBox("Warning", CourseResult.BeforeCourseNotEnd.ToString(), MessageBoxButtonEnum.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    var finisheCourseResult = await TrainingManager.TeacherLive.FinishCourseAsync(liveCourse.Id);
                    if (finisheCourseResult == CourseResult.Fail)
                    {
                        UiManager.ShowHintMessage("FinishCourseFailed");
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
