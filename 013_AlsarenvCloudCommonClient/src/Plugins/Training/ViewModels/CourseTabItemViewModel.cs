/*
 * Keeps one tab's course list in step with training events and in a fixed display order. The tab
 * subscribes to two TrainingManager events while it is active and unsubscribes when it goes
 * inactive. Collection changes are applied under a lock, each removal and insertion pushed to the
 * main dispatcher one at a time and awaited. New courses are first sorted by OrderCourses and then
 * placed by AddCourse, and the All tab then refreshes its start hint. Detail updates patch fields
 * of a course already listed, and a state change re-inserts it through AddCourse so it lands in
 * its new state group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Common.Client.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Tab中的课程列表
    /// </summary>
    public class CourseTabItemViewModel : AbstractCourseTabItemViewModel
    {
        /// <summary>
        /// Read once in the constructor from ILocalDataManager; outside the All tab, added courses
        /// whose TeacherId equals this value are dropped.
        /// </summary>
        private readonly string _accountId;

        /// <summary>
        /// Tab展示类型
        /// </summary>
        public override bool IsShowCategories { 
            get =>_isShowCategories; 
            set
            {
                // Notification is raised only on a real change, so repeated assignments of the
                // same value are silent.
                if (_isShowCategories != value)
                {
                    _isShowCategories = value;
                    OnPropertyChanged(() => IsShowCategories);
                }
            }
        }

        private bool _isShowCategories;

        /// <summary>
        /// 课程类型（个人制课，我的，全部）
        /// </summary>
        public CourseFilter CourseFilter { get; }

        /// <summary>
        /// 这两种状态的课程要沉到底部
        /// </summary>
        readonly List<CourseState> _endedAndOverdueCourseStates = new List<CourseState> { CourseState.Paused, CourseState.Finished };

        /// <summary>
        /// Serialises calls to OnAppliedCourseCollectionChanged, so one batch of removals and
        /// additions finishes before another batch starts reading Courses.
        /// </summary>
        readonly object _coursesListLock = new object();
        /// <summary>
        /// Starts signalled. It is reset before each dispatcher call and set in the callback's
        /// finally block, so the waiting thread resumes even when the UI action throws.
        /// </summary>
        readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(true);

        public CourseTabItemViewModel(string actionDescription, CourseFilter courseFilter) : base(actionDescription)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _accountId = localDataManager.AccountId;
            CourseFilter = courseFilter;
            // The backing field already starts false, so this assignment raises no change
            // notification.
            IsShowCategories = false;
        }

        /// <summary>
        /// 进入页面前台事件
        /// </summary>
        protected override void OnActiveChanged()
        {
            base.OnActiveChanged();
            // Handlers are attached only while the tab is active, so an inactive tab misses events
            // and does not update its list.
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
        /// 课程更新
        /// 改变课程中属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCourseDetailUpdate(object sender, CourseDetailUpdateArgs e)
        {
            var courseId = e.CourseId;
            // Materialised once, so Any and the loop below do not enumerate the event's items
            // twice.
            var items = e.Items.ToList();
            if (items.Any())
            {
                // Updates for a course not in this tab are ignored; a state change moves the
                // course to its new state group.
                var existCourse = (AbstractCourseViewModel)Courses.FirstOrDefault(c => c.Id == courseId);
                if (existCourse != null)
                {
                    foreach (var item in items)
                    {
                        if (item.CourseDetailItemType == CourseDetailItemType.State)
                        {
                            var state = item.GetValue<CourseState>();
                            // ReadyForMinutes updates are ignored entirely: neither the model
                            // state nor the course's position changes.
                            if (state != CourseState.ReadyForMinutes)
                            {
                                // The model's state is set at once on the event thread, while the
                                // view model's state and its position are updated later on the
                                // dispatcher.
                                existCourse.Course.State = state;
                                PlatformManager.MainDispatcher.BeginInvoke(() =>
                                {
                                    existCourse.State = state;
                                    // Re-insert so the course moves to its new state group.
                                    if (Courses.Remove(existCourse))
                                    {
                                        AddCourse(existCourse);
                                        // When no course shares the new state and that state is
                                        // outside AddCourse's switch, AddCourse inserts nothing,
                                        // so the course is appended at the end to keep it listed.
                                        if (!Courses.Contains(existCourse))
                                        {
                                            Courses.Add(existCourse);
                                        }
                                    }
                                });
                            }
                        }
                        else if (item.CourseDetailItemType == CourseDetailItemType.TeacherState)
                        {
                            var state = item.GetValue<TeacherState>();
                            // This and the other non-State items only change fields of the
                            // underlying course; the course keeps its place in the list.
                            existCourse.Course.TeacherState = state;
                        }
                        else if (item.CourseDetailItemType == CourseDetailItemType.SmallAvatar)
                        {
                            var smallAvatar = item.GetValue<byte[]>();
                            existCourse.Course.Teacher.SmallAvatar = smallAvatar;
                        }
                        else if (item.CourseDetailItemType == CourseDetailItemType.CourseAvailability)
                        {
                            existCourse.Course.CourseAvailability = item.GetValue<CourseAvailability>();
                        }
                        else if (item.CourseDetailItemType == CourseDetailItemType.CredentialCode)
                        {
                            existCourse.Course.CredentialCode = item.GetValue<string>();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 应答状态改变（新增、删除）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param> 
        private void OnAppliedCourseCollectionChanged(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<LocalCourse> args)
        {
            try
            {
                // Outside the All tab, the courses taught by the current account are left out.
                var addedItems = CourseFilter != CourseFilter.All ? args.AddedItems?.Where(c => c.TeacherId != _accountId).ToList() : args.AddedItems;

                lock (_coursesListLock)
                {
                    // Removals run before additions and are not filtered by teacher, so any listed
                    // course with a removed Id leaves this tab, whatever its filter.
                    if (args.RemovedItems != null)
                    {
                        foreach (var item in args.RemovedItems)
                        {
                            var existedCourse = Courses.FirstOrDefault(c => c.Id == item.Id);
                            if (existedCourse != null)
                            {
                                // Reset, dispatch, then wait: the worker thread blocks until the
                                // UI callback has run, so the next Id lookup sees the list after
                                // this removal.
                                _manualResetEvent.Reset();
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

                    if (addedItems != null)
                    {
                        // Sorting the batch first means courses are inserted in display order, so
                        // each AddCourse call finds its neighbours already placed.
                        foreach (var item in OrderCourses(addedItems))
                        {
                            // Courses already listed are skipped. Because each insertion is
                            // awaited, a repeated Id later in the same batch is skipped too.
                            if (Courses.FirstOrDefault(c => c.Id == item.Id) == null)
                            {

                                AbstractCourseViewModel viewModel = null;
                                // For these three roles the course's teacher avatar is overwritten
                                // with the current account's avatar, and the display name fills in
                                // only when the teacher name is empty.
                                if (item.MyCourseRole == CourseRole.YisiUser ||
                                    item.MyCourseRole == CourseRole.LocalUser ||
                                    item.MyCourseRole == CourseRole.LdapUser)
                                {
                                    viewModel = new UsCourseViewModel(item);

                                    var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                                    item.Teacher.SmallAvatar = accountManager.CurrentAccountDetail.SmallAvatar;
                                    if (string.IsNullOrEmpty(item.Teacher.Name))
                                    {
                                        item.Teacher.Name = accountManager.CurrentAccountDetail.DisplayName;
                                    }
                                }
                                else
                                {
                                    // The second argument is true only on the Owned tab.
                                    viewModel = new OtherCourseViewModel(item, CourseFilter == CourseFilter.Owned);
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
                                // Same handshake as for removals: the next course is looked up
                                // only after this one is in the list.
                                _manualResetEvent.WaitOne();
                            }
                        }
                    }
                    // Runs after every batch, including one with nothing added or removed.
                    UpdateCoursesStateString();
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; removals and insertions already applied before
                // the failure stay in the list.
                Logger.WriteLineError($"load couse failed:{e}");
            }
        }

        /// <summary>
        /// 当前时间在5分钟之内的课程，取消“未开始”改为“请开始授课”
        /// </summary>
        private void UpdateCoursesStateString()
        {
            if (CourseFilter == CourseFilter.All)
            {
                // Example: a course starting at 10:04 while the clock reads 10:00 gives 4 minutes,
                // which passes; 10:06 fails. A start time already in the past gives a negative
                // span and also passes.
                var courses = Courses.OfType<AbstractCourseViewModel>().Where(c =>
                                     c.State == CourseState.Initial &&
                                     c.ApplyState == ApplyState.Agree &&
                                     ((c.StarTime - DateTime.Now) <= TimeSpan.FromMinutes(5)));
                foreach (var course in courses)
                {
                    // Only sets the key; this method never sets it back for courses that no longer
                    // match.
                    course.CourseStateString = "CourseCanBeStarted";
                }
            }
        }

        /// <summary>
        /// 课程排序:
        /// 1. 沉底状态的课程放在底部,排在其他的后面
        /// 2. 按照课程状态,上课时间,创建时间排序
        /// </summary>
        /// <param name="courses"></param>
        /// <returns></returns>
        private IEnumerable<LocalCourse> OrderCourses(IEnumerable<LocalCourse> courses)
        {
            // Example: InSession at 11:00, Initial at 9:00, Finished at 8:00 and Paused at 7:00
            // come out as InSession, Initial, Paused, Finished. Courses in the sinking states
            // always follow all the rest, ordered by rank and then by latest start time first.
            var orderedCourse = courses.Where(c => !_endedAndOverdueCourseStates.Contains(c.State)).OrderBy(c => GetCourseOrder(c.State)).ThenBy(c => c.StarTime).ThenBy(c => c.CreateTime);
            var endAndOverdueCourses = courses.Where(c => _endedAndOverdueCourseStates.Contains(c.State)).OrderBy(c => GetCourseOrder(c.State)).ThenByDescending(c => c.StarTime).ThenBy(c => c.CreateTime);
            return orderedCourse.Concat(endAndOverdueCourses);
        }

        /// <summary>
        /// 获取课程状态的排列顺序
        /// 会议提醒排在上课中课程的后面
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        private int GetCourseOrder(CourseState state)
        {
            // Rank table from top to bottom of the list; AddCourse's switch places the first
            // course of each state in this same order, and any unlisted state sorts last with 999.
            switch (state)
            {
                case CourseState.Initial: return 5;
                case CourseState.InSession: return 0;
                case CourseState.Paused: return 6;
                case CourseState.Ended: return 8;
                case CourseState.Finished: return 7;
                case CourseState.ReadyForMinutes: return 1;
                case CourseState.Annoucement: return 2;
                case CourseState.Overdue: return 4;
                case CourseState.Canceled: return 3;
            }
            return 999;
        }

        /// <summary>
        /// 先加入课程，然后在最终排序中按照状态重新进行排序
        /// </summary>
        /// <param name="courseViewModel"></param>
        private void AddCourse(AbstractCourseViewModel courseViewModel)
        {
            // Snapshot used to find neighbours; the insertions themselves go into Courses.
            var courses = Courses.OfType<AbstractCourseViewModel>().ToList();

            var sameStateAndStartTimeItems =
                courses.Where(c => c.State == courseViewModel.State && c.StarTime == courseViewModel.StarTime)
                       .OrderBy(c => c.CreateTime)
                       .ToList();

            // This branch handles courses whose state and start time both match the new one; they
            // are ordered by creation time to find where the new course falls among them.
            if (sameStateAndStartTimeItems.Any())
            {
                //全部大于
                var existed = sameStateAndStartTimeItems.FirstOrDefault(c => c.CreateTime > courseViewModel.CreateTime);
                // No match was created later, so the new course is the newest of its group and is
                // placed next to the newest existing one.
                if (existed == null)
                {
                    var index = Courses.IndexOf(sameStateAndStartTimeItems.Last());
                    if (_endedAndOverdueCourseStates.Contains(courseViewModel.State))
                    {
                        // For the sinking states the newest goes just before the group's last
                        // item; for the others it goes just after.
                        Courses.Insert(index, courseViewModel);
                    }
                    else
                    {
                        Courses.Insert(index + 1, courseViewModel);
                    }
                }
                else
                {
                    // Here the first match created later than the new course is the anchor:
                    // sinking states go right after it, the others right before it.
                    var index = Courses.IndexOf(existed);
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
                //状态相同，最近的
                var existedCoursesInSameState = courses.FirstOrDefault(c => c.State == courseViewModel.State);
                // First course of its state: the insert index equals the number of courses in all
                // states ranked above it. Example: with two InSession and one Annoucement listed,
                // a first Canceled course goes to index 3.
                if (existedCoursesInSameState == null)
                {
                    switch (courseViewModel.State)
                    {
                        case CourseState.InSession:
                            Courses.Insert(0, courseViewModel);
                            break;
                        case CourseState.ReadyForMinutes:
                            var index = courses.Count(c => c.State == CourseState.InSession);
                            Courses.Insert(index, courseViewModel);
                            break;
                        case CourseState.Annoucement:
                            //会议提醒放在上课中的课程后面
                            var index1 = courses.Count(c =>
                                         c.State == CourseState.InSession || c.State == CourseState.ReadyForMinutes);
                            Courses.Insert(index1, courseViewModel);
                            break;
                        case CourseState.Canceled:
                            var index2 = courses.Count(c =>
                                     c.State == CourseState.InSession ||
                                     c.State == CourseState.ReadyForMinutes ||
                                     c.State == CourseState.Annoucement);
                            Courses.Insert(index2, courseViewModel);
                            break;
                        case CourseState.Overdue:
                            var index3 = courses.Count(c =>
                                     c.State == CourseState.InSession ||
                                     c.State == CourseState.ReadyForMinutes ||
                                     c.State == CourseState.Annoucement ||
                                     c.State == CourseState.Canceled);
                            Courses.Insert(index3, courseViewModel);
                            break;
                        case CourseState.Initial:
                            var index4 = courses.Count(c =>
                                     c.State == CourseState.InSession ||
                                     c.State == CourseState.ReadyForMinutes ||
                                     c.State == CourseState.Annoucement ||
                                     c.State == CourseState.Canceled ||
                                     c.State == CourseState.Overdue);
                            Courses.Insert(index4, courseViewModel);
                            break;
                        case CourseState.Paused:
                            var index5 = courses.Count(c =>
                                     c.State == CourseState.InSession ||
                                     c.State == CourseState.ReadyForMinutes ||
                                     c.State == CourseState.Annoucement ||
                                     c.State == CourseState.Canceled ||
                                     c.State == CourseState.Overdue ||
                                     c.State == CourseState.Initial);
                            Courses.Insert(index5, courseViewModel);
                            break;
                        case CourseState.Finished:
                            var index6 = courses.Count(c =>
                                     c.State == CourseState.InSession ||
                                     c.State == CourseState.ReadyForMinutes ||
                                     c.State == CourseState.Annoucement ||
                                     c.State == CourseState.Canceled ||
                                     c.State == CourseState.Overdue ||
                                     c.State == CourseState.Initial ||
                                     c.State == CourseState.Paused);
                            Courses.Insert(index6, courseViewModel);
                            break;
                        case CourseState.Ended:
                            var index7 = courses.Count(c =>
                                     c.State == CourseState.InSession ||
                                     c.State == CourseState.ReadyForMinutes ||
                                     c.State == CourseState.Annoucement ||
                                     c.State == CourseState.Canceled ||
                                     c.State == CourseState.Overdue ||
                                     c.State == CourseState.Initial ||
                                     c.State == CourseState.Paused ||
                                     c.State == CourseState.Finished);
                            Courses.Insert(index7, courseViewModel);
                            break;
                        // Any state not listed here falls through without inserting, so
                        // such a course never appears in the list.
                        default:
                            break;
                    }
                }
                else
                {
                    AbstractCourseViewModel existedCourse;
                    // The sinking states are kept latest start first. Example: a group at 11:00,
                    // 10:00, 9:00 and a new 10:30 course; sorting descending, the last one
                    // starting after 10:30 is 11:00, so the new course goes right after it.
                    if (_endedAndOverdueCourseStates.Contains(courseViewModel.State))
                    {
                        //已取消和已结束时间越晚越在下面
                        existedCourse = courses.OrderByDescending(n => n.StarTime)
                            .ThenBy(n => n.CreateTime)
                            .LastOrDefault(c => c.State == courseViewModel.State && c.StarTime > courseViewModel.StarTime);
                    }
                    else
                    {
                        // Other states are kept earliest start first. Example: a group at 9:00,
                        // 10:00, 11:00 and a new 10:30 course; the last one starting before 10:30
                        // is 10:00, so it goes right after it.
                        existedCourse = courses.OrderBy(n => n.StarTime)
                            .ThenBy(n => n.CreateTime)
                            .LastOrDefault(c => c.State == courseViewModel.State && c.StarTime < courseViewModel.StarTime);
                    }

                    int insertIndex = 0;
                    if (existedCourse != null)
                    {
                        insertIndex = courses.IndexOf(existedCourse) + 1;
                    }
                    else
                    {
                        // No neighbour on the earlier side, so the course goes to the top of its
                        // state group, at the index of that group's first course.
                        insertIndex = courses.IndexOf(courses.FirstOrDefault(c => c.State == courseViewModel.State));
                    }
                    Courses.Insert(insertIndex, courseViewModel);
                }
            }
        }
    }
}
