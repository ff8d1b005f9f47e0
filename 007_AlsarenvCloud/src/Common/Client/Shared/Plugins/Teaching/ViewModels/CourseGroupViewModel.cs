/*
 * Keeps a group of course view models under one shared description and sort time, in an observable
 * list ordered as started courses, then not-started courses, then ended courses. Within each
 * block, later start times come first. AddCourse and RemoveCourse both change Courses only through
 * the platform's main dispatcher. AddCourse always makes the group visible, and RemoveCourse hides
 * it once the list is empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Teaching.ViewModels
{
    /// <summary>
    /// course group view model
    /// </summary>
    /// <seealso cref="Alsaren.vCloud.Common.Client.Common.ViewModels.ViewModel" />
    internal class CourseGroupViewModel : ViewModel
    {
        /// <summary>
        /// Taken from AppManager once in the constructor and used for every change to Courses.
        /// </summary>
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Gets the courses.
        /// </summary>
        /// <value>The courses.</value>
        public ObservableCollection<AbstractCourseViewModel> Courses { get; }

        /// <summary>
        /// Gets the group description.
        /// </summary>
        /// <value>The group description.</value>
        public string GroupDescription { get; }

        /// <summary>
        /// Gets the sort time.
        /// </summary>
        /// <value>The sort time.</value>
        public DateTime SortTime { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CourseGroupViewModel"/> class.
        /// </summary>
        /// <param name="groupDescription">The group description.</param>
        /// <param name="sortTime">The sort time.</param>
        public CourseGroupViewModel(string groupDescription, DateTime sortTime)
        {
            GroupDescription = groupDescription;
            SortTime = sortTime;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Courses = new ObservableCollection<AbstractCourseViewModel>();
        }

        /// <summary>
        /// Removes the course.
        /// </summary>
        /// <param name="courseId">The course identifier.</param>
        public void RemoveCourse(string courseId)
        {
            // The lookup runs on the calling thread; only the removal itself goes through the
            // dispatcher.
            var removedCourse = Courses.FirstOrDefault(c => c.Id == courseId);
            if (removedCourse != null)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    Courses.Remove(removedCourse);
                    // After the last course is removed, the group hides itself instead of showing
                    // as an empty group.
                    if (!Courses.Any())
                    {
                        IsVisible = false;
                    }
                });
            }
        }

        /// <summary>
        /// Adds the course.
        /// </summary>
        /// <param name="course">The course.</param>
        public void AddCourse(AbstractCourseViewModel course)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // Set before the insert, so the group becomes visible even if the state matches
                // none of the cases below.
                IsVisible = true;
                // Sort by time desc.
                switch (course.State)
                {
                    case CourseState.Started:
                        // Finds the first started course that starts no later than the new one;
                        // inserting before it keeps the block newest-first, and an equal start
                        // time goes ahead of the existing course. Example: started courses at
                        // 10:00 and 8:00 with a new one at 9:00 give index 1, so the order becomes
                        // 10:00, 9:00, 8:00.
                        var startedBegin = Courses.FirstOrDefault(
                            c => c.State == CourseState.Started && c.StarTime <= course.StarTime);

                        if (startedBegin == null)
                        {
                            var disStartedCount = Courses.Count(c => c.State == CourseState.Started);
                            // When no started course starts earlier, the new one goes at the end
                            // of the started block, whose length equals the count of started
                            // courses because that block is at the front.
                            Courses.Insert(disStartedCount, course);
                        }
                        else
                        {
                            var index = Courses.IndexOf(startedBegin);
                            Courses.Insert(index, course);
                        }

                        break;

                    case CourseState.NotStarted:
                        var notStartedCountBegin = Courses.FirstOrDefault(
                            c => c.State == CourseState.NotStarted && c.StarTime <= course.StarTime);

                        if (notStartedCountBegin == null)
                        {
                            // The end of the not-started block is the combined count of started
                            // and not-started courses, since those two blocks come first.
                            var disNotStartedCount =
                                Courses.Count(c => c.State == CourseState.NotStarted
                                                          || c.State == CourseState.Started);
                            Courses.Insert(disNotStartedCount, course);
                        }
                        else
                        {
                            var index = Courses.IndexOf(notStartedCountBegin);
                            Courses.Insert(index, course);
                        }

                        break;

                    case CourseState.HasEnded:
                        var endedBegin = Courses.FirstOrDefault(
                            c => c.State == CourseState.HasEnded && c.StarTime <= course.StarTime);

                        if (endedBegin == null)
                        {
                            // Ended courses form the last block, so a course older than every
                            // ended one is simply appended.
                            Courses.Add(course);
                        }
                        else
                        {
                            var index = Courses.IndexOf(endedBegin);
                            Courses.Insert(index, course);
                        }

                        break;
                }
            });
        }
    }
}
