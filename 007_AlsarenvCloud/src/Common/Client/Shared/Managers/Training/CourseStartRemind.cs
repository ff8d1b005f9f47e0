/*
 * Keeps a list of local courses that are waiting or started and raises CourseWillStarted once for
 * each course whose start window has arrived. ChangeNeedRemindCourses syncs the pending list
 * against the latest course list, and RemoveCourse drops a single course. OnCheckCourses, called
 * with the current time, scans the pending list on a pool thread. Courses that have been reminded
 * move to a second list and are left out of later syncs. All three methods share one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Training
{
    /// <summary>
    /// 描述 : 开始授课提醒
    /// </summary>
    public class CourseStartRemind : IDisposable
    {
        /// <summary>
        /// 需要提醒的课程
        /// </summary>
        private readonly List<LocalCourse> _needRemindCourses;

        /// <summary>
        /// 已提醒课程
        /// </summary>
        private readonly List<LocalCourse> _hasRemindCourses;

        /// <summary>
        /// Checks do nothing unless ClientPluginContainer.AvailablePlugins holds a plugin of this
        /// type.
        /// </summary>
        private readonly PluginType _pluginType;

        public CourseStartRemind(PluginType type)
        {
            _needRemindCourses = new List<LocalCourse>();
            _hasRemindCourses = new List<LocalCourse>();
            _pluginType = type;
        }

        public event EventHandler<IEnumerable<LocalCourse>> CourseWillStarted;

        private readonly object _locker = new object();

        /// <summary>
        /// Except compares by LocalCourse equality, while the rest of the method matches by Id.
        /// Example: pending {A,B} and input {B, C waiting} adds C and removes A. The state filter
        /// applies only when adding, and a pending entry is not replaced by a newer object with the
        /// same Id.
        /// </summary>
        public void ChangeNeedRemindCourses(IList<LocalCourse> courses)
        {
            lock (_locker)
            {
                // 先将新数据添加到需要提醒的课程中
                var newToRemind = courses.Except(_hasRemindCourses).ToList();
                var ids = _needRemindCourses.Select(c => c.Id);
                // 新添加的课程
                var added = newToRemind.Where(c => !ids.Contains(c.Id) && (c.State == CourseState.Waiting || c.State == CourseState.Started)).ToList();
                if (added.Any())
                {
                    _needRemindCourses.AddRange(added);
                }

                // 移除被删除的课程
                var newIds = courses.Select(c => c.Id);
                var needRemoveCourses = _needRemindCourses.Where(c => !newIds.Contains(c.Id)).ToList();
                if (needRemoveCourses.Any())
                {
                    needRemoveCourses.ForEach(c => _needRemindCourses.Remove(c));
                }
            }
        }

        public void RemoveCourse(string courseId)
        {
            lock (_locker)
            {
                var toRemoveCourse = _needRemindCourses.FirstOrDefault(c => c.Id == courseId);
                if (toRemoveCourse != null)
                {
                    _needRemindCourses.Remove(toRemoveCourse);
                }
            }
        }

        /// <summary>
        /// Returns at once. Event handlers run on a pool thread while the lock is held, so other
        /// callers wait until they return.
        /// </summary>
        public void OnCheckCourses(DateTime now)
        {
            Task.Run(() =>
            {
                lock (_locker)
                {
                    try
                    {
                        if (ClientPluginContainer.AvailablePlugins.FirstOrDefault(c => { return c.Type == _pluginType; }) == null)
                            return;

                        var toRemindCourses = new List<LocalCourse>();
                        foreach (var course in _needRemindCourses)
                        {

                            // ToLocalTime keeps a Local value as it is and converts Utc or
                            // Unspecified values as if they were UTC.
                            if (IsTimesUp(course, now.ToLocalTime()))
                            {
                                toRemindCourses.Add(course);
                            }
                        }

                        if (toRemindCourses.Any())
                        {
                            //使用完成移除
                            CourseWillStarted?.Invoke(this, toRemindCourses);
                            // Courses are moved only after the event returns; if a handler throws,
                            // they stay pending and are reported again on the next check.
                            toRemindCourses.ForEach(t => _needRemindCourses.Remove(t));
                            _hasRemindCourses.AddRange(toRemindCourses);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Check Course StartTime Fail:{ex}");
                    }
                }
            });
        }

        /// <summary>
        /// True inside [start, start + Duration minutes] or within 5 minutes either side of start.
        /// For example, with start 9:00 and duration 45, 8:55 and 9:45 are true, while 8:54 and
        /// 9:46 are false.
        /// </summary>
        private bool IsTimesUp(LocalCourse course, DateTime now)
        {
            var startTimes = course.StarTime;

            var duration = course.Duration;

            //通过开始时间，和持续时间， 与当前时间比较
            var endTimes = startTimes.AddMinutes(duration);

            //比较课堂开始时间
            if (DateTime.Compare(now, startTimes) >= 0 && DateTime.Compare(now, endTimes) <= 0)
                return true;
            else
            {
                //比较当前时间，提前五分钟提示
                TimeSpan st = new TimeSpan(startTimes.Ticks);
                TimeSpan et = new TimeSpan((now).Ticks);
                // Duration() makes the difference absolute, so the 5-minute margin covers both
                // early and late times.
                TimeSpan sub = st.Subtract(et).Duration();

                if (sub.TotalMinutes <= 5)
                {
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            _needRemindCourses?.Clear();
            _hasRemindCourses?.Clear();
        }
    }
}
