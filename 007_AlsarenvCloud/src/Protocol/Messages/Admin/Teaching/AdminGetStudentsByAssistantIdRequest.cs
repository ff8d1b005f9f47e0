/*
 * Asks for the students tied to one assistant within a given class and course, using the ClassId,
 * CourseId and AssistantId tags. It has the same three scalar fields as
 * AdminDistributionStudentsRequest but no student list. Its reply is
 * AdminGetStudentsByAssistantIdSuccess.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 管理员通过classId、courseId和assistantId查询学生列表
    /// </summary>
    [MessageClass(AdminTagId.AdminGetStudentsByAssistantIdRequest)]
    class AdminGetStudentsByAssistantIdRequest : ClientRequestMessage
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
        /// Reads the query from a received Message via ConvertToMessage.
        /// </summary>
        public static AdminGetStudentsByAssistantIdRequest Convert(Message message)
        {
            return ConvertToMessage<AdminGetStudentsByAssistantIdRequest>(message);
        }
    }
}
