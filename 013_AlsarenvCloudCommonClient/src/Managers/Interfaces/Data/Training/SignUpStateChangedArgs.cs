/*
 * Reports whether a student is signed up for a course; all values are fixed at construction and it
 * does not derive from EventArgs.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class SignUpStateChangedArgs
    {
        public string CourseId { get; }

        public string StudentId { get; }

        public bool IsSignedUp { get; }

        public SignUpStateChangedArgs(string courseId, string studentId, bool isSignedUp)
        {
            this.CourseId = courseId;
            this.StudentId = studentId;
            this.IsSignedUp = isSignedUp;
        }
    }
}
