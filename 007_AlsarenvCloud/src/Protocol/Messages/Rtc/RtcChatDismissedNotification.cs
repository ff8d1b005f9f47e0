/*
 * Dismissal notice naming the subscriber and the room by id strings, under the same SubscriberId
 * and RoomId tags as RtcChatConnectConfirmReply. Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
    [MessageClass(RtcChatLiveTagId.RtcChatDismissedNotification)]
    class RtcChatDismissedNotification : DictionaryMessage
    {
        [MessageMember(RtcChatLiveTagId.SubscriberId)]
        public String SubscriberId { get; set; }
        [MessageMember(RtcChatLiveTagId.RoomId)]
        public String RoomId { get; set; }
        public static RtcChatDismissedNotification Convert(Message message)
        {
            return ConvertToMessage<RtcChatDismissedNotification>(message);
        }
    }
}
