/*
 * Describes a diagnosis package, a named set of diagnosis items. It has the same id, creation
 * time, name, description and creator fields as DiagnosisItemMessage, plus ItemIds, the ids of the
 * items it contains. Items are referenced by id strings under the DiagnosisItemIds list tag and
 * the DiagnosisItemId element tag; the full item messages are not embedded.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 数据印象项套节点
    /// </summary>
    [MessageClass(AdminTagId.DiagnosisPackage)]
    class DiagnosisPackageMessage : DictionaryMessage
    {
        /// <summary>
        /// 数据诊断项套标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 数据诊断项套名称
        /// </summary>
        [MessageMember(AdminTagId.Name)]
        public string Name { get; set; }

        /// <summary>
        /// 申请原因说明
        /// </summary>
        [MessageMember(AdminTagId.ApplyDescription)]
        public string Description { get; set; }

        /// <summary>
        /// 数据诊断项套创建者
        /// </summary>
        [MessageMember(AdminTagId.AccountName)]
        public string CreateAdminName { get; set; }

        ///<summary>
        ///项目节列表
        ///</summary>
        [MessageListMember(AdminTagId.DiagnosisItemIds, AdminTagId.DiagnosisItemId)]
        public IReadOnlyList<string> ItemIds { get; set; }

        /// <summary>
        /// Converts a received Message to a package node using ConvertToMessage with this type.
        /// </summary>
        public static DiagnosisPackageMessage Convert(Message message)
        {
            return ConvertToMessage<DiagnosisPackageMessage>(message);
        }
    }
}
