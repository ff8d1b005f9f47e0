/*
 * Timeout notice carrying only the room id under the RoomId tag; Convert rebuilds it from a
 * generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;


namespace Alsaren.vCloud.Protocol.Messages.Rtc
{

    [MessageClass(RtcChatLiveTagId.RtcChatConnectTimeoutNotification)]
    class RtcChatConnectTimeoutNotification : DictionaryMessage
    {
        [MessageMember(RtcChatLiveTagId.RoomId)]
        public String RoomId { get; set; }

        public static RtcChatConnectTimeoutNotification Convert(Message message)
        {
            return ConvertToMessage<RtcChatConnectTimeoutNotification>(message);
        }
    }

}
