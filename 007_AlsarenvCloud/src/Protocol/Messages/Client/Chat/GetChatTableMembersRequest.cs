/*
 * Asks for the members of one chat table, given its TableId. It derives from DictionaryMessage,
 * whereas GetChatTableRequest derives from ClientRequestMessage.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatTableMembers)]
    internal class GetChatTableMembersRequest : DictionaryMessage
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        public static GetChatTableMembersRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetChatTableMembersRequest>(message);
        }
    }
}
