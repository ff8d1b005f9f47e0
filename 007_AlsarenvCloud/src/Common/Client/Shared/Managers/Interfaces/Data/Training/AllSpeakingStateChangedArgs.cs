/*
 * Event data for the speaking states of a whole course. The list starts empty, and although the
 * property is read-only the list is mutable, so the sender fills it after construction.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class AllSpeakingStateChangedArgs : EventArgs
    {
        public string CourseId { get; }
        public IList<StudentSpeakingState> StudentSpeakingStates { get; }

        public AllSpeakingStateChangedArgs(string courseId)
        {
            CourseId = courseId;
            StudentSpeakingStates = new List<StudentSpeakingState>();
        }
    }
}
