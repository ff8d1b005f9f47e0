/*
 * Plain record of a student's enrolment: class and course ids, the student's id, account and name,
 * the class name, the assistant id and the creation time.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class TeachingStudentInfo
    {
        #region Public Properties
        public string ClassId { get; set; }

        public string CourseId { get; set; }

        public string StudentId { get; set; }

        public string StudentAccount { get; set; }

        public string StudentName { get; set; }

        public string ClassName { get; set; }

        public string AssistantId { get; set; }

        public DateTime CreateTime { get; set; }
        #endregion
    }
}
