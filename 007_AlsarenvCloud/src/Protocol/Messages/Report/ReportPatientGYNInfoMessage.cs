/*
 * Holds gynecological history fields: abortion, gravida and para counts, ectopic text and the last
 * menstrual date. All of them except the string are nullable, so a missing count or date can be
 * told apart from zero or a real date.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Not sealed: ReportPatientOBInfoMessage derives from it and inherits these five members under
    /// the same tags.
    /// </summary>
    [MessageClass(ReportTagId.PatientGYNInfo)]
    internal class ReportPatientGYNInfoMessage : DictionaryMessage
    {
        /// <summary>
        ///     流产次数
        /// </summary>
        [MessageMember(ReportTagId.AB)]
        public int? AB { get; set; }

        /// <summary>
        ///     异位情况
        /// </summary>
        [MessageMember(ReportTagId.Ectopic)]
        public string Ectopic { get; set; }

        /// <summary>
        ///     怀孕次数
        /// </summary>
        [MessageMember(ReportTagId.Gravida)]
        public int? Gravida { get; set; }

        /// <summary>
        ///     最后一次月经时间
        /// </summary>
        [MessageMember(ReportTagId.LMP)]
        public DateTime? LMP { get; set; }

        /// <summary>
        ///     生育次数
        /// </summary>
        [MessageMember(ReportTagId.Para)]
        public int? Para { get; set; }

        /// <summary>
        /// 转换为ReportPatientGynInfoMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ReportPatientGYNInfoMessage Convert(Message message)
        {
            // ReportPatientOBInfoMessage hides this method with its own Convert, so calling this
            // one yields a result typed as ReportPatientGYNInfoMessage.
            return ConvertToMessage<ReportPatientGYNInfoMessage>(message);
        }

        public ReportPatientGYNInfoMessage() : base()
        {
        }
    }
}
