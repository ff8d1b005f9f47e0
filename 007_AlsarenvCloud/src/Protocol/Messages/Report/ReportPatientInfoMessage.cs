/*
 * Holds a patient's identity and body data for a report, plus optional nested OB, GYN and UR
 * sub-messages, each under its own tag. The value fields are nullable, so absent data stays null
 * rather than zero, and Convert hands the message to the inherited typed converter.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
    [MessageClass(ReportTagId.PatientInfo)]
    internal class ReportPatientInfoMessage : DictionaryMessage
    {
        /// <summary>
        ///     患者ID
        /// </summary>
        [MessageMember(ReportTagId.PatientId)]
        public string PatientId { get; set; }

        /// <summary>
        ///     姓
        /// </summary>
        [MessageMember(ReportTagId.FirstName)]
        public string FirstName { get; set; }

        /// <summary>
        ///     名
        /// </summary>
        [MessageMember(ReportTagId.LastName)]
        public string LastName { get; set; }

        /// <summary>
        ///     身份号码
        /// </summary>
        [MessageMember(ReportTagId.Identification)]
        public string Id { get; set; }

        /// <summary>
        ///     生日
        /// </summary>
        [MessageMember(ReportTagId.Birthday)]
        public DateTime? Birthday { get; set; }

        /// <summary>
        ///     性别
        /// </summary>
        [MessageMember(ReportTagId.IsMale)]
        public bool? IsMale { get; set; }

        /// <summary>
        ///     身高
        /// </summary>
        [MessageMember(ReportTagId.Height)]
        public float? Height { get; set; }

        /// <summary>
        ///     体重
        /// </summary>
        [MessageMember(ReportTagId.Weight)]
        public float? Weight { get; set; }
        
        /// <summary>
        /// PatientObInfo is typed as the OB subclass, so it also exposes the inherited GYN fields;
        /// it sits under the PatientOBInfo tag, which differs from the PatientGynInfo tag.
        /// </summary>
        [MessageMember(ReportTagId.PatientOBInfo)]
        public ReportPatientOBInfoMessage PatientObInfo { get; set; }

        /// <summary>
        /// A separate GYN member, so a message can carry GYN data here independently of the OB
        /// block.
        /// </summary>
        [MessageMember(ReportTagId.PatientGYNInfo)]
        public ReportPatientGYNInfoMessage PatientGynInfo { get; set; }

        /// <summary>
        ///     泌尿测量信息
        /// </summary>
        [MessageMember(ReportTagId.PatientURInfo)]
        public ReportPatientURInfoMessage PatientUrInfo { get; set; }

        /// <summary>
        /// 转换为ReportPatientInfoMessage，若无法转换，抛出异常
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <exception cref="PrimitiveCastException">无法类型转换时出此异常</exception>
        public static ReportPatientInfoMessage Convert(Message message)
        {
            // The nested members are typed as their own message classes, and each of those classes
            // has its own Convert.
            return ConvertToMessage<ReportPatientInfoMessage>(message);
        }

        /// <summary>
        /// Parameterless constructor that assigns no properties itself.
        /// </summary>
        public ReportPatientInfoMessage() : base()
        {
        }
    }
}
