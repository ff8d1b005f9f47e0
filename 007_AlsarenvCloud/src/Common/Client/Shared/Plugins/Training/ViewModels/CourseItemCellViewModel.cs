/*
 * Backs one course cell in a training list: it is built from a LocalCourse and shows that course's
 * name and its start time, converted to local time. It subscribes to the training manager's
 * CourseDetailUpdated event and refreshes either value when an update carries this course's id.
 * Tapping the cell opens a detail page for the same course. Both managers must already be
 * registered with AppManager before construction, and Dispose must be called to detach the event
 * handler.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Training.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class CourseItemCellViewModel : ViewModel, ICourseViewModel {
        private readonly ITrainingManager _trainingManager;
        /// <summary>
        /// Month/day and 24-hour time with no year, e.g. 03/07 14:05; used both at construction and
        /// on update so the display format stays the same.
        /// </summary>
        private const string DateTimeFormat = "MM/dd HH:mm";
        private readonly IUIManager _uiManager;

        private string _courseName;

        public String CourseName {
            get { return _courseName; }
            set {
                // The equality check means no PropertyChanged is raised when an update repeats the
                // current value.
                if (_courseName == value) return;
                _courseName = value;
                OnPropertyChanged(nameof(CourseName));
            }
        }

        private string _startTime;

        public String StartTime {
            get { return _startTime; }
            set {
                if (_startTime == value) return;
                _startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        public LocalCourse Course { get; }
        public ICommand TapCommand { get; }

        public CourseItemCellViewModel(LocalCourse course) {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _trainingManager = AppManager.Instance.GetManager<ITrainingManager>();

            // The manager now holds a reference to this cell until Dispose removes the handler.
            _trainingManager.CourseDetailUpdated += OnCourseDetailUpdated;
            TapCommand = new RelayCommand(OnTapped);


            // Course is set once and serves as the id filter for updates and as the course passed
            // to the detail page.
            Course = course;
            CourseName = course.Name;
            StartTime = course.StarTime.ToLocalTime().ToString(DateTimeFormat);
        }

        private void OnCourseDetailUpdated(object sender, CourseDetailUpdateArgs e) {
            // Updates for other courses are ignored.
            if (e.CourseId != Course.Id) return;

            var details = e.Items.ToList();

            if (details.Any()) {
                foreach (var detail in details) {
                    // Items of any other type are skipped; if several Name items arrive, the last
                    // one wins.
                    if (detail.CourseDetailItemType == CourseDetailItemType.Name) {
                        CourseName = detail.GetValue<String>();
                    }

                    if (detail.CourseDetailItemType == CourseDetailItemType.StarTime) {
                        // As in the constructor, the value is converted to local time for display.
                        StartTime = detail.GetValue<DateTime>().ToLocalTime().ToString(DateTimeFormat);
                    }
                }
            }
        }

        private async void OnTapped() {
            // Each tap builds a new detail page view model for the same Course.
            await _uiManager.ShowPageAsync<ICourseDetailPageViewModel>(new CourseDetailPageViewModel(Course), false, true);
        }

        public override void Dispose() {
            // Detaching the handler stops updates to a disposed cell and releases the manager's
            // reference to it.
            _trainingManager.CourseDetailUpdated -= OnCourseDetailUpdated;
            base.Dispose();
        }
    }
}
