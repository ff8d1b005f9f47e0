/*
 * Holds only a terminal id, and derives from ClientRequestMessage rather than from
 * DictionaryMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(TerminalVideoTagId.StopPushStreamResult)]
    public class StopPushStreamResult : ClientRequestMessage
    {
        [MessageMember(TerminalVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        public static StopPushStreamResult Convert(Message message) => ConvertToMessage<StopPushStreamResult>(message);
    }
}
