/*
 * Shows a course to the signed-in account as a student and lets it sign up, cancel a sign-up, open
 * the course detail page or enter the live course. Each button's visibility comes from whether the
 * account is in the course's student list, the course State, and the current time compared with
 * the start time or sign-up deadline. The buttons are refreshed after the user's own sign-up
 * calls, after TeachingManager reports a sign-up change for this account and course, and after a
 * course detail update brings a new state. Dispose removes the TeachingManager handler added in
 * the constructor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Teaching.ViewModels
{
    internal class OtherCourseViewModel : AbstractCourseViewModel
    {
        /// <summary>
        /// The signed-in account, read once at construction and used to match student ids in course
        /// data and sign-up events.
        /// </summary>
        private readonly string _accountId;
        private bool _isSignedUp;

        #region Commands

        public ButtonCommand SignUpCommand { get; }

        public ButtonCommand CancelSignUpCommand { get; }

        public ButtonCommand DetailCommand { get; }
        #endregion

        #region Properties

        public bool IsSignedUp
        {
            get => _isSignedUp;
            set
            {
                if (value == _isSignedUp)
                    return;
                _isSignedUp = value;
                OnPropertyChanged(() => IsSignedUp);
            }
        }

        #endregion

        #region ctors

        public OtherCourseViewModel(LocalCourse course) : base(course)
        {
            var dataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _accountId = dataManager.AccountId;
            SignUpCommand = new ButtonCommand(SubscribeCourse, "SignUp", null);
            CancelSignUpCommand = new ButtonCommand(CancelSubscribe, "CancelSignedUp", null);
            DetailCommand = new ButtonCommand(GotoCourseDetailInfo, "GotoCourseDetail", null);

            // Sets the field rather than IsSignedUp, so no change notification is raised while the
            // view model is still being built.
            if (Course.StudentIds.Contains(_accountId))
            {
                _isSignedUp = true;
                SignUpCommand.IsVisible = false;
                // Cancelling is offered only before the course starts, for example up to 10:00 for
                // a course starting at 10:00.
                CancelSignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.StarTime;
                EnterCourseCommand.IsVisible = State == CourseState.Started || State == CourseState.NotStarted;
            }
            else
            {
                EnterCourseCommand.IsVisible = false;
                CancelSignUpCommand.IsVisible = false;
                // A student not on the list can sign up only while the course has not started and
                // the deadline has not passed.
                SignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.Deadline;
            }
            TeachingManager.SignedUpStateChanged += OnSignedUpStateChanegd;
        }
        #endregion

        /// <summary>
        /// Returns true when entry may go ahead and shows a hint for the blocking cases.
        /// </summary>
        protected override bool CheckBeforeEnterCourse()
        {
            switch (State)
            {
                case CourseState.NotStarted:
                    // For a start at 10:00, at 9:54 six minutes remain, which is more than five,
                    // so entry is refused; at 9:56 it is allowed.
                    if (StarTime - DateTime.Now > TimeSpan.FromMinutes(5))
                    {
                        UiManager.ShowHintMessage("CourseNotStarted");
                        return false;
                    }
                    // Early entry returns true without checking whether a live course page is
                    // already open.
                    return true;
                case CourseState.HasEnded:
                    UiManager.ShowHintMessage("CourseHasEnded");
                    return false;
            }
            var page = UiManager.GetPage<ILiveUsCoursePageViewModel>();
            // In any other state, entry is allowed only when no ILiveUsCoursePageViewModel page is
            // open.
            return page == null;
        }

        #region ButtonCommands

        protected override void EnterCourse(object obj)
        {
            // A visible sign-up button means the account is not signed up, so entry is ignored.
            if (SignUpCommand.IsVisible)
                return;
            base.EnterCourse(obj);
        }

        /// <summary>
        /// Async void, so any exception is caught here and logged rather than passed to the caller.
        /// </summary>
        private async void GotoCourseDetailInfo(object obj)
        {
            try
            {
                await UiManager.ShowPageAsync<ICourseDetailPageViewModel>(new CourseDetailPageViewModel(Course), false, true);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnExecuteEditAction course ex :{e}");
            }
        }

        private void OnSignedUpStateChanegd(object sender, SignUpStateChangedArgs e)
        {
            // Sign-up events for other students or other courses are ignored.
            if (e.StudentId != _accountId)
                return;
            if (e.CourseId != Id)
                return;
            var isSignedUp = e.IsSignedUp;
            // IsSignedUp and the sign-up buttons follow the event; EnterCourseCommand is left as
            // it is.
            IsSignedUp = isSignedUp;
            SignUpCommand.IsVisible = !isSignedUp;
            CancelSignUpCommand.IsVisible = isSignedUp;
        }

        private async void CancelSubscribe(object obj)
        {
            try
            {
                // IsBusy covers the server call and is cleared in finally even when the call
                // throws.
                IsBusy = true;
                var result = await TeachingManager.UnSubscribeCourseAsync(Id);
                if (result == CourseResult.Success)
                {
                    IsSignedUp = false;
                    SignUpCommand.IsVisible = true;
                    CancelSignUpCommand.IsVisible = false;
                    // After cancelling, the account can no longer enter the course.
                    EnterCourseCommand.IsVisible = false;
                    UiManager.ShowHintMessage("CancelSignedUpSuccess");
                }
                else
                {
                    // A non-success result is shown with its enum name as the hint text.
                    UiManager.ShowHintMessage(result.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Failed to cancel sign up course: {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async void SubscribeCourse(object obj)
        {
            try
            {
                IsBusy = true;
                var result = await TeachingManager.SubscribeCourseAsync(Id);
                if (result == CourseResult.Success)
                {
                    IsSignedUp = true;
                    SignUpCommand.IsVisible = false;
                    CancelSignUpCommand.IsVisible = true;
                    // Entry becomes available at once, without the state check used in the
                    // constructor.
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
                // Exceptions are only logged; the buttons keep their previous visibility.
                Logger.WriteLineError($"Subscribe course failed; {ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }

        #endregion

        protected override void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e)
        {
            if (e.CourseId == Course.Id)
            {
                // Only State and Poster items are applied; other detail items in the update are
                // not read here.
                var stateItem = e.Items.FirstOrDefault(i =>i.CourseDetailItemType == CourseDetailItemType.State);
                if (stateItem != null)
                {
                    State = stateItem.GetValue<CourseState>();
                    // The property change is raised here, after State is assigned.
                    OnPropertyChanged(() => State);
                }
                var posterItem = e.Items.FirstOrDefault(i => i.CourseDetailItemType == CourseDetailItemType.Poster);
                if (posterItem != null)
                {
                    Course.Poster = posterItem.GetValue<string>();
                    // The poster bytes are rebuilt from the new Poster value.
                    InitializePosterBytes();
                }
                // Runs for every update to this course, even one carrying neither item.
                UpdateCommandVisibility();
            }
        }

        private void UpdateCommandVisibility()
        {
            // IsSignedUp decides the branch: signed-out courses only recheck sign-up, signed-up
            // ones recheck cancel and enter.
            if (!IsSignedUp)
            {
                // Cancel and enter buttons are left as they are in this branch.
                SignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.Deadline;
            }
            else
            {
                CancelSignUpCommand.IsVisible = State == CourseState.NotStarted && DateTime.Now <= Course.StarTime;
                EnterCourseCommand.IsVisible = State == CourseState.NotStarted || State == CourseState.Started;
            }
        }
        #region Enter Course

        protected override async Task OpenLiveCourseView()
        {
            // An open student live page is reused only if it is not closed and shows this course;
            // otherwise a new page is created for it.
            if(!(UiManager.GetPage<IStudentLiveCoursePageViewModel>() is IStudentLiveCoursePageViewModel dataContext) || dataContext.IsClosed ||  dataContext.CourseId != Course.Id)
            { 
                dataContext = new StudentLiveCoursePageViewModel(Course);
            }
            await UiManager.ShowPageAsync(dataContext, true, true);
        }

        #endregion

        public override void Dispose()
        {
            // Removed before base disposal so TeachingManager no longer calls into this instance.
            TeachingManager.SignedUpStateChanged -= OnSignedUpStateChanegd;
            base.Dispose();
        }
    }
}
