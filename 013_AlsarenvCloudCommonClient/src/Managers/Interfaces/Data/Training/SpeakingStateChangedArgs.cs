/*
 * Event data reporting one student's SpeakingState in a course, with course id, student id and
 * state all fixed at construction.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class SpeakingStateChangedArgs : EventArgs
    {
        public string CourseId { get; }

        public string StudentId { get; }

        public SpeakingState SpeakingState { get; }

        public SpeakingStateChangedArgs(string courseId, string studentId, SpeakingState state)
        {
            this.CourseId = courseId;
            this.StudentId = studentId;
            this.SpeakingState = state;
        }
    }
}
