/*
 * Carries an administrator's identifier and display name as a dictionary message keyed by
 * AdminTagId tags. Convert turns an incoming Message into this shape.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 管理员详细信息
    /// </summary>
    [MessageClass(AdminTagId.AdminInfo)]
    class AdminNameMessage : DictionaryMessage
    {
        /// <summary>
        /// 标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// Static factory that reads a received Message as this type by passing this class as the
        /// type argument to the inherited generic ConvertToMessage.
        /// </summary>
        public static AdminNameMessage Convert(Message message)
        {
            return ConvertToMessage<AdminNameMessage>(message);
        }
    }
}
