/*
 * Client request for one chat table, identified only by TableId; Convert maps a received Message
 * onto it.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.GetChatTable)]
    internal class GetChatTableRequest:ClientRequestMessage 
    {
        [MessageMember(ChatTagId.TableId)]
        public string TableId { get; set; }

        public static GetChatTableRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<GetChatTableRequest>(message);
        }
    }
}
