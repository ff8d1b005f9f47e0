/*
 * Gathers the class list, all applied students, and the chosen class's assistants and students for
 * one view; SelectedClassId ties the two selected lists to one entry of ClassInfos.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    public class ClassDetails
    {
        /// <summary>
        /// 用于传递默认选中的班级（如未选中，则此值为空）
        /// </summary>
        public string SelectedClassId { get; set; }

        public List<ClassInfo> ClassInfos { get; set; }

        /// <summary>
        /// 所有已申请的学生的信息（所有班级均有的信息）
        /// </summary>
        public List<TeachingStudentInfo> AppliedStudents { get; set; }

        /// <summary>
        /// 用于显示的已选中班级的助教成员信息
        /// </summary>
        public List<TeachingUserInfo> SelectedClassAssistants { get; set; }

        /// <summary>
        /// 用于显示已选中班级的课程的学生信息
        /// </summary>
        public List<TeachingStudentInfo> SelectedClassStudents{ get; set; }

        /// <summary>
        /// Starts all four lists empty so callers can add to them without null checks; the id is
        /// stored exactly as given, even when null or empty.
        /// </summary>
        public ClassDetails(string selectedClassId)
        {
            SelectedClassId = selectedClassId;
            ClassInfos = new List<ClassInfo>();
            AppliedStudents = new List<TeachingStudentInfo>();
            SelectedClassAssistants = new List<TeachingUserInfo>();
            SelectedClassStudents = new List<TeachingStudentInfo>();
        }
    }
}
