/*
 * Reply with two student lists: Students under the Students tag and IdleStudents under the
 * IdleStudents tag. Both lists use the same UserInfo element tag, so the list tag alone decides
 * which list an entry belongs to. Its class tag is AdminGetStudentsByAssistantIdResult, even
 * though the class name ends in Success.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    ///     管理员获取学生集合响应
    /// </summary>
    [MessageClass(AdminTagId.AdminGetStudentsByAssistantIdResult)]
    class AdminGetStudentsByAssistantIdSuccess : DictionaryMessage
    {
        /// <summary>
        ///     学生基本信息列表
        /// </summary>
        [MessageListMember(AdminTagId.Students, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> Students { get; set; }

        ///<summary>
        ///<para>所有空闲的学生</para>
        ///</summary>
        [MessageListMember(AdminTagId.IdleStudents, AdminTagId.UserInfo)]
        public IReadOnlyList<UserInfoMessage> IdleStudents { get; set; }

        /// <summary>
        /// Converts a received Message into this two-list reply.
        /// </summary>
        public static AdminGetStudentsByAssistantIdSuccess Convert(Message message)
        {
            return ConvertToMessage<AdminGetStudentsByAssistantIdSuccess>(message);
        }
    }
}
