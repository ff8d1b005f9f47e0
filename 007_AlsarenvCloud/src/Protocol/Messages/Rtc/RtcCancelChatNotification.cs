/*
 * Notification naming the chat initiator and the room as id strings under RtcChatLive tags, with
 * Convert to rebuild it from a generic Message. Unlike RtcCancelChatRequest, it carries no
 * recipient or account type.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{

    [MessageClass(RtcChatLiveTagId.RtcCancelChatNotification)]
    class RtcCancelChatNotification : DictionaryMessage
    {
        [MessageMember(RtcChatLiveTagId.InitiatorId)]
        public String InitiatorId { get; set; }
        [MessageMember(RtcChatLiveTagId.RoomId)]
        public String RoomId { get; set; }

        public static RtcCancelChatNotification Convert(Message message)
        {
            return ConvertToMessage<RtcCancelChatNotification>(message);
        }
    }
}
