/*
 * Request for the chat history of one table. It carries a LastChatTime timestamp, a Limit count
 * and a sender id.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatMessagesRequest)]
    internal class GetChatMessagesRequest : ClientRequestMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        [MessageMember(ChatTagId.LastChatTime)]
        public DateTime LastChatTime { get; set; }

        /// <summary>
        /// Limit is a plain int, and this type sets no default or range on it, so zero or negative
        /// values pass through as given.
        /// </summary>
        [MessageMember(ChatTagId.Limit)]
        public int Limit { get; set; }

        [MessageMember(ChatTagId.SenderId)]
        public string SenderId { get; set; }

        public static GetChatMessagesRequest Convert(Message message)
        {
            return ConvertToMessage<GetChatMessagesRequest>(message);
        }
    }
}
