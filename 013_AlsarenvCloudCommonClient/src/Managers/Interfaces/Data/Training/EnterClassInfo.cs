/*
 * Result of entering a class: a CourseResult, a conversation id and the teacher's state.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class EnterClassInfo
    {
        public string ConversationId { get; }

        public CourseResult CourseResult { get; }

        public TeacherState TeacherState { get; }

        /// <summary>
        /// Only result is required; a caller that omits the rest gets an empty conversation id and
        /// TeacherState.None.
        /// </summary>
        public EnterClassInfo(CourseResult result, string conversationId = "", TeacherState teacherState = TeacherState.None)
        {
            this.CourseResult = result;
            this.ConversationId = conversationId;
            this.TeacherState = teacherState;
        }
    }
}
