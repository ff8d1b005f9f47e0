/*
 * Live-mode answer carrying a LiveProtocolModel value, a URL and whether the recipient is online.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.Chat
{
    [MessageClass(ChatTagId.CheckChatLiveModeResult)]
    public class CheckChatLiveModeResult: DictionaryMessage
    {
        [MessageMember(ChatTagId.LiveProtocolModel)]
        public LiveProtocolModel LiveProtocolModel { get; set; }

        /// <summary>
        /// LiveUrl is stored under the RtcServerUrl tag, so the property name and the key differ.
        /// </summary>
        [MessageMember(ChatTagId.RtcServerUrl)]
        public string LiveUrl { get; set; }
        
        [MessageMember(ChatTagId.RecipientOnline)]
        public bool RecipientOnline { get; set; }

        public static CheckChatLiveModeResult Convert(Message message)
        {
            return ConvertToMessage<CheckChatLiveModeResult>(message);
        }
    }
}
