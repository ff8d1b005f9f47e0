/*
 * Request to move a diagnosis item to a different creating administrator. Id names the item, and
 * NewAdmin, bound to the AdminId tag, names the new creator.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 修改数据印象项目创建者请求
    /// </summary>
    [MessageClass(AdminTagId.ChangeDiagnosisItemCreateAdmin)]
    class ChangeDiagnosisItemCreateAdminRequest : ClientRequestMessage
    {
        /// <summary>
        /// 数据诊断项目标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 新的管理员标识
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string NewAdmin { get; set; }

        /// <summary>
        /// Builds the typed request from a received Message through ConvertToMessage.
        /// </summary>
        public static ChangeDiagnosisItemCreateAdminRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeDiagnosisItemCreateAdminRequest>(message);
        }
    }
}
