/*
 * Bundles a course lookup result: the CourseResult, the course, its chat table, the student
 * members and a settable teacher state.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Training
{
    public class CourseInfo
    {
        public CourseResult CourseResult { get; }

        public LocalCourse Course { get; set; }

        public LocalChatTable ChatTable { get; }

        public IEnumerable<CourseChatMember> Students { get; }

        public TeacherState TeacherState { get; set; }

        /// <summary>
        /// Creates an empty course, chat table and student list, so with this constructor none of
        /// them is null.
        /// </summary>
        public CourseInfo(CourseResult result)
        {
            this.CourseResult = result;
            Course = new LocalCourse();
            ChatTable = new LocalChatTable();
            Students = new List<CourseChatMember>();
        }

        /// <summary>
        /// A result with the chat table only (entering a class gives no course or students).
        /// </summary>
        public CourseInfo(CourseResult result, LocalChatTable chatTable) : this(result, chatTable, null, null)
        {
        }

        /// <summary>
        /// Course and chatTable are stored as given and may be null; the chat-table-only
        /// constructor passes null for the course.
        /// </summary>
        public CourseInfo(CourseResult result, LocalChatTable chatTable, LocalCourse course, IEnumerable<CourseChatMember> students)
        {
            this.CourseResult = result;
            Course = course;
            ChatTable = chatTable;
            // A null student list becomes an empty one, so Students is never null whichever
            // constructor runs and can be enumerated without a check.
            Students = students ?? new List<CourseChatMember>();
        }
    }
}
