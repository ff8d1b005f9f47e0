/*
 * Defines a teaching user on AccountModelBase, and a flat record linking a student to a class, a
 * course and an assistant.
 */
using System;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Teaching
{
    public class TeachingUserInfo: AccountModelBase
    {
        /// <summary>
        /// Every argument defaults to an empty string, so new TeachingUserInfo() has an empty id
        /// and names rather than null ones; CreateTime is not set here and keeps its default.
        /// </summary>
        public TeachingUserInfo(string id = "",string name = "", string nickName = "", string fullName = "")
        {           
            Id = id;
            Name = name;
            NickName = nickName;
            FullName = fullName;
        }
        
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
    
    /// <summary>
    /// Unlike TeachingUserInfo, this holds the student's id, account and name directly, beside the
    /// class and course links.
    /// </summary>
    public class TeachingStudentInfo
    {
        /// <summary>
        /// 班级Id
        /// </summary>
        public string ClassId { get; set; }

        /// <summary>
        /// 课程Id
        /// </summary>
        public string CourseId { get; set; }

        /// <summary>
        /// 学生Id
        /// </summary>
        public string StudentId { get; set; }

        /// <summary>
        /// 学生账号
        /// </summary>
        public string StudentAccount { get; set; }

        /// <summary>
        /// 学生姓名
        /// </summary>
        public string StudentName { get; set; }

        /// <summary>
        /// 班级名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 助教Id
        /// </summary>
        public string AssistantId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }
    }
}
