/*
 * Event data telling handlers whether speaking is now off for everyone in one course; both values
 * are fixed at construction.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class AllSpeakingStateChangedArgs : EventArgs
    {
        public string CourseId { get; }

        public bool IsAllNoSpeaking { get; }

        public AllSpeakingStateChangedArgs(string courseId, bool isAllNoSpeaking)
        {
            this.CourseId = courseId;
            this.IsAllNoSpeaking = isAllNoSpeaking;
        }
    }
}
