/*
 * Request carrying a single terminal record id under the TerminalRecordId tag.
 * FindExamDataImagesByRecordIdWithImageTypeRequest uses the same tag and adds an image type.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindExamDataImagesByRecordIdRequest)]
    class FindExamDataImagesByRecordIdRequest : DictionaryMessage
    {
        [MessageMember(APITagId.TerminalRecordId)]
        public string TerminalRecordId { set; get; }

        public static FindExamDataImagesByRecordIdRequest Convert(Message message)
        {
            return ConvertToMessage<FindExamDataImagesByRecordIdRequest>(message);
        }
    }
}
