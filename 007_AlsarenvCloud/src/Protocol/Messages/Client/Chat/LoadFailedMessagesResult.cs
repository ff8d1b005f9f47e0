/*
 * Reply listing failed messages as FailedMessage entries under the FailedMessages list tag.
 * Because the property is an IEnumerable, callers that need a count or an index must materialize
 * it first.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.LoadFailedMessagesResult)]
    internal class LoadFailedMessagesResult : DictionaryMessage
    {
        [MessageListMember(ChatTagId.FailedMessages, ChatTagId.FailedMessage)]
        public IEnumerable<FailedMessage> FailedMessages { get; set; }

        public static LoadFailedMessagesResult Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadFailedMessagesResult>(message);
        }
    }
}
