/*
 * Share message for an exam record. The base receives the text and ShareType.ExamRecord, and the
 * record id, patient, organization and terminal names are fixed at construction. ExamDatasource is
 * the only settable member, and the constructor leaves it at its default.
 */
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ShareExamRecordMessageParameter : ShareMessageParameter
    {

        public string ExamRecordId { get; }
        public string PatientName { get; }
        public string OrganizationName { get; }
        public string TerminalName { get; }
        public ExamDatasource ExamDatasource { get; set; }

        public ShareExamRecordMessageParameter(string textMessage, string examRecordId, string patientName, string organizationName, string terminalName,ExamRecord examRecord=null) : base(textMessage, ShareType.ExamRecord)
        {
            ExamRecordId = examRecordId;
            PatientName = patientName;
            OrganizationName = organizationName;
            TerminalName = terminalName;
        }

    }
}
