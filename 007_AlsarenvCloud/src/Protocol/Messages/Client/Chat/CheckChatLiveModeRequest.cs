/*
 * Request for the live mode to use with one recipient. The RecipientId property is stored under
 * the ChatTagId.ReceiverId key.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.CheckChatLiveModeRequest)]
    public class CheckChatLiveModeRequest: DictionaryMessage
    {
        [MessageMember(ChatTagId.ReceiverId)]
        public string RecipientId { get; set; }

        public static CheckChatLiveModeRequest Convert(Message message)
        {
            return ConvertToMessage<CheckChatLiveModeRequest>(message);
        }
    }
}
