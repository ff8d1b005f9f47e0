/*
 * Carries a terminal id and a list of names. Each list entry is read under the MemeberName tag
 * inside the Memebers tag, and Convert rebuilds the typed message from a generic Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(LiveVideoTagId.RTMPIsReplacedNotification)]
    public class RTMPIsReplacedNotification : DictionaryMessage
    {
        [MessageMember(LiveVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageListMember(LiveVideoTagId.Memebers, LiveVideoTagId.MemeberName)]
        public IReadOnlyList<string> Memebers { get; set; }

        public static RTMPIsReplacedNotification Convert(Message message) => ConvertToMessage<RTMPIsReplacedNotification>(message);
    }
}
