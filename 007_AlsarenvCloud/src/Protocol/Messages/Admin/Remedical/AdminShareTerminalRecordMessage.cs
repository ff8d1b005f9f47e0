/*
 * Describes one ultrasound exam record that can be shared with a receiving administrator. It joins
 * the share id and receiver name with the exam id, the accession number, a patient entry, and the
 * terminal and organization the record belongs to. Patient, Terminal and Organization are nested
 * messages rather than flat fields. Terminal and Organization use CommonTagId tags, while every
 * other property uses an AdminTagId tag. IsSelected is bound to the IsShare tag, so its tag name
 * differs from its property name. On a newly constructed instance IsSelected is false and
 * CreateTime is DateTime.MinValue until they are set.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Common;
namespace Alsaren.vCloud.Protocol.Messages.Admin.Remedical
{
    /// <summary>
    /// 终端记录信息
    /// </summary>
    [MessageClass(AdminTagId.AdminShareTerminalRecord)]
    class AdminShareTerminalRecordMessage : DictionaryMessage
    {
        /// <summary>
        /// 共享关系标识
        /// </summary>
        [MessageMember(AdminTagId.Id)]
        public string Id { get; set; }
        /// <summary>
        /// 接收管理员姓名
        /// </summary>
        [MessageMember(AdminTagId.ReceiveAdminName)]
        public string ReceiveAdminName { get; set; }

        ///<summary>
        /// 超声检查标识
        ///</summary>
        [MessageMember(AdminTagId.ExamId)]
        public string ExamId { get; set; }

        /// <summary>
        /// 检查号
        /// </summary>
        [MessageMember(AdminTagId.AccessionNumber)]
        public string AccessionNumber { get; set; }

        /// <summary>
        /// 患者记录表项
        /// </summary>
        [MessageMember(AdminTagId.PatientInfo)]
        public TerminalRecordPatientMessage Patient { get; set; }

        ///<summary>
        ///创建时间
        ///</summary>
        [MessageMember(AdminTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 终端基本信息
        /// </summary>
        [MessageMember(CommonTagId.TerminalInfo)]
        public TerminalBaseInfoMessage Terminal { get; set; }

        /// <summary>
        /// 机构基本信息
        /// </summary>
        [MessageMember(CommonTagId.OrganizationInfo)]
        public OrganBaseInfoMessage Organization { get; set; }

        /// <summary>
        /// 是否共享
        /// </summary>
        [MessageMember(AdminTagId.IsShare)]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Converts a received Message into this record type through the inherited generic
        /// converter.
        /// </summary>
        public static AdminShareTerminalRecordMessage Convert(Message message)
        {
            return ConvertToMessage<AdminShareTerminalRecordMessage>(message);
        }
    }
}
