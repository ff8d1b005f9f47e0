/*
 * Tracks which training courses still need a start reminder and raises CourseWillStarted for
 * courses that are about to start or are already running. A caller passes the current course list
 * to ChangeNeedRemindCourses, can drop a single course with RemoveCourse, and calls OnCheckCourses
 * repeatedly to check the time. Each check moves due courses from the pending list to the reminded
 * list. Both lists are shared state guarded by one lock. A check does nothing unless a plugin of
 * the configured type is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Training
{

    public class CourseStartRemind : IDisposable
    {
        /// <summary>
        /// Courses waiting for a reminder; adding and removing entries matches them by Id.
        /// </summary>
        private readonly List<LocalCourse> _needRemindCourses;

        /// <summary>
        /// Courses already reminded, kept so that later course lists do not queue them again.
        /// </summary>
        private readonly List<LocalCourse> _hasRemindCourses;

        public event EventHandler<IEnumerable<LocalCourse>> CourseWillStarted;

        private readonly object _locker = new object();

        private readonly PluginType _pluginType;

        public CourseStartRemind(PluginType type)
        {
            _needRemindCourses = new List<LocalCourse>();
            _hasRemindCourses = new List<LocalCourse>();
            _pluginType = type;
        }

        public void ChangeNeedRemindCourses(IList<LocalCourse> courses)
        {
            lock (_locker)
            {
                // Queues courses that are not already reminded (by LocalCourse equality), not
                // already pending by Id, and in Prepare or Study state, then drops pending courses
                // whose Id is missing from the new list. Example: pending {A, B} and incoming {B,
                // C in Prepare} give pending {B, C}.
                var newToRemind = courses.Except(_hasRemindCourses).ToList();
                var ids = _needRemindCourses.Select(c => c.Id);
                var needAddCourses = newToRemind.Where(c => !ids.Contains(c.Id) && (c.State == CourseState.Prepare || c.State == CourseState.Study)).ToList();
                if (needAddCourses.Any())
                {
                    _needRemindCourses.AddRange(needAddCourses);
                }

                var newIds = courses.Select(c => c.Id);
                var needRemoveCourses = _needRemindCourses.Where(c => !newIds.Contains(c.Id)).ToList();
                if (needRemoveCourses.Any())
                {
                    needRemoveCourses.ForEach(c =>
                    {
                        _needRemindCourses.Remove(c);
                    });
                }
            }
        }

        /// <summary>
        /// Removes the first pending course with this Id; an unknown Id changes nothing.
        /// </summary>
        public void RemoveCourse(string courseId)
        {
            lock (_locker)
            {
                var course = _needRemindCourses.FirstOrDefault(c => c.Id == courseId);
                if (course != null)
                {
                    _needRemindCourses.Remove(course);
                }
            }
           
        }

        public void OnCheckCourses(DateTime now)
        {
            // Returns at once; the check runs on a pool thread, so CourseWillStarted handlers run
            // there while the lock is held.
            Task.Run(() =>
            {
                lock (_locker)
                {
                    try
                    {
                        // With no available plugin of the configured type, nothing is checked and
                        // the pending list is left unchanged.
                        var plugin = ClientPluginContainer.AvailablePlugins.FirstOrDefault(c => c.Type == _pluginType);
                        if (plugin == null)
                        {
                            return;
                        }

                        var remindCourses = new List<LocalCourse>();
                        foreach (var remindCourse in _needRemindCourses)
                        {
                            // The time is converted to local time before it is compared with
                            // StarTime.
                            if (IsTimesUp(remindCourse, now.ToLocalTime()))
                            {
                                remindCourses.Add(remindCourse);
                            }
                        }

                        if (remindCourses.Any())
                        {
                            // If a handler throws, the catch below logs the error and the due
                            // courses stay pending, so the next check raises them again.
                            CourseWillStarted?.Invoke(this, remindCourses);
                            remindCourses.ForEach(t =>
                            {
                                _needRemindCourses.Remove(t);
                            });
                            _hasRemindCourses.AddRange(remindCourses);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Check Course StartTime Fail:{ex}");
                    }
                }
            });
           
        }

        private bool IsTimesUp(LocalCourse course, DateTime now)
        {
            // A course is due when now lies in [start, start + Duration minutes], bounds included,
            // or when start and now are at most five minutes apart in either direction. Example:
            // with start 10:00 and Duration 45, 9:56 and 10:30 are due and 10:50 is not.
            var starTime = course.StarTime;
            var duration = course.Duration;
            var endTime = starTime.AddMinutes(duration);
            if (DateTime.Compare(now, starTime) >= 0 && DateTime.Compare(now, endTime) <= 0)
            {
                return true;
            }
            var startDate = new TimeSpan(starTime.Ticks);
            var nowDate = new TimeSpan(now.Ticks);
            var result = startDate.Subtract(nowDate).Duration();
            if (result.TotalMinutes <= 5) //提前五分钟提醒
            {
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            // Only empties both lists; event subscribers stay attached.
            _needRemindCourses?.Clear();
            _hasRemindCourses?.Clear();
        }
    }
}
