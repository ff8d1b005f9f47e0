/*
 * Result of applying for a course. The id, chat table id and result are fixed at construction,
 * while the screen, camera and terminal channels are set afterwards and stay null until assigned.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class ApplyCourseResult
    {

        public string Id { get; }

        public string ChatTableId{ get; }

        public CourseResult Result { get; }

        public ChannelInfo ScreenChannel { get; set; }

        public ChannelInfo CameraChannel { get; set; }

        public ChannelInfo TerminalChannel { get; set; }

        public ApplyCourseResult(string id, string chatTableId, CourseResult result)
        {
            Id = id;
            ChatTableId = chatTableId;
            Result = result;
        }
    }
}
