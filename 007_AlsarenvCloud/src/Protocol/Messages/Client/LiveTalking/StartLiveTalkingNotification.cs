/*
 * Notification that a live talk is starting, wrapping a LiveTalkingMessage together with an apply
 * id. It shares both tags with StartLiveTalkingRequest.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.LiveTalking
{
    [MessageClass(LiveTalkingTagId.StartLiveTalkingNotification)]
    internal class StartLiveTalkingNotification : DictionaryMessage
    {
        [MessageMember(LiveTalkingTagId.ApplyId)]
        public string ApplyId { get; set; }

        [MessageMember(LiveTalkingTagId.LiveTalkingMessage)]
        public LiveTalkingMessage LiveTalkingMessage { get; set; }
        
        public static StartLiveTalkingNotification Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<StartLiveTalkingNotification>(message);
        }
    }
}
