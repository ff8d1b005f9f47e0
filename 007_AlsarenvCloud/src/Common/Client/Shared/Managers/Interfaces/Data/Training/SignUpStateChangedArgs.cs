/*
 * Event data saying whether a student is signed up for a course, read-only after construction and
 * not derived from EventArgs.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class SignUpStateChangedArgs
    {
        public string CourseId { get; }

        public string StudentId { get; }

        public bool IsSignedUp { get; }

        public SignUpStateChangedArgs(string courseId, string studentId, bool isSignedUp)
        {
            CourseId = courseId;
            StudentId = studentId;
            IsSignedUp = isSignedUp;
        }
    }
}
