/*
 * Collects what is loaded for one selected class: the list of classes, the students who applied,
 * and the selected class's assistants, students and user records. The constructor stores the
 * selected id and gives every list an empty instance. Callers can therefore add to or enumerate
 * any list without a null check.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Teaching
{
    public class ClassDetails
    {
        #region Public Properties
        public string SelectedClassId { get; set; }
        public List<ClassInfo> ClassInfos { get; set; }

        public List<TeachingStudentInfo> AppliedStudents { get; set; }
        public List<TeachingUserInfo> SelectedClassAssistants { get; set; }
        public List<TeachingStudentInfo> SelectedClassStudents { get; set; }
        public List<TeachingUserInfoMessage> TeachingUserInfos { get; set; }
        #endregion

        #region Construct
        public ClassDetails(string selectedClassId)
        {
            this.SelectedClassId = selectedClassId;
            this.ClassInfos = new List<ClassInfo>();
            this.AppliedStudents = new List<TeachingStudentInfo>();
            this.SelectedClassAssistants = new List<TeachingUserInfo>();
            this.SelectedClassStudents = new List<TeachingStudentInfo>();
            this.TeachingUserInfos = new List<TeachingUserInfoMessage>();
        }
        #endregion
    }
}
