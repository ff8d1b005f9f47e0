/*
 * Describes the message sent when sharing. The abstract base holds the text and a share type that
 * each subclass fixes in its constructor: Live for a live terminal, ExamRecord for an exam record.
 * A caller therefore picks the type by picking the class, and every value is read-only after
 * construction.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public abstract class ShareMessageParameter : IShareMessageParameter
    {
        public string TextMessage { get; }

        public ShareType ShareType { get; }

        protected ShareMessageParameter(string textMessage, ShareType shareType)
        {
            TextMessage = textMessage;
            ShareType = shareType;
        }
    }

    public class ShareLiveMessageParameter : ShareMessageParameter
    {
        public string TerminalId { get; }

        public string TerminalDisplayName { get; }

        /// <summary>
        /// The share type is not a parameter; this class always passes ShareType.Live.
        /// </summary>
        public ShareLiveMessageParameter(string textMessage, string terminalId, string terminalDisplayName)
            : base(textMessage, ShareType.Live)
        {
            TerminalId = terminalId;
            TerminalDisplayName = terminalDisplayName;
        }
    }

    public class ShareExamRecordMessageParameter : ShareMessageParameter
    {
        public string ExamRecordId { get; }

        public string PatientName { get; }

        public string OrganizationName { get; }

        public string TerminalName { get; }

        /// <summary>
        /// Always passes ShareType.ExamRecord. The patient, organization and terminal names travel
        /// as display text next to the record id.
        /// </summary>
        public ShareExamRecordMessageParameter(string textMessage, string examRecordId, string patientName, string organizationName, string terminalName)
            : base(textMessage, ShareType.ExamRecord)
        {
            ExamRecordId = examRecordId;
            PatientName = patientName;
            OrganizationName = organizationName;
            TerminalName = terminalName;
        }
    }
}
