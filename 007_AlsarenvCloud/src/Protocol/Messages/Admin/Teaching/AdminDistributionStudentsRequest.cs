/*
 * Assigns a set of students to an assistant for one course in one class, addressed by ClassId,
 * CourseId and AssistantId. StudentIds is declared as IEnumerable<string> rather than
 * IReadOnlyList like the other list members in these files, and each id is tagged Id inside the
 * StudentIds list. The same three scalar tags appear on AdminGetStudentsByAssistantIdRequest.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 分配学生（管理员和助教）
    /// </summary>
    [MessageClass(AdminTagId.AdminDistributionStudentsRequest)]
    class AdminDistributionStudentsRequest:ClientRequestMessage
    {
        /// <summary>
        /// 班级Id
        /// </summary>
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// 课程Id
        /// </summary>
        [MessageMember(AdminTagId.CourseId)]
        public string CourseId { get; set; }

        /// <summary>
        /// 助教Id
        /// </summary>
        [MessageMember(AdminTagId.AssistantId)]
        public string AssistantId { get; set; }

        /// <summary>
        /// 学生Id
        /// </summary>
        [MessageListMember(AdminTagId.StudentIds, AdminTagId.Id)]
        public IEnumerable<string> StudentIds { get; set; }

        /// <summary>
        /// Reads the assignment request from a received Message via ConvertToMessage.
        /// </summary>
        public static AdminDistributionStudentsRequest Convert(Message message)
        {
            return ConvertToMessage<AdminDistributionStudentsRequest>(message);
        }
    }
}
