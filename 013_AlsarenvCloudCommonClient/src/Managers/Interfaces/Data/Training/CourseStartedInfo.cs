/*
 * Result of starting a course: the CourseResult, the ChannelData and the course id, all set once
 * in the constructor.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseStartedInfo
    {
        public CourseResult Result { get; }

        public ChannelData ChannelData { get; }

        public string CourseId { get; }

        public CourseStartedInfo(CourseResult result, ChannelData channelData, string courseId)
        {
            this.Result = result;
            this.ChannelData = channelData;
            this.CourseId = courseId;
        }
    }
}
