/*
 * Pairs a StartPushStreamStatus with the ChannelDescription it applies to. StartPushStreamResult
 * carries a list of these under its status-list tag.
 */
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(TerminalVideoTagId.PushStreamStatus)]
    public class PushStreamStatus : DictionaryMessage
    {
        [MessageMember(TerminalVideoTagId.StartPushStreamStatus)]
        public StartPushStreamStatus Status { get; set; }

        [MessageMember(TerminalVideoTagId.ChannelDescription)]
        public ChannelDescription Description { get; set; }
        public static PushStreamStatus Convert(Message message) => ConvertToMessage<PushStreamStatus>(message);
    }
}
