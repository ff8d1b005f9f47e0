/*
 * Presents one training course in a list and drives what the user can do with it: enter it,
 * finish, promote, edit or delete it, or open its assistant and participant lists. The constructor
 * derives the role label, state text and command visibility from the wrapped course.
 * OnCourseDetailUpdated keeps name, state, times, poster and availability in step with pushed
 * changes. Entering runs CheckBeforeEnterCourse, a connection test and CheckHasStartedCourse, then
 * refreshes the course from TrainingManager. It then opens a participant, teacher or assistant
 * live page depending on availability and role, and assigns the course to the matching manager's
 * CurrentCourse on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Training;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels {
    public class UsCourseViewModel : AbstractCourseViewModel {


        /// <summary>
        /// Set to false by OnFilterExam before it dispatches any action, so the filter menu closes
        /// on each choice.
        /// </summary>
        private bool _isFilterOpen;

        public bool IsFilterOpen {
            get => _isFilterOpen;
            set {
                _isFilterOpen = value;
                OnPropertyChanged(() => IsFilterOpen);
            }
        }

        /// <summary>
        /// Reads and writes straight through to the wrapped course; it notifies only when the value
        /// actually changes.
        /// </summary>
        public string Information {
            get => Course.Information;
            set {
                if (Course.Information != value) {
                    Course.Information = value;
                    OnPropertyChanged(() => Information);
                }
            }
        }

        /// <summary>
        /// Bound selection of the filter menu; OnFilterExam clears it to null after every action,
        /// whether the action ran or threw.
        /// </summary>
        private string _selectFilterExam;

        public string SelectFilterExam {
            get => _selectFilterExam;
            set {
                if (_selectFilterExam != value) {
                    _selectFilterExam = value;
                    OnPropertyChanged(() => SelectFilterExam);
                }
            }
        }

        /// <summary>
        /// Holds a translated label rather than the role itself: the "Assistant" or "Participants"
        /// text, or an empty string for any other role, including teacher.
        /// </summary>
        public string _myCourseRole;

        public string MyCourseRole {
            get => _myCourseRole;
            set {
                if (value != _myCourseRole) {
                    _myCourseRole = value;
                    OnPropertyChanged(() => MyCourseRole);
                }
            }
        }

        public ButtonCommand FinishCommand { get; }

        public ButtonCommand PromoteCommand { get; }

        public ButtonCommand MoreCommand { get; }

        public ButtonCommand FilterExamCommand { get; }
        /// <summary>
        /// Set once in the constructor; OnCourseDetailUpdated does not change it when the state
        /// changes later.
        /// </summary>
        public bool HasEnded { get; set; }

        /// <summary>
        /// Fixed at construction from the course role; it controls FinishCommand and MoreCommand
        /// visibility and whether CheckHasStartedCourse may finish another course.
        /// </summary>
        public bool IsTeacher { get; }

        /// <summary>
        /// Small-class sessions are tracked separately from TrainingManager; entry is refused while
        /// this manager has a current course, and invisible courses are handed to it on entry.
        /// </summary>
        private readonly ISmallClassTrainingManager _smallClassTrainingManager;

        /// <summary>
        /// Filled once by InitFilters, so an availability change after construction does not add or
        /// remove entries.
        /// </summary>
        public List<string> FilterItems { get; }

        /// <summary>
        /// The order matters: RefreshCommandsVisibility sets FinishCommand.IsVisible, so it must
        /// run after the commands below are created.
        /// </summary>
        public UsCourseViewModel(LocalCourse course) : base(course) {
            _smallClassTrainingManager = AppManager.Instance.GetManager<ISmallClassTrainingManager>();

            FilterItems = new List<string>();
            IsTeacher = course.MyCourseRole == CourseRole.Teacher;
            // For example, an assistant gets the translated "Assistant", a participant gets
            // "Participants", and a teacher or guest gets "".
            MyCourseRole = course.MyCourseRole == CourseRole.Assistant ? TranslateHelper.Translate("Assistant") : course.MyCourseRole == CourseRole.Participant ? TranslateHelper.Translate("Participants") : "";
            UpdateCourseStateString();
            UpdateEnterCourseCommandDescription();

            HasEnded = course.State == CourseState.Ended;
            // The command parameter is the chosen filter name, which OnFilterExam matches by its
            // string form.
            FilterExamCommand =
                new ButtonCommand(OnFilterExam, "", null);
            FinishCommand = new ButtonCommand(FinishCourse, "FinishCourse") {IsVisible = IsTeacher};
            PromoteCommand = new ButtonCommand(PromoteCourse, "Promote");

            MoreCommand = new ButtonCommand(x => { }, "More") {IsVisible = IsTeacher};

            // This can override the IsTeacher-based visibility set just above; for example, an
            // Unstarted course hides FinishCommand even for a teacher.
            RefreshCommandsVisibility();
            InitFilters();
        }
        /// <summary>
        /// Adds every UsCourseFilterType name in enum order, except "Participants", which is kept
        /// only when the course is Invisible. For example, a Limited course gets no "Participants"
        /// entry.
        /// </summary>
        private void InitFilters() {
            var datas = Enum.GetValues(typeof(UsCourseFilterType));
            foreach (var data in datas) {
                var name = Enum.GetName(typeof(UsCourseFilterType), data);
                if (Course.CourseAvailability != CourseAvailability.Invisible && name == "Participants") {
                    continue;
                }

                FilterItems.Add(name);
            }
        }

        /// <summary>
        /// The handlers called below are async void, so their exceptions never propagate to this
        /// catch; each one logs its own failures. Names that match no case are ignored.
        /// </summary>
        private void OnFilterExam(object type) {
            try {
                if (type == null) {
                    return;
                }

                IsFilterOpen = false;
                switch (type.ToString()) {
                    case "Modify":
                        EditCourse(new object());
                        break;
                    case "Delete":
                        OnDelete(new object());
                        break;
                    case "Assistant":
                        ShowAssistants(new object());
                        break;
                    case "Participants":
                        ShowParticipants();
                        break;
                }
            } catch (Exception ex) {
                Logger.WriteLineError($"Filter exam datas ex {ex}");
            } finally {
                SelectFilterExam = null;
            }
        }

        /// <summary>
        /// The description is a text key: "StartCourse" by default, or "ContinueCourse" once the
        /// course is Started.
        /// </summary>
        private void UpdateEnterCourseCommandDescription() {
            EnterCourseCommand.Description = "StartCourse";
            if (State == CourseState.Started) {
                EnterCourseCommand.Description = "ContinueCourse";
            }
        }

        /// <summary>
        /// Uses the state name, except for an approved Unstarted course due within five minutes or
        /// already past its start time. For example, with a 10:00 start, at 9:56 the gap is 4
        /// minutes, so the text becomes "CourseCanBeStarted"; at 9:50 it stays "Unstarted".
        /// </summary>
        private void UpdateCourseStateString() {
            CourseStateString = State.ToString();
            if (State == CourseState.Unstarted &&
                Course.ApplyState == ApplyState.Approved &&
                 StarTime - DateTime.Now <= TimeSpan.FromMinutes(5)) {
                CourseStateString = "CourseCanBeStarted";
            }
        }

        /// <summary>
        /// Ignores updates for other courses and applies each item in order.
        /// </summary>
        protected override void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e) {
            if (e.CourseId != Course.Id) {
                return;
            }

            foreach (var item in e.Items) {
                switch (item.CourseDetailItemType) {
                    case CourseDetailItemType.Name:
                        Name = item.GetValue<string>();
                        OnPropertyChanged(() => Name);
                        break;
                    case CourseDetailItemType.State:
                        State = item.GetValue<CourseState>();
                        OnPropertyChanged(() => State);
                        // A state change resets the text to the plain state name without the
                        // five-minute rule in UpdateCourseStateString.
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
                        // A new poster string re-derives the cached poster bytes in the base
                        // class.
                        InitializePosterBytes();
                        break;
                    case CourseDetailItemType.CourseAvailability:
                        CourseAvailability = item.GetValue<CourseAvailability>();
                        break;
                    case CourseDetailItemType.CredentialCode:
                        CredentialCode = item.GetValue<string>();
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order, and the first failure shows its hint and returns
        /// false. Approval comes first, then ended or finished, then the time window, then any live
        /// session already running in the student, teacher or small-class manager.
        /// </summary>
        private bool CheckBeforeEnterCourse() {
            if (ApplyState == ApplyState.Rejected) {
                UiManager.ShowHintMessage("RejectApproval");
                return false;
            }

            if (ApplyState == ApplyState.NotApproved) {
                UiManager.ShowHintMessage("CourseNoApproved");
                return false;
            }

            if (State == CourseState.Ended || State == CourseState.Finished) {
                UiManager.ShowHintMessage("CourseHasEnded");
                return false;
            }

            // For example, with a start at 12:00 tomorrow and the time now 11:00 today, the gap is
            // 25 hours, so entry is refused as too early.
            if (StarTime - DateTime.Now > TimeSpan.FromHours(24)) {
                UiManager.ShowHintMessage("StartTooEarly");
                return false;
            }

            // The Expired state is set only on this view model's State, not sent anywhere; the
            // later RefreshCommandsVisibility calls will treat the course as expired.
            if (State == CourseState.Unstarted && DateTime.Now - StarTime > TimeSpan.FromHours(24)) {
                State = CourseState.Expired;
                UiManager.ShowHintMessage("CourseHasOverdue");
                return false;
            }

            if (TrainingManager.StudentLive.CurrentCourse != null) {
                Logger.WriteLineInfo("CannotTeachingWhenAttendCourse CurrentCourse:" + TrainingManager.StudentLive.CurrentCourse.Name);
                UiManager.ShowHintMessage("CannotTeachingWhenAttendCourse");
                return false;
            }

            // Re-entering the same course gets a duplicate hint; otherwise the hint depends on
            // this course's role.
            if (TrainingManager.TeacherLive.CurrentCourse != null) {
                if (TrainingManager.TeacherLive.CurrentCourse?.Id == Course.Id) {
                    UiManager.ShowHintMessage("EnterDuplicateCourse");
                } else {
                    if (Course.MyCourseRole == CourseRole.Assistant) {
                        UiManager.ShowHintMessage("CannotBeAssistantWhenTeaching");
                    } else if (Course.MyCourseRole == CourseRole.Guest) {
                        UiManager.ShowHintMessage("CannotBeGuestWhenTeaching");
                    } else {
                        UiManager.ShowHintMessage("IsTeachingNow");
                    }
                }

                return false;
            }

            if (_smallClassTrainingManager.CurrentCourse != null) {
                if (_smallClassTrainingManager.CurrentCourse?.Id == Course.Id) {
                    UiManager.ShowHintMessage("EnterDuplicateCourse");
                } else {
                    if (Course.MyCourseRole == CourseRole.Assistant) {
                        UiManager.ShowHintMessage("CannotBeAssistantWhenTeaching");
                    } else if (Course.MyCourseRole == CourseRole.Guest) {
                        UiManager.ShowHintMessage("CannotBeGuestWhenTeaching");
                    } else {
                        UiManager.ShowHintMessage("IsTeachingNow");
                    }
                }

                return false;
            }

            if (TrainingManager.StudentLive.CurrentCourse != null) {
                if (TrainingManager.StudentLive.CurrentCourse?.Id == Course.Id) {
                    UiManager.ShowHintMessage("EnterDuplicateCourse");
                } else {
                    UiManager.ShowHintMessage("CannotBeTeacherWhenAssistant");
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Only adjusts visibility for the listed states; any other state leaves both commands as
        /// they were. EnterCourseCommand is only ever hidden here, never shown again.
        /// </summary>
        private void RefreshCommandsVisibility() {
            switch (State) {
                case CourseState.Ended:
                    FinishCommand.IsVisible = false;
                    EnterCourseCommand.IsVisible = false;

                    break;
                case CourseState.Started:
                    FinishCommand.IsVisible = IsTeacher;
                    break;
                case CourseState.Unstarted:
                    FinishCommand.IsVisible = false;
                    break;
                case CourseState.Expired:
                    FinishCommand.IsVisible = false;
                    EnterCourseCommand.IsVisible = false;
                    break;
                case CourseState.Pause:
                case CourseState.Paused:
                    EnterCourseCommand.IsVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Any result other than Success is reported as a failure.
        /// </summary>
        private async void FinishCourse(object obj) {
            var result = await TrainingManager.TeacherLive.FinishCourseAsync(Course.Id);
            UiManager.ShowHintMessage(result == CourseResult.Success ? "HasEnded" : "FinishCourseFailed");
        }

        /// <summary>
        /// IsCanModify decides from the course state whether editing is allowed.
        /// </summary>
        private async void EditCourse(object obj) {
            if (!Course.State.IsCanModify()) {
                UiManager.ShowHintMessage("CoursesCannotBeEdited");
                return;
            }

            try {
                await UiManager.ShowPageAsync<IEditCoursePageViewModel>(new EditCoursePageViewModel(Course), false, true);
            } catch (Exception ex) {
                Logger.WriteLineError($"Show EditCourse Page error {ex}");
            }
        }
        private async void PromoteCourse(object obj) {
            try {
                // Both paused states and Limited availability block promotion before the page is
                // opened.
                if (State == CourseState.Paused || State == CourseState.Pause) {
                    UiManager.ShowHintMessage("CantPromoteCourse");
                    return;
                }
                if (CourseAvailability == CourseAvailability.Limited) {
                    UiManager.ShowHintMessage("CantPromoteLimitedCourse");
                    return;
                }
                await UiManager.ShowPageAsync<IPromoteCoursePageViewModel>(new PromoteCoursePageViewModel(Course.Id, Course.Name), false, true);
            } catch (Exception ex) {
                Logger.WriteLineError($"Show Promote Course Page error {ex}");
            }
        }
        private async void OnDelete(object o) {
            try {
                // IsCanDelete gates deletion by state, and the confirmation box below must be
                // answered Yes before anything is sent.
                if (!Course.State.IsCanDelete()) {
                    UiManager.ShowHintMessage("CannotRemoveStartedCourse");
                    return;
                }

                // IsBusy is reset on success here, and by the catch when the delete throws.
                if (UiManager.ShowMessageBox("Warning", "ConfirmToRemoveCourse", MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes) {
                    IsBusy = true;
                    await TrainingManager.DeleteCourseAsync(Course.Id);
                    IsBusy = false;
                }
            } catch (Exception ex) {
                IsBusy = false;
                UiManager.ShowHintMessage("DeleteCourseFailed");
                Logger.WriteLineError($"Delete course error {ex}");
            }
        }

        /// <summary>
        /// Steps run in order: local checks, connection test, the other-started-course check, and a
        /// refresh from the server. Then the course is routed to a live page by availability and
        /// role. A participant or guest in a course that is not Invisible gets no page.
        /// </summary>
        protected override async void EnterCourse(object obj) {
            if (!CheckBeforeEnterCourse()) {
                return;
            }

            if (!VCloudClientManager.IsConnected) {
                UiManager.ShowHintMessage("NetworkDisconnection");
                return;
            }

            // If CheckHasStartedCourse returns true, entry stops; if it throws, the error is
            // logged and entry continues. The finally block clears IsBusy on all three paths.
            try {
                IsBusy = true;
                if (await CheckHasStartedCourse()) {
                    return;
                }
            } catch (Exception ex) {
                Logger.WriteLineError($" Check teacher  has started course error ex: {ex}");
            } finally {
                IsBusy = false;
            }

            // When the server copy is found, its live fields replace the local ones; when it is
            // null, the local values are used as they are.
            var course = await TrainingManager.GetCourseById(Course.Id, IsTeacher);
            if (course != null) {
                Course.State = course.State;
                CourseStateString = course.State.ToString();
                Course.TeacherState = course.TeacherState;
                Course.TerminalId = course.TerminalId;
                Course.LiveDataSourceType = course.LiveDataSourceType;
                Course.ScreenChannel = course.ScreenChannel;
                Course.CourseNotice = course.CourseNotice;   
            }

            // Invisible courses go to the participant live page for every role except assistant,
            // including the teacher role.
            if (Course.CourseAvailability == CourseAvailability.Invisible &&
                Course.MyCourseRole != CourseRole.Assistant) {

                // An existing page view model is reused and re-initialized with this course;
                // otherwise a new one is built.
                var live = UiManager.GetPageViewModel<IParticipantCourseLivePageViewModel>() as ParticipantCourseLivePageViewModel;
                if (live == null) {
                    live = new ParticipantCourseLivePageViewModel(Course);
                    Logger.WriteLineInfo($"Create LiveUsCoursePageViewModel {live.GetHashCode()}");
                } else {
                    live.Initialize(Course);
                }

                await UiManager.ShowPageAsync<IParticipantCourseLivePageViewModel>(live);
                try {
                    live.IsBusy = true;
                    // The page is shown first with a busy indicator, and the CurrentCourse setter
                    // then runs off the UI thread.
                    await Task.Run(() => _smallClassTrainingManager.CurrentCourse = Course);
                } catch (Exception ex) {
                    Logger.WriteLineError($"Teacher EnterCourse() ex: {ex}");
                } finally {
                    live.IsBusy = false;
                }

                return;

            }

            if (Course.MyCourseRole == CourseRole.Teacher) {
                // Teacher entry needs PushApp.exe in the application base directory; the exception
                // thrown when it is missing is not caught in this method.
                var pushAppPath = global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"PushApp.exe");
                if (!global::System.IO.File.Exists(pushAppPath)) {
                    throw new InvalidOperationException($"Training Push App Not Found!");
                }

                var live = UiManager.GetPageViewModel<ITeacherCourseLivePageViewModel>() as TeacherCourseLivePageViewModel;
                if (live == null) {
                    live = new TeacherCourseLivePageViewModel();
                    Logger.WriteLineInfo($"Create LiveUsCoursePageViewModel {live.GetHashCode()}");
                } else {
                    // Only a reused page gets Initialize and SetMoreMember(true); a new page
                    // starts from its constructor.
                    live.Initialize();
                    live.SetMoreMember(true);
                }

                await UiManager.ShowPageAsync<ITeacherCourseLivePageViewModel>(live);
                try {
                    live.IsBusy = true;
                    await Task.Run(() => TrainingManager.TeacherLive.CurrentCourse = Course);
                    // Runs only after the course has been assigned to TeacherLive, and is skipped
                    // if that assignment throws.
                    live.SetTeacherChatLiveViewModel();
                } catch (Exception ex) {
                    Logger.WriteLineError($"Teacher EnterCourse() ex: {ex}");
                } finally {
                    live.IsBusy = false;
                }

            } else if (Course.MyCourseRole == CourseRole.Assistant) {
                IAssistantCourseLivePageViewModel live = UiManager.GetPageViewModel<IAssistantCourseLivePageViewModel>();
                if (live == null) {
                    live = new AssistantCourseLivePageViewModel();
                }
                // The state message is set before the page is shown: "TeacherHasOffline" for a
                // started course whose teacher is not Presenting, and "CourseNotStarted" for an
                // unstarted one. The cast requires the concrete AssistantCourseLivePageViewModel.
                if (Course.State == CourseState.Started) {
                    if (Course.TeacherState != TeacherState.Presenting) {
                        ((AssistantCourseLivePageViewModel)live).UpdateCourseStateMessage("TeacherHasOffline");
                    }
                } else if (Course.State == CourseState.Unstarted) {
                    ((AssistantCourseLivePageViewModel)live).UpdateCourseStateMessage("CourseNotStarted");
                }

                await UiManager.ShowPageAsync<IAssistantCourseLivePageViewModel>(live, true, true);
                try {
                    live.IsBusy = true;

                    await Task.Run(() => {
                        // For a terminal-sourced course, the terminal info is fetched first, so it
                        // is already on the course when StudentLive receives it.
                        if (Course.LiveDataSourceType == LiveDataSourceType.Terminal) {
                            var liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
                            Course.TerminalInfo = liveUsManager.GetTerminalLiveInfo(Course.TerminalId);
                        }
                        TrainingManager.StudentLive.CurrentCourse = Course;
                    });
                   
                } catch (Exception ex) {
                    Logger.WriteLineError($"Recorder UpdateCourse() ex: {ex}");
                } finally {
                    live.IsBusy = false;
                }
            }
        }

        private async void ShowParticipants() {
            try {
                // Opens the participant list with the Participants filter type.
                var viewModel = new CourseParticipantsViewModel(Course.Id, UsCourseFilterType.Participants);
                await UiManager.ShowPageAsync<ICourseParticipantsViewModel>(viewModel, false, true);
            } catch (Exception ex) {
                Logger.WriteLineError($"ShowParticipants error : {ex}");
            }
        }
        /// <summary>
        /// Opens the guest list page for this course; failures are logged.
        /// </summary>
        private async void ShowGuests(object obj) {
            try {
                var viewModel = new CourseGuestsViewModel(Course.Id);
                await UiManager.ShowPageAsync<ICourseGuestsViewModel>(viewModel, false, true);
            } catch (Exception ex) {
                Logger.WriteLineError($"ShowGuestsAsync error : {ex}");
            }
        }

        private async void ShowAssistants(object obj) {
            try {
                // Passes the course availability along with its id to the assistant list page.
                var viewModel = new CourseAssistantsViewModel(Course.Id, Course.CourseAvailability);
                await UiManager.ShowPageAsync<ICourseAssistantsViewModel>(viewModel, false, true);
            } catch (Exception ex) {
                Logger.WriteLineError($"ShowAssistantsAsync error : {ex}");
            }
        }

        /// <summary>
        /// Returning true blocks entry. It looks for another applied course, taught by the current
        /// account, in the Started or Info state. A teacher who confirms has that course finished;
        /// only a Fail result blocks, so any other result lets entry go on. Declining blocks entry,
        /// and a non-teacher or no match returns false.
        /// </summary>
        private async Task<bool> CheckHasStartedCourse() {
            var accountId = AppManager.Instance.GetManager<IAccountManager>().CurrentAccountDetail.Id;
            var hasStartedCourse = TrainingManager.AppliedCourses.FirstOrDefault(
                x => (x.State == CourseState.Started || x.State == CourseState.Info) &&
                   x.TeacherId == accountId && x.Id != Course.Id);
            if (hasStartedCourse != null && IsTeacher) {

                if (UiManager.ShowMessageBox("Warning", CourseResult.BeforeCourseNotEnd.ToString(), MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes) {
                    var finishResult = await TrainingManager.TeacherLive.FinishCourseAsync(hasStartedCourse.Id);
                    if (finishResult == CourseResult.Fail) {
                        UiManager.ShowHintMessage("FinishCourseFailed");
                        return true;
                    }

                    return false;
                }

                return true;
            }

            return false;

        }
    }
}
