/*
 * Bundles a course result with the course, its chat table, its students and the teacher state. The
 * one-argument constructor fills every reference with an empty object.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Training
{
    public class CourseInfo
    {
        public CourseResult CourseResult { get; }
        public LocalCourse Course { get; set; }
        public LocalChatTable ChatTable { get; }
        public IEnumerable<Student> Students { get; }
        public TeacherState TeacherState { get; set; }

        public CourseInfo(CourseResult result)
        {
            CourseResult = result;
            Course = new LocalCourse();
            ChatTable = new LocalChatTable();
            Students = new List<Student>();
        }

        public CourseInfo(CourseResult result, LocalChatTable chatTable, LocalCourse course, IEnumerable<Student> students)
        {
            CourseResult = result;
            Course = course;
            ChatTable = chatTable;
            // Only students get a fallback here; a null chatTable or course passed to this
            // constructor is kept as null.
            Students = students ?? new List<Student>();
        }
    }

}
