using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

// Messages of the newer client protocol that the client layer sends and reads; members are those
// the client uses.
namespace Alsaren.vCloud.Protocol.Messages.Terminal.Remedical.TerminalDatas
{
    /// <summary>
    /// add record data request1.
    /// </summary>
    [MessageClass(TerminalTagId.AddRecordDataRequest1)]
    internal class AddRecordDataRequest1 : ClientRequestMessage
    {
        [MessageMember(TerminalTagId.TerminalRecordId)]
        public string TerminalRecordId { get; set; }

        [MessageMember(TerminalTagId.DataType)]
        public VidType DataType { get; set; }

        [MessageMember(TerminalTagId.Application)]
        public string Application { get; set; }

        [MessageMember(TerminalTagId.ImageFileToken)]
        public string ImageFileToken { get; set; }

        [MessageMember(ReportTagId.ReportPatientInfoMessage1)]
        public Alsaren.vCloud.Protocol.Messages.Report.ReportPatientInfoMessage1 PatientInfo { get; set; }

        public static AddRecordDataRequest1 Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<AddRecordDataRequest1>(message);
        }
    }
}
