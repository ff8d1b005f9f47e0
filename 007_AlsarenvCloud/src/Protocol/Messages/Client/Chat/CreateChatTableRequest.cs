/*
 * Request to create a chat table from a creator id and a list of member ids.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.CreateChatTable)]
    internal class CreateChatTableRequest : ClientRequestMessage
    {
        [MessageMember(ChatTagId.TableCreatorId)]
        public string CreatorId { get; set; }

        /// <summary>
        /// The ChatMemberIds list tag wraps entries tagged ChatMemberId, the same key the member
        /// messages use for a single id.
        /// </summary>
        [MessageListMember(ChatTagId.ChatMemberIds, ChatTagId.ChatMemberId)]
        public List<string> MemberIds { get; set; }

        public static CreateChatTableRequest Convert(Message message)
        {
            return ConvertToMessage<CreateChatTableRequest>(message);
        }
    }
}
