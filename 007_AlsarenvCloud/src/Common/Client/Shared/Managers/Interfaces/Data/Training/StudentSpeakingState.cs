/*
 * Pairs a student id with that student's speaking state; instances fill the list in
 * AllSpeakingStateChangedArgs.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class StudentSpeakingState
    {
        public string StudentId { get; }

        public SpeakingState SpeakingState { get; }

        public StudentSpeakingState(string studentId, SpeakingState speakingState)
        {
            StudentId = studentId;
            SpeakingState = speakingState;
        }
    }
}
