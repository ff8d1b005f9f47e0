/*
 * Keeps one course tab's observable Courses list in step with the training manager while the tab
 * is active. Collection-change events arrive in OnAppliedCourseCollectionChanged. Under a lock, it
 * removes departed courses and wraps each new LocalCourse in a view model, then hands each one to
 * AddCourse on the main dispatcher and blocks until that runs. AddCourse places each item so the
 * list stays grouped by the rank from GetCourseOrder. Within a group, live courses run by start
 * time ascending and ended or overdue ones descending. Detail updates patch a course's model, and
 * a new state re-inserts the course through AddCourse so it moves to its new group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Training.ViewModels
{
    public class CourseTabItemViewModel : AbstractCourseTabItemViewModel
    {
        private readonly string _accountId;
        private bool _isShowCategories;

        /// <summary>
        /// Raises a change notification only when the value differs, so the constructor setting
        /// false on a fresh instance raises nothing.
        /// </summary>
        public override bool IsShowCategories
        {
            get => _isShowCategories;
            set
            {
                if (_isShowCategories != value)
                {
                    _isShowCategories = value;
                    OnPropertyChanged(() => IsShowCategories);
                }
            }
        }

        public CourseFilter CourseFilter { get; }

        /// <summary>
        /// States whose groups are sorted by start time descending rather than ascending, both in
        /// OrderCourses and in AddCourse's insertion rules.
        /// </summary>
        private readonly List<CourseState> _endedAndOverdueCourseStates =
            new List<CourseState> { CourseState.HasEnded, CourseState.Overdue };

        /// <summary>
        /// Serializes whole collection-change batches so removals and additions from overlapping
        /// events do not interleave; the dispatcher work queued by OnCourseDetailUpdate does not
        /// take it.
        /// </summary>
        private readonly object _coursesListLock = new object();
        /// <summary>
        /// Starts signalled. Each dispatcher call resets it, the delegate sets it in a finally
        /// block, and the event thread waits on it, so that thread resumes only after the list
        /// change has run, even if it threw.
        /// </summary>
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(true);

        public CourseTabItemViewModel(string actionDescription, CourseFilter courseFilter) : base(actionDescription)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            // Read once here; every ownership check in the change handler compares a course's
            // TeacherId against this cached value.
            _accountId = localDataManager.AccountId;
            CourseFilter = courseFilter;
            IsShowCategories = false;
        }

        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            // Handlers are attached only while the tab is active and detached when it goes
            // inactive, so changes raised while inactive are never applied to this list.
            if (Active)
            {
                TrainingManager.AppliedCourseCollectionChanged += OnAppliedCourseCollectionChanged;
                TrainingManager.CourseDetailUpdated += OnCourseDetailUpdate;
            }
            else
            {
                TrainingManager.AppliedCourseCollectionChanged -= OnAppliedCourseCollectionChanged;
                TrainingManager.CourseDetailUpdated -= OnCourseDetailUpdate;
            }
        }

        /// <summary>
        /// Handle the update of the course details.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCourseDetailUpdate(object sender, CourseDetailUpdateArgs e)
        {
            var courseId = e.CourseId;
            var items = e.Items.ToList();
            // An update with no items does nothing; the items are materialized once so the loop
            // below enumerates a fixed list.
            if (items.Any()) {
                // Update course state.
                var existCourse = (AbstractCourseViewModel)Courses.FirstOrDefault(c => c.Id == courseId);
                if (existCourse != null)
                {
                    foreach (var item in items)
                    {
                        if (item.CourseDetailItemType==CourseDetailItemType.State)
                        {
                            var courseState = item.GetValue<CourseState>();
                            // An Offline state is skipped, so the course keeps its current state
                            // and position.
                            if (courseState!=CourseState.Offline)
                            {
                                // The model state changes at once on the calling thread, while the
                                // view model state and list position change later, because
                                // BeginInvoke queues the work without waiting.
                                existCourse.Course.State = courseState;
                                PlatformManager.MainDispatcher.BeginInvoke(() =>
                                {
                                    existCourse.State = courseState;
                                    // Re-insert so the course moves to its new state group.
                                    if (Courses.Remove(existCourse))
                                    {
                                        AddCourse(existCourse);
                                        // AddCourse inserts nothing for a state it cannot place,
                                        // such as HasCancelled when no other HasCancelled course
                                        // is listed, so this appends the course at the end instead
                                        // of losing it.
                                        if (!Courses.Contains(existCourse))
                                        {
                                            Courses.Add(existCourse);
                                        }
                                    }
                                });
                            }
                        }
                        // Teacher state and avatar only change the underlying course model on the
                        // calling thread and never move the item.
                        if (item.CourseDetailItemType == CourseDetailItemType.TeacherState)
                        {
                            var state = item.GetValue<TeacherState>();
                            existCourse.Course.TeacherState = state;
                        }
                        if (item.CourseDetailItemType == CourseDetailItemType.SmallAvatar)
                        {
                            var avatar = item.GetValue<byte[]>();
                            existCourse.Course.Teacher.SmallAvatar = avatar;
                        }
                    }
                }
            }
        }

        private void OnAppliedCourseCollectionChanged(object sender, IUS.Common.Args.CollectionChangedArgs<LocalCourse> args)
        {
            try
            {
                // If the filter is not MyCreated and an added course is taught by the current account, the change is ignored.
                if (CourseFilter != CourseFilter.MyCreated &&
                    args.AddedItems.Any(c => c.TeacherId == _accountId))
                {
                    // Returning here also drops any removed items carried by the same event.
                    return;
                }

                lock (_coursesListLock)
                {
                    if (args.RemovedItems != null)
                    {
                        foreach (var item in args.RemovedItems)
                        {
                            // Matching is by Id, so a removed course that this tab does not show
                            // is ignored.
                            var existedCourse = Courses.FirstOrDefault(c => c.Id == item.Id);
                            if (existedCourse != null)
                            {
                                _manualResetEvent.Reset();
                                // The event thread waits on the reset event until the removal has
                                // run on the main dispatcher, so the next lookup sees the updated
                                // list.
                                PlatformManager.MainDispatcher.Invoke(() =>
                                {
                                    try
                                    {
                                        Courses.Remove(existedCourse);
                                    }
                                    finally
                                    {
                                        _manualResetEvent.Set();
                                    }
                                });
                                _manualResetEvent.WaitOne();
                            }
                        }
                    }

                    if (args.AddedItems != null)
                    {
                        // Added courses are handled in rank, start time and creation time order,
                        // so each AddCourse call works against a list already built in that order.
                        foreach (var item in OrderCourses(args.AddedItems))
                        {
                            var course = Courses.FirstOrDefault(c => c.Id == item.Id);
                            // A course already listed by Id is not added again, so a repeated add
                            // notification leaves a single entry.
                            if (course == null)
                            {
                                AbstractCourseViewModel viewModel;
                                if (item.TeacherId == _accountId)
                                {
                                    viewModel = new UsCourseViewModel(item);

                                    var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                                    // The avatar always comes from the current account, while the
                                    // name is filled in only when the course carries none.
                                    item.Teacher.SmallAvatar = accountManager.CurrentAccountDetail.SmallAvatar;
                                    if (string.IsNullOrEmpty(item.Teacher.Name))
                                    {
                                        item.Teacher.Name = accountManager.CurrentAccountDetail.DisplayName;
                                    }

                                }
                                else
                                {
                                    // The second argument is true only when this tab shows
                                    // subscribed courses.
                                    viewModel = new OtherCourseViewModel(item,
                                        CourseFilter == CourseFilter.Subscribed);
                                }
                                _manualResetEvent.Reset();
                                PlatformManager.MainDispatcher.Invoke(() =>
                                {
                                    try
                                    {
                                        AddCourse(viewModel);
                                    }
                                    finally
                                    {
                                        _manualResetEvent.Set();
                                    }
                                });
                                _manualResetEvent.WaitOne();
                            }
                        }
                    }

                    // Runs after every batch, including one that added or removed nothing.
                    UpdateCoursesStateString();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed; the lock is already released here, and
                // courses handled before the failure stay in the list.
                Logger.WriteLineError($"load couse failed:{ex}");
            }
        }

        private void UpdateCoursesStateString()
        {
            if (CourseFilter==CourseFilter.MyCreated)
            {
                // Only the MyCreated tab marks courses that are NotStarted, have ApplyState Passed
                // and start at most five minutes from now, which includes start times already past
                // because the difference is then negative; a course starting at 10:03 qualifies at
                // 9:58 but not at 9:57.
                var coursesCanBeStarted =
                    Courses.OfType<AbstractCourseViewModel>()
                        .Where(c => c.State == CourseState.NotStarted
                                    && c.ApplyState==ApplyState.Passed
                                    && c.StarTime - DateTime.Now <= TimeSpan.FromMinutes(5));
                foreach (var course in coursesCanBeStarted)
                {
                    course.CourseStateString = "CourseCanBeStarted";
                }
            }
        }

        private IEnumerable<LocalCourse> OrderCourses(IEnumerable<LocalCourse> courses)
        {
            // Live states come first, by rank, then earliest start, then creation time. Ended and
            // overdue follow, by rank, then latest start first. For example, a Started, a
            // NotStarted at 9:00 and a HasEnded course come out in that order.
            var notEndedOrOverdueCourses = courses.Where(c => !_endedAndOverdueCourseStates.Contains(c.State))
                .OrderBy(c => GetCourseOrder(c.State))
                .ThenBy(c => c.StarTime)
                .ThenBy(c => c.CreateTime);
            var endedAndOverdueCourses = courses.Where(c => _endedAndOverdueCourseStates.Contains(c.State))
                .OrderBy(c => GetCourseOrder(c.State))
                .ThenByDescending(c => c.StarTime)
                .ThenBy(c => c.CreateTime);
            return notEndedOrOverdueCourses.Concat(endedAndOverdueCourses);
        }

        /// <summary>
        /// Rank of each state group from the top of the list; any state not named here gets 999 and
        /// sorts after all of them.
        /// </summary>
        int GetCourseOrder(CourseState State)
        {
            switch (State)
            {
                case CourseState.Started:
                    return 0;
                case CourseState.Offline:
                    return 1;
                case CourseState.Approved:
                    return 2;
                case CourseState.NoApproval:
                    return 3;
                case CourseState.RejectApproval:
                    return 4;
                case CourseState.NotStarted:
                    return 5;
                case CourseState.HasEnded:
                    return 6;
                case CourseState.Overdue:
                    return 7;
                case CourseState.HasCancelled:
                    return 8;
            }

            return 999;
        }

        /// <summary>
        /// Inserts one view model into Courses on the main dispatcher without re-sorting, relying
        /// on the list already being grouped by state rank. It reads a typed snapshot and tries
        /// three placements in turn: same state with the exact same start time, then any item of
        /// the same state, then the group boundary counted from earlier-ranked states.
        /// </summary>
        private void AddCourse(AbstractCourseViewModel courseViewModel)
        {
            var courses = Courses.ToList().OfType<AbstractCourseViewModel>().ToList();

            var sameStateItems = courses
                .Where(c => c.State == courseViewModel.State && c.StarTime == courseViewModel.StarTime).OrderBy(c => c.CreateTime).ToList();
            // Ties on state and start time are placed by creation time. A live course goes before
            // the first tied item created later, or after the last tied item if none is later.
            // Ended and overdue courses swap those offsets, going after the later-created item or
            // before the last one.
            if (sameStateItems.Any())
            {
                var nextItem = sameStateItems.FirstOrDefault(c => c.CreateTime > courseViewModel.CreateTime);
                if (nextItem == null)
                {
                    var index = Courses.IndexOf(sameStateItems.Last());
                    if (_endedAndOverdueCourseStates.Contains(courseViewModel.State))
                    {
                        Courses.Insert(index, courseViewModel);
                    }
                    else
                    {
                        Courses.Insert(index + 1, courseViewModel);
                    }
                }
                else
                {
                    var index = Courses.IndexOf(nextItem);
                    if (_endedAndOverdueCourseStates.Contains(courseViewModel.State))
                    {
                        Courses.Insert(index + 1, courseViewModel);
                    }
                    else
                    {
                        Courses.Insert(index, courseViewModel);
                    }
                }
            }
            else
            {
                var nexstateItem = courses.FirstOrDefault(c => c.State == courseViewModel.State);
                // No course of this state is listed yet, so the index is the number of courses in
                // all earlier-ranked states; with two Started and one Approved course, a new
                // NoApproval course goes at index 3.
                if (nexstateItem == null)
                {
                    switch (courseViewModel.State)
                    {
                        case CourseState.Started:
                            Courses.Insert(0, courseViewModel);
                            break;
                        case CourseState.Offline:
                            var index1 = courses.Count(c => c.State == CourseState.Started);
                            Courses.Insert(index1, courseViewModel);
                            break;
                        case CourseState.Approved:
                            var index2 = courses.Count(c => c.State == CourseState.Started || c.State == CourseState.Offline);
                            Courses.Insert(index2, courseViewModel);
                            break;
                        case CourseState.NoApproval:
                            var index3 = courses.Count(c => c.State == CourseState.Started ||
                                                            c.State == CourseState.Offline ||
                                                            c.State == CourseState.Approved);
                            Courses.Insert(index3, courseViewModel);
                            break;
                        case CourseState.RejectApproval:
                            var index4 = courses.Count(c => c.State == CourseState.Started ||
                                                            c.State == CourseState.Offline ||
                                                            c.State == CourseState.Approved ||
                                                            c.State == CourseState.NoApproval);
                            Courses.Insert(index4, courseViewModel);
                            break;
                        case CourseState.NotStarted:
                            var index5 = courses.Count(c => c.State == CourseState.Started ||
                                                            c.State == CourseState.Offline ||
                                                            c.State == CourseState.Approved ||
                                                            c.State == CourseState.NoApproval ||
                                                            c.State == CourseState.RejectApproval);
                            Courses.Insert(index5, courseViewModel);
                            break;
                        case CourseState.HasEnded:
                            var index6 = courses.Count(c =>
                                c.State == CourseState.Started ||
                                c.State == CourseState.Offline ||
                                c.State == CourseState.Approved ||
                                c.State == CourseState.NoApproval ||
                                c.State == CourseState.RejectApproval ||
                                c.State == CourseState.NotStarted);
                            Courses.Insert(index6, courseViewModel);
                            break;
                        case CourseState.Overdue:
                            var index7 = courses.Count(c =>
                                c.State == CourseState.Started ||
                                c.State == CourseState.Offline ||
                                c.State == CourseState.Approved ||
                                c.State == CourseState.NoApproval ||
                                c.State == CourseState.RejectApproval ||
                                c.State == CourseState.NotStarted ||
                                c.State == CourseState.HasEnded);
                            Courses.Insert(index7, courseViewModel);
                            break;
                        // Nothing is inserted for HasCancelled or any other state; the
                        // state-change path in OnCourseDetailUpdate appends such a course itself.
                        default:
                            break;
                    }
                }
                else
                {
                    if (_endedAndOverdueCourseStates.Contains(courseViewModel.State))
                    {
                        // For ended and overdue groups, sorted latest start first, this finds the
                        // same-state item with the nearest later start; in a group 11:00, 10:00,
                        // 9:00 a course starting at 10:30 lands right after 11:00.
                        nexstateItem = courses.Where(c => c.State == courseViewModel.State &&
                                                          c.StarTime > courseViewModel.StarTime)
                            .OrderByDescending(c => c.StarTime)
                            .ThenBy(c => c.CreateTime)
                            .LastOrDefault();
                    }
                    else
                    {
                        // For live groups, sorted earliest start first, this finds the same-state
                        // item with the nearest earlier start, the latest-created one on ties; in
                        // a group 9:00, 10:00, 11:00 a course starting at 10:30 lands right after
                        // 10:00.
                        nexstateItem = courses.Where(c => c.State == courseViewModel.State &&
                                                          c.StarTime < courseViewModel.StarTime)
                            .OrderBy(c => c.StarTime)
                            .ThenBy(c => c.CreateTime)
                            .LastOrDefault();   
                    }
                    
                    int index = 0;
                    if (nexstateItem != null)
                    {
                        // The index comes from the typed snapshot, and the new item goes
                        // immediately after the neighbour found.
                        index = courses.IndexOf(nexstateItem) + 1;
                    }
                    else
                    {
                        // With no such neighbour the course goes before the first item of its
                        // state and heads the group.
                        index = courses.IndexOf(courses.FirstOrDefault(c => c.State == courseViewModel.State));
                    }
                    Courses.Insert(index, courseViewModel);
                }
            }
        }
    }
}
