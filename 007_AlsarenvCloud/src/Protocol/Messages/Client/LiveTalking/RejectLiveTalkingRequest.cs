/*
 * Request to reject a live talk, naming only the chat table. Convert calls
 * DictionaryMessage.ConvertToMessage by name.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    [MessageClass(LiveTalkingTagId.RejectLiveTalkingRequest)]
    public class RejectLiveTalkingRequest : ClientRequestMessage
    {
        [MessageMember(LiveTalkingTagId.ChatTableId)]
        public string ChatTableId { get; set; }

        public static RejectLiveTalkingRequest Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<RejectLiveTalkingRequest>(message);
        }
    }
}
