/*
 * Declares a request that adds a record. It carries patient identity, exam and work order ids,
 * demographics, a preliminary diagnosis, a mobile number, the exam doctor, a record source and a
 * ToExperts flag, each bound to a TerminalTagId. The class derives from ClientRequestMessage, and
 * its Convert passes a received Message to DictionaryMessage.ConvertToMessage with its own type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminialReords
{
    /// <summary>
    /// add record request3.
    /// </summary>
    [MessageClass(TerminalTagId.AddRecordRequest3)]
    public class AddRecordRequest3 : ClientRequestMessage
    {
        /// <summary>
        /// TerminalRecordId, PatientId, ExamId and WorkOrderId are separate string ids under
        /// separate tags.
        /// </summary>
        [MessageMember(TerminalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        [MessageMember(TerminalTagId.PatientId)]
        public string PatientId { get; set; }

        [MessageMember(TerminalTagId.FirstName)]
        public string FirstName { get; set; }

        [MessageMember(TerminalTagId.LastName)]
        public string LastName { get; set; }

        [MessageMember(TerminalTagId.ExamId)]
        public string ExamId { get; set; }

        [MessageMember(TerminalTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }

        /// <summary>
        /// Birthday is a DateTime, and Age further down is a separate string under its own tag.
        /// </summary>
        [MessageMember(TerminalTagId.Birthday)]
        public DateTime Birthday { get; set; }

        /// <summary>
        /// The Gender property is bound to the GenderType tag.
        /// </summary>
        [MessageMember(TerminalTagId.GenderType)]
        public GenderType Gender { get; set; }

        [MessageMember(TerminalTagId.AccountId)]
        public string AccountId { get; set; }

        [MessageMember(TerminalTagId.PrelDiagnosis)]
        public string PrelDiagnosis { get; set; }

        [MessageMember(TerminalTagId.Mobile)]
        public string Mobile { get; set; }

        [MessageMember(TerminalTagId.ExamDoctor)]
        public string ExamDoctor { get; set; }

        [MessageMember(TerminalTagId.TerminalRecordSource)]
        public TerminalRecordSource TerminalRecordSource { get; set; }

        [MessageMember(TerminalTagId.Age)]
        public string Age { get; set; }

        /// <summary>
        /// ToExperts is a bool and starts false on a new instance.
        /// </summary>
        [MessageMember(TerminalTagId.ToExperts)]
        public bool ToExperts { get; set; }

        public static AddRecordRequest3 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddRecordRequest3>(message);
        }
    }
}
