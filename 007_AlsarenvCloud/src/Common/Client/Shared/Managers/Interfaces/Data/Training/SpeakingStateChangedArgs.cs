/*
 * Event data naming the course, the student and that student's new speaking state, all fixed at
 * construction.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class SpeakingStateChangedArgs : EventArgs
    {
        public string CourseId { get; }
        public string StudentId { get; }
        public SpeakingState SpeakingState { get; }

        public SpeakingStateChangedArgs(string courseId, string studentId, SpeakingState state)
        {
            CourseId = courseId;
            StudentId = studentId;
            SpeakingState = state;
        }
    }
}
