/*
 * Asks for the students of one class, identified by ClassId; AdminFindStudentsSuccess is the reply
 * type.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 管理员获取班级下学生请求
    /// </summary>
    [MessageClass(AdminTagId.AdminFindStudentsRequest)]
    class AdminFindStudentsRequest : ClientRequestMessage
    {
        /// <summary>
        /// 班级标识
        /// </summary>
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// Reads the request from a received Message via the inherited generic converter.
        /// </summary>
        public static AdminFindStudentsRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindStudentsRequest>(message);
        }
    }
}
