/*
 * Carries PushStreamStatus entries read from the StartPushStreamStatusList tag, with each item
 * under the PushStreamStatus tag, together with the terminal and user ids and two LoginSource
 * values.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Terminal
{
    [MessageClass(TerminalVideoTagId.StartPushStreamResult)]
    public class StartPushStreamResult : DictionaryMessage
    {
        [MessageListMember(TerminalVideoTagId.StartPushStreamStatusList, TerminalVideoTagId.PushStreamStatus)]
        public IEnumerable<PushStreamStatus> Statuses { get; set; }
        [MessageMember(TerminalVideoTagId.TerminalId)]
        public string TerminalId { get; set; }

        [MessageMember(TerminalVideoTagId.UserId)]
        public string UserId { get; set; }
        [MessageMember(TerminalVideoTagId.UserSource)]
        public LoginSource UserSource { get; set; }
        /// <summary>
        /// Kept separate from UserSource, so the user and the terminal each report their own login
        /// source.
        /// </summary>
        [MessageMember(TerminalVideoTagId.TerminalSource)]
        public LoginSource TerminalSource { get; set; }
        public static StartPushStreamResult Convert(Message message) => ConvertToMessage<StartPushStreamResult>(message);
    }
}
