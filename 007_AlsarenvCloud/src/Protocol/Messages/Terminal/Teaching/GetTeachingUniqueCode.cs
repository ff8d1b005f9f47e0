/*
 * Declares a request and a result. The request, a ClientRequestMessage, sends a terminal id. The
 * result, a plain DictionaryMessage, carries a UniqueCode string. Each has its own class tag and a
 * Convert method that rebuilds it from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal.Teaching
{
    [MessageClass(TerminalTeachingTagId.GetTeachingUniqueCodeRequest)]
    class GetTeachingUniqueCodeRequest : ClientRequestMessage
    {
        [MessageMember(TerminalTeachingTagId.TerminalId)]
        public string TerminalId { get; set; }

        public static GetTeachingUniqueCodeRequest Convert(Message message) => ConvertToMessage<GetTeachingUniqueCodeRequest>(message);
    }


    [MessageClass(TerminalTeachingTagId.GetTeachingUniqueCodeResult)]
    class GetTeachingUniqueCodeResult : DictionaryMessage
    {
        [MessageMember(TerminalTeachingTagId.UniqueCode)]
        public string UniqueCode { get; set; }

        public static GetTeachingUniqueCodeResult Convert(Message message) => ConvertToMessage<GetTeachingUniqueCodeResult>(message);
    }
}
