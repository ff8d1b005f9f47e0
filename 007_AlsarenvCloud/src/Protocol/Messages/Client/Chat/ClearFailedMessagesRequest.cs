/*
 * Request to clear failed messages for a member. It carries a member id, a list of message ids and
 * an integer session source.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.ClearFailedMessagesRequest)]
    internal class ClearFailedMessagesRequest : ClientRequestMessage
    {
        [MessageMember(ChatTagId.ChatMemberId)]
        public string MemberId { get; set; }

        /// <summary>
        /// The list attribute names two tags: MessageIds for the list and MessageId for each entry,
        /// matching how ChatTableMessage pairs ChatMembers with ChatMember.
        /// </summary>
        [MessageListMember(ChatTagId.MessageIds, ChatTagId.MessageId)]
        public IReadOnlyList<string> MessageIds { get; set; }

        [MessageMember(ChatTagId.SessionSource)]
        public int SessionSource { get; set; }

        public static ClearFailedMessagesRequest Convert(Message message)
        {
            return ConvertToMessage<ClearFailedMessagesRequest>(message);
        }
    }
}
