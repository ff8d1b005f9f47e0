/*
 * Represents a share request between two administrators: who sent it, who receives it, the stated
 * reason and when it was created. The sender and the receiver are each carried as a separate id
 * and name pair, with each field under its own AdminTagId tag. Its summary matches the one on
 * AdminShareInfoMessage, but it is bound to the AdminShareMapping class tag and holds no
 * organization or terminal lists.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 管理员共享节点
    /// </summary>
    [MessageClass(AdminTagId.AdminShareMapping)]
    class AdminShareMappingInfoMessage : DictionaryMessage
    {
        /// <summary>
        /// 共享关系标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 申请原因说明
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        ///<summary>
        /// 请求共享创建时间
        ///</summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 发送管理员的标识
        /// </summary>
        [MessageMember(AdminTagId.ShareAdminId)]
        public string ShareAdminId { get; set; }

        /// <summary>
        /// 发送管理员的姓名
        /// </summary>
        [MessageMember(AdminTagId.ShareAdminName)]
        public string ShareAdminName { get; set; }

        
        /// <summary>
        /// 接收管理者标识
        /// </summary>
        [MessageMember(AdminTagId.ReceiveAdminId)]
        public string ReceiveAdminId { get; set; }

        /// <summary>
        /// 接收管理员姓名
        /// </summary>
        [MessageMember(AdminTagId.ReceiveAdminName)]
        public string ReceiveAdminName { get; set; }

        /// <summary>
        /// Typed entry point that hands the Message to ConvertToMessage with this class as the
        /// target type.
        /// </summary>
        public static AdminShareMappingInfoMessage Convert(Message message)
        {
            return ConvertToMessage<AdminShareMappingInfoMessage>(message);
        }
    }
}
