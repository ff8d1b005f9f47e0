/*
 * Result of entering a class: the course result plus an optional conversation id and teacher
 * state. Omitted arguments default to an empty string and TeacherState.NotEnter, so ConversationId
 * is null only when null is passed explicitly.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class EnterClassInfo 
    {
        public string ConversationId { get; }
        public CourseResult CourseResult { get; }
        public TeacherState TeacherState { get; }

        public EnterClassInfo(CourseResult result,string conversationId = "", TeacherState teacherState= TeacherState.NotEnter)
        {
            CourseResult = result;
            ConversationId = conversationId;
            TeacherState = teacherState;
        }
    }
}
