/*
 * Cancel request naming the initiator by id and account type, along with the recipient, the room
 * and an IsTerminal flag. Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
    [MessageClass(RtcChatLiveTagId.RtcCancelChatRequest)]
    class RtcCancelChatRequest : DictionaryMessage
    {
        [MessageMember(RtcChatLiveTagId.InitiatorId)]
        public String InitiatorId { get; set; }
        [MessageMember(RtcChatLiveTagId.InitiatorType)]
        public AccountType InitiatorType { get; set; }

        [MessageMember(RtcChatLiveTagId.RecipientId)]
        public String RecipientId { get; set; }
        [MessageMember(RtcChatLiveTagId.RoomId)]
        public String RoomId { get; set; }
        /// <summary>
        /// Neither this flag nor InitiatorType has an initializer, so a new instance starts with
        /// IsTerminal false and InitiatorType at the enum's zero value.
        /// </summary>
        [MessageMember(RtcChatLiveTagId.IsTerminal)]
        public bool IsTerminal { get; set; }

        public static RtcCancelChatRequest Convert(Message message)
        {
            return ConvertToMessage<RtcCancelChatRequest>(message);
        }
    }
}
