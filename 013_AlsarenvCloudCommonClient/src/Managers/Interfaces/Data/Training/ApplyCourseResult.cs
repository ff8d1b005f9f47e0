/*
 * Carries the outcome of applying for a course. The course id, chat table id and CourseResult are
 * fixed at construction, while the screen, camera and terminal channels and the credential code
 * are settable afterwards.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class ApplyCourseResult
    {
        public string Id { get; }

        public string ChatTableId { get; }

        public CourseResult Result { get; }

        public ChannelInfo ScreenChannel { get; set; }

        public ChannelInfo CameraChannel { get; set; }

        public ChannelInfo TerminalChannel { get; set; }

        /// <summary>
        /// 新舊課程課程是否使用相同的授權
        /// </summary>
        public string CredentialCode { get; set; }

        public ApplyCourseResult(string id, string chatTableId, CourseResult result)
        {
            this.Id = id;
            this.ChatTableId = chatTableId;
            this.Result = result;
        }
    }
}
