/*
 * Event data reporting a change to a course's channel. It carries the course id, the ChannelData
 * and the live mode as a ChannelDescription, all fixed at construction.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseChannelChangedArgs : EventArgs
    {
        public string CourseId { get; }

        public ChannelData Channel { get; }

        public ChannelDescription CourseLiveMode { get; }


        public CourseChannelChangedArgs(string courseId, ChannelData channel, ChannelDescription courseLiveMode)
        {
            this.CourseId = courseId;
            this.Channel = channel;
            this.CourseLiveMode = courseLiveMode;
        }
    }
}
