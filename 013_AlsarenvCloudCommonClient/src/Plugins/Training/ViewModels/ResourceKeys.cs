/*
 * Holds translation keys for the training view models' buttons and hints. Through nameof, each
 * constant's value is its own name, so renaming a constant also changes the key looked up in the
 * language resources.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    /// <summary>
    /// Language keys of the course card's buttons and hints (the UI translates them).
    /// </summary>
    internal static class ResourceKeys
    {
        public const string CancelSignedUp = nameof(CancelSignedUp);
        public const string CancelSignedUpSuccess = nameof(CancelSignedUpSuccess);
        /// <summary>
        /// Each key string must match the language resources exactly, so a constant cannot be
        /// renamed on its own.
        /// </summary>
        public const string CannotAttendCouseWhenTeaching = nameof(CannotAttendCouseWhenTeaching);
        public const string CannotBeStudentWhenTeaching = nameof(CannotBeStudentWhenTeaching);
        public const string CannotStudyMultipleCoursesAtTheSameTime = nameof(CannotStudyMultipleCoursesAtTheSameTime);
        public const string CourseHasEnded = nameof(CourseHasEnded);
        public const string CourseHasOverdue = nameof(CourseHasOverdue);
        public const string CourseNotStarted = nameof(CourseNotStarted);
        public const string EnterDuplicateCourse = nameof(EnterDuplicateCourse);
        public const string NetworkDisconnection = nameof(NetworkDisconnection);
        public const string Play = nameof(Play);
        public const string SignUp = nameof(SignUp);
        public const string SignUpSuccess = nameof(SignUpSuccess);
        public const string TeacherHasOffline = nameof(TeacherHasOffline);
    }
}
