/*
 * Request to change which administrator is recorded as the creator of a diagnosis package. It has
 * the same two fields and tags as ChangeDiagnosisItemCreateAdminRequest and differs in code only
 * in its class tag and type name.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 修改数据印象项套创建者请求
    /// </summary>
    [MessageClass(AdminTagId.ChangeDiagnosisPackageCreateAdmin)]
    class ChangeDiagnosisPackageCreateAdminRequest : ClientRequestMessage
    {
        /// <summary>
        /// 数据诊断项套标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 新的管理员标识
        /// </summary>
        [MessageMember(AdminTagId.AdminId)]
        public string NewAdmin { get; set; }

        /// <summary>
        /// Typed wrapper around ConvertToMessage for this request.
        /// </summary>
        public static ChangeDiagnosisPackageCreateAdminRequest Convert(Message message)
        {
            return ConvertToMessage<ChangeDiagnosisPackageCreateAdminRequest>(message);
        }
    }
}
