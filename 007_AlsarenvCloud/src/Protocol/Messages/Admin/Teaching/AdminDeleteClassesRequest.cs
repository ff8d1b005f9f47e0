/*
 * Asks to delete several classes at once. The class ids form a string list with the ClassIds list
 * tag and the generic Id tag on each element.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Teaching
{
    /// <summary>
    /// 管理员删除班级请求
    /// </summary>
    [MessageClass(AdminTagId.AdminDeleteClassesRequest)]
    class AdminDeleteClassesRequest : ClientRequestMessage
    {
        /// <summary>
        /// 班级标识列表
        /// </summary>
        [MessageListMember(AdminTagId.ClassIds, AdminTagId.Id)]
        public IReadOnlyList<string> Ids { get; set; }

        /// <summary>
        /// Converts a received Message into this deletion request.
        /// </summary>
        public static AdminDeleteClassesRequest Convert(Message message)
        {
            return ConvertToMessage<AdminDeleteClassesRequest>(message);
        }
    }
}
