/*
 * Reply to FindAdminReceivesRequest. It holds TotalCount and a list of AdminShareInfoMessage
 * entries, each tagged AdminShare inside the AdminReceives list. TotalCount is sent as its own
 * field rather than derived from the list's length.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 查找管理员接收记录响应
    /// </summary>
    [MessageClass(AdminTagId.FindAdminReceivesResult)]
    class FindAdminReceivesResult : DictionaryMessage
    {
        /// <summary>
        /// 总数
        /// </summary>
        [MessageMember(AdminTagId.TotalCount)]
        public int TotalCount { get; set; }

        /// <summary>
        /// 管理员共享信息节点
        /// </summary>
        [MessageListMember(AdminTagId.AdminReceives, AdminTagId.AdminShare)]
        public IReadOnlyList<AdminShareInfoMessage> AdminReceives { get; set; }

        /// <summary>
        /// Converts a received Message into this reply.
        /// </summary>
        public static FindAdminReceivesResult Convert(Message message)
        {
            return ConvertToMessage<FindAdminReceivesResult>(message);
        }
    }
}
