/*
 * Query for the sharing records received by one administrator, given by ReceiveAdminId. It extends
 * FindPagedCollectionRequest and adds these two fields. LoadAll is tagged from RemedicalTagId
 * rather than AdminTagId and is false on a new instance.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 查找管理员接收记录请求
    /// </summary>
    [MessageClass(AdminTagId.FindAdminReceivesRequest)]
    class FindAdminReceivesRequest : FindPagedCollectionRequest
    {
        /// <summary>
        /// 接收管理员标识
        /// </summary>
        [MessageMember(AdminTagId.ReceiveAdminId)]
        public string ReceiveAdminId { get; set; }

        /// <summary>
        /// 是否加载所有共享信息
        /// </summary>
        [MessageMember(RemedicalTagId.LoadAll)]
        public bool LoadAll { get; set; }

        /// <summary>
        /// Reads the query out of a received Message.
        /// </summary>
        public static FindAdminReceivesRequest Convert(Message message)
        {
            return ConvertToMessage<FindAdminReceivesRequest>(message);
        }
    }
}
