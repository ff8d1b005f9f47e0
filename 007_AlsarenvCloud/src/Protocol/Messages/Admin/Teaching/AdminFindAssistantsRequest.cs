/*
 * Asks for the assistants of every course in one class, identified by ClassId;
 * AdminFindAssistantsSuccess carries the reply.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 获取班级所有课程的助教
    /// </summary>
    [MessageClass(AdminTagId.AdminFindAssistantsRequest)]
    class AdminFindAssistantsRequest : ClientRequestMessage
    {
        /// <summary>
        /// 班级Id
        /// </summary>
        [MessageMember(AdminTagId.ClassId)]
        public string ClassId { get; set; }

        /// <summary>
        /// Converts a received Message to this request via ConvertToMessage.
        /// </summary>
        public static AdminFindAssistantsRequest Convert(Message message)
        {
            return ConvertToMessage<AdminFindAssistantsRequest>(message);
        }
    }
}
