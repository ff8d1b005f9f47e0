/*
 * Describes one video channel as a dictionary message whose members map to tag ids: a channel id,
 * a URL and the ChannelDescription that says which channel it is. Convert rebuilds the typed
 * message from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(TerminalVideoTagId.ChannelInformationMessage)]
    public class ChannelInformationMessage : DictionaryMessage
    {
        [MessageMember(TerminalVideoTagId.ChannelId)]
        public string ChannelId { get; set; }

        [MessageMember(TerminalVideoTagId.Url)]
        public string Url { get; set; }

        [MessageMember(TerminalVideoTagId.ChannelDescription)]
        public ChannelDescription ChannelDescription { get; set; }
        public static ChannelInformationMessage Convert(Message message) => ConvertToMessage<ChannelInformationMessage>(message);
    }
}
