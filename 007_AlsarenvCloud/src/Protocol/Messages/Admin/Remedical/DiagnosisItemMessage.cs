/*
 * Describes a diagnosis item with its id, creation time, name, description and the creator's
 * account name. Description is bound to the ApplyDescription tag and CreateAdminName to
 * AccountName. These are the same tags that the share messages use for their reason text and admin
 * name. DiagnosisPackageMessage refers to items like this by id.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 数据印象项目节点
    /// </summary>
    [MessageClass(AdminTagId.DiagnosisItem)]
    class DiagnosisItemMessage : DictionaryMessage
    {
        /// <summary>
        /// 数据诊断项目标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 数据诊断项目名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 申请原因说明
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        /// <summary>
        /// 数据诊断项目创建者
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public string CreateAdminName { get; set; }


        /// <summary>
        /// Reads a diagnosis item from a received Message via ConvertToMessage.
        /// </summary>
        public static DiagnosisItemMessage Convert(Message message)
        {
            return ConvertToMessage<DiagnosisItemMessage>(message);
        }
    }
}
