/*
 * Event data carrying a course id, a changed channel and the course's live mode description; all
 * three are read-only after construction.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseChannelChangedArgs : EventArgs
    {
        public string CourseId { get; }
        public ChannelData Channel { get; }
        public ChannelDescription CourseLiveMode { get; }
        public CourseChannelChangedArgs(string courseId, ChannelData channel, ChannelDescription courseLiveMode)
        {
            CourseId = courseId;
            Channel = channel;
            CourseLiveMode = courseLiveMode;
        }
    }
}
