/*
 * Result of starting a course, holding the course result, its channel data and the course id, all
 * set once in the constructor.
 */
using Alsaren.vCloud.Protocol;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseStartedInfo
    {
        public CourseResult Result { get; }
        public ChannelData ChannelData { get; }
        public string CourseId{ get; }

        public CourseStartedInfo(CourseResult result, ChannelData channelData, string courseId)
        {
            Result = result;
            ChannelData = channelData;
            CourseId = courseId;
        }
    }
}
