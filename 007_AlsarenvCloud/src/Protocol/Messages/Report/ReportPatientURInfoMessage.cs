/*
 * Holds two nullable prostate values, PPSACoefficient and PSA, as floats under their own tags;
 * null means the value is not set.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    /// <summary>
    /// Public, even though ReportPatientInfoMessage, which is internal, holds it as PatientUrInfo.
    /// </summary>
    [MessageClass(ReportTagId.PatientURInfo)]
    public class ReportPatientURInfoMessage : DictionaryMessage
    {
        /// <summary>
        ///     前列腺 PSA 指数
        /// </summary>
        [MessageMember(ReportTagId.PPSACoefficient)]
        public float? PPSACoefficient { get; set; }

        /// <summary>
        ///     前列腺特异性抗原
        /// </summary>
        [MessageMember(ReportTagId.PSA)]
        public float? PSA { get; set; }

        /// <summary>
        /// 转换为ReportPatientUrInfoMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ReportPatientURInfoMessage Convert(Message message)
        {
            // Delegates to the inherited generic converter for this type.
            return ConvertToMessage<ReportPatientURInfoMessage>(message);
        }

        public ReportPatientURInfoMessage() : base()
        {
        }
    }
}
