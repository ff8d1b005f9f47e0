/*
 * Carries only the terminal id and user id, with no channel list as the start notification has.
 * Convert rebuilds it from a generic Message.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(TerminalVideoTagId.StopPushStreamNotification)]
    public class StopPushStreamNotification : DictionaryMessage
    {
        [MessageMember(TerminalVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(TerminalVideoTagId.UserId)]
        public string UserId { get; set; }

        public static StopPushStreamNotification Convert(Message message) => ConvertToMessage<StopPushStreamNotification>(message);
    }
}
