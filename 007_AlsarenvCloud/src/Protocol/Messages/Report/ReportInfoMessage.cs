/*
 * Describes a whole report: identifiers, timestamps, exam and physician fields, free text, a list
 * of image descriptors, nested patient info, a signature image entry and the creating user. Each
 * scalar member maps to one tag. Images is a list bound through MessageListMember with a list tag
 * and a per-item tag, while PatientInfo and DigitalSignature are nested dictionary messages.
 * Convert hands the whole structure to the inherited typed converter.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Internal, and composed from ReportPatientInfoMessage (which itself holds OB, GYN and UR
    /// sub-messages) and ReportImageInfoMessage.
    /// </summary>
    [MessageClass(ReportTagId.ReportInfo)]
    internal class ReportInfoMessage : DictionaryMessage
    {
        /// <summary>
        ///     报告ID
        /// </summary>
        [MessageMember(ReportTagId.ReportId)]
        public string Id { get; set; }

        /// <summary>
        ///     报告创建时间
        /// </summary>
        [MessageMember(ReportTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        ///     机器名称
        /// </summary>
        [MessageMember(ReportTagId.TerminalName)]
        public string TerminalName { get; set; }

        /// <summary>
        ///     检查ID
        /// </summary>
        [MessageMember(ReportTagId.ExamId)]
        public string ExamId { get; set; }

        /// <summary>
        ///     accessionNumber
        /// </summary>
        [MessageMember(ReportTagId.AccessionNumber)]
        public string AccessionNumber { get; set; }

        /// <summary>
        ///     模板名称
        /// </summary>
        [MessageMember(ReportTagId.TemplateName)]
        public string TemplateName { get; set; }

        /// <summary>
        ///     报告标题
        /// </summary>
        [MessageMember(ReportTagId.Title)]
        public string Title { get; set; }

        /// <summary>
        ///     年龄
        /// </summary>
        [MessageMember(ReportTagId.Age)]
        public int Age { get; set; }

        /// <summary>
        ///     描述
        /// </summary>
        [MessageMember(ReportTagId.Descriptions)]
        public string Descriptions { get; set; }

        /// <summary>
        ///     检查所见
        /// </summary>
        [MessageMember(ReportTagId.Summary)]
        public string Summaries { get; set; }

        /// <summary>
        ///     操作者
        /// </summary>
        [MessageMember(ReportTagId.OperatorPhysician)]
        public string OperatorPhysician { get; set; }

        /// <summary>
        ///     执行医生
        /// </summary>
        [MessageMember(ReportTagId.PerformingPhysician)]
        public string PerformingPhysician { get; set; }

        /// <summary>
        ///     转诊医生
        /// </summary>
        [MessageMember(ReportTagId.ReferringPhysician)]
        public string ReferringPhysician { get; set; }

        /// <summary>
        ///     检查时间
        /// </summary>
        [MessageMember(ReportTagId.ExamDate)]
        public DateTime ExamDate { get; set; }

        /// <summary>
        ///     更新时间
        /// </summary>
        [MessageMember(ReportTagId.UpdateTime)]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        ///     图像
        /// </summary>
        [MessageListMember(ReportTagId.Images, ReportTagId.ReportImageInfo)]
        public IReadOnlyList<ReportImageInfoMessage> Images { get; set; }

        /// <summary>
        ///     患者信息
        /// </summary>
        [MessageMember(ReportTagId.PatientInfo)]
        public ReportPatientInfoMessage PatientInfo { get; set; }

        /// <summary>
        ///     报告数字签名
        /// </summary>
        [MessageMember(ReportTagId.ReportImageInfo)]
        public ReportImageInfoMessage DigitalSignature { get; set; }

        /// <summary>
        ///     报告创建用户
        /// </summary>
        [MessageMember(ReportTagId.CreateUserId)]
        public string CreateUserId { get; set; }

        /// <summary>
        /// 转换为ReportInfoMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ReportInfoMessage Convert(Message message)
        {
            // The attributes give DigitalSignature the same ReportImageInfo tag that each Images
            // item uses, while Images itself sits under its own Images list tag. Age and the
            // timestamps are plain int and DateTime, unlike the nullable fields in the patient
            // messages, so an instance that never assigns them holds 0 or DateTime.MinValue rather
            // than null.
            return ConvertToMessage<ReportInfoMessage>(message);
        }

        /// <summary>
        /// Parameterless constructor that assigns none of the properties itself; callers fill the
        /// nested messages and the Images list.
        /// </summary>
        public ReportInfoMessage() : base()
        {
        }
    }
}
