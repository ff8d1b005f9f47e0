/*
 * States of the user's course: signed up, started, canceled, ended.
 */
namespace Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels
{
    internal enum MyCourseState
    {
        SignUpSuccess,

        CourseStarted,

        CourseCanceled,

        CourseEnded
    }
}
