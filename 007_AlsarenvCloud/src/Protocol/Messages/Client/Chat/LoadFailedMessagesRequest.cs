/*
 * Client request to load the failed chat messages for one chat member, tagged by ChatMemberId and
 * SessionSource.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.LoadFailedMessages)]
    internal class LoadFailedMessagesRequest : ClientRequestMessage
    {
        [MessageMember(ChatTagId.ChatMemberId)]
        public string ChatMemberId { get; set; }

        /// <summary>
        /// SessionSource is a plain int, and this class does not define its meaning.
        /// </summary>
        [MessageMember(ChatTagId.SessionSource)]
        public int SessionSource { get; set; }

        public static LoadFailedMessagesRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<LoadFailedMessagesRequest>(message);
        }
    }
}
