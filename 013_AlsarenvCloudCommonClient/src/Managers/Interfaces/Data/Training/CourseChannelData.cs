/*
 * Groups the channels of one course: a main and a deputy ChannelData plus the live mode as a
 * ChannelDescription. All four values are set once in the constructor and are read-only
 * afterwards.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseChannelData
    {
        public string CourseId { get; }

        public ChannelData MainChannel { get; }

        public ChannelData DeputyChannel { get; }

        public ChannelDescription CourseLiveMode { get; }

        public CourseChannelData(string courseId, ChannelData mainChannel, ChannelData deputyChannel, ChannelDescription courseLiveMode)
        {
            this.CourseId = courseId;
            this.MainChannel = mainChannel;
            this.DeputyChannel = deputyChannel;
            this.CourseLiveMode = courseLiveMode;
        }
    }
}
