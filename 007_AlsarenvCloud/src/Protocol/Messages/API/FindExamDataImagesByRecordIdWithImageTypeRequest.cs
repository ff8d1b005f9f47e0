/*
 * Request carrying a terminal record id plus an image type, each bound to its own API tag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.API
{
    [MessageClass(APITagId.FindExamDataImagesByRecordIdWithImageTypeRequest)]
    class FindExamDataImagesByRecordIdWithImageTypeRequest : DictionaryMessage
    {
        [MessageMember(APITagId.TerminalRecordId)]
        public string TerminalRecordId { set; get; }

        /// <summary>
        /// ImageType is a plain int, so no enum limits the values this class can hold.
        /// </summary>
        [MessageMember(APITagId.ImageType)]
        public int ImageType { set; get; }

        public static FindExamDataImagesByRecordIdWithImageTypeRequest Convert(Message message)
        {
            return ConvertToMessage<FindExamDataImagesByRecordIdWithImageTypeRequest>(message);
        }
    }
}
