/*
 * Extends the GYN history message with pregnancy fields: fetus count, BBT and due dates, and
 * gestational age with its original value. All of these are nullable, and the class has its own
 * PatientOBInfo class tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Because it inherits from ReportPatientGYNInfoMessage, an OB message also carries AB,
    /// Ectopic, Gravida, LMP and Para under the GYN tags.
    /// </summary>
    [MessageClass(ReportTagId.PatientOBInfo)]
    internal class ReportPatientOBInfoMessage : ReportPatientGYNInfoMessage
    {
        /// <summary>
        ///     胎儿个数
        /// </summary>
        [MessageMember(ReportTagId.FetusNumber)]
        public int? FetusNumber { get; set; }

        /// <summary>
        ///     基础体温信息
        /// </summary>
        [MessageMember(ReportTagId.BBT)]
        public DateTime? BBT { get; set; }

        /// <summary>
        ///     预产期
        /// </summary>
        [MessageMember(ReportTagId.EstimateDueDate)]
        public DateTime? EstimateDueDate { get; set; }

        /// <summary>
        ///     孕周
        /// </summary>
        [MessageMember(ReportTagId.GestationalAge)]
        public int? GestationalAge { get; set; }

        /// <summary>
        ///     孕周 原始（天）
        /// </summary>
        [MessageMember(ReportTagId.GestationalAgeOrigin)]
        public int? GestationalAgeOrigin { get; set; }

        /// <summary>
        /// 转换为ReportPatientObInfoMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public new static ReportPatientOBInfoMessage Convert(Message message)
        {
            // The new modifier hides the base Convert, so the type the call is made through
            // decides the result type; for example, ReportPatientOBInfoMessage.Convert returns
            // this subclass.
            return ConvertToMessage<ReportPatientOBInfoMessage>(message);
        }

        public ReportPatientOBInfoMessage() : base()
        {
        }
    }
}
