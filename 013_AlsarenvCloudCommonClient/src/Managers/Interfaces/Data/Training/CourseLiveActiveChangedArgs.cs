/*
 * Reports, for one course, whether its screen, camera and terminal sources are each active. All
 * values are fixed at construction, and the type does not derive from EventArgs.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseLiveActiveChangedArgs
    {
        public string CourseId { get; }

        public bool ScreenActive { get; }

        public bool CameraActive { get; }

        public bool TerminalActive { get; }

        public CourseLiveActiveChangedArgs(string courseId, bool screenActive, bool cameraActive, bool terminalActive)
        {
            this.CourseId = courseId;
            this.ScreenActive = screenActive;
            this.CameraActive = cameraActive;
            this.TerminalActive = terminalActive;
        }
    }
}
