/*
 * Event data giving one course's screen, camera and terminal live flags together, fixed at
 * construction; it does not derive from EventArgs.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseLiveActiveChangedArgs
    {
        public string CourseId { get; }
        public bool ScreenActive { get; }

        public bool CameraActive { get; }

        public bool TerminalActive { get; }

        public CourseLiveActiveChangedArgs(string courseId, bool screenActive, bool cameraActive, bool terminalActive)
        {
            CourseId = courseId;
            ScreenActive = screenActive;
            CameraActive = cameraActive;
            TerminalActive = terminalActive;
        }
    }
}
