/*
 * Event data reporting a course's id and its CourseState, both set once in the constructor.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseStateChangedArgs : EventArgs
    {
        public string CourseId { get; }

        public CourseState CourseState { get; }

        public CourseStateChangedArgs(string courseId, CourseState courseState)
        {
            this.CourseId = courseId;
            this.CourseState = courseState;
        }
    }
}
