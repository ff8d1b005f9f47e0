/*
 * Read-only snapshot of a course's channels: a main channel, a deputy channel and the course live
 * mode description. Nothing here checks for null, so either channel is null when the caller passes
 * null.
 */
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseChannelData
    {
        public string CourseId { get; }

        public ChannelData MainChannel { get; }

        public ChannelData DeputyChannel { get; }

        public ChannelDescription CourseLiveMode { get; }

        public CourseChannelData(string courseId, ChannelData mainChannel, ChannelData deputyChannel, ChannelDescription courseLiveMode)
        {
            CourseId = courseId;
            MainChannel = mainChannel;
            DeputyChannel = deputyChannel;
            CourseLiveMode = courseLiveMode;
        }
    }
}
