/*
 * Pairs a student id with that student's SpeakingState; both values are fixed at construction.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class StudentSpeakingState
    {
        public string StudentId { get; }

        public SpeakingState SpeakingState { get; }

        public StudentSpeakingState(string studentId, SpeakingState speakingState)
        {
            this.StudentId = studentId;
            this.SpeakingState = speakingState;
        }
    }
}
