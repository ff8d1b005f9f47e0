/*
 * Reply identifying the subscriber by id and account type, together with the room id, each under
 * an RtcChatLive tag. Convert rebuilds it from a generic Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
    [MessageClass(RtcChatLiveTagId.RtcChatConnectConfirmReply)]
    class RtcChatConnectConfirmReply : DictionaryMessage
    {
        [MessageMember(RtcChatLiveTagId.SubscriberId)]
        public String SubscriberId { get; set; }

        /// <summary>
        /// Uses the same AccountType enum that RtcCancelChatRequest uses for its initiator.
        /// </summary>
        [MessageMember(RtcChatLiveTagId.SubscriberType)]
        public AccountType SubscriberType { get; set; }

        [MessageMember(RtcChatLiveTagId.RoomId)]
        public String RoomId { get; set; }

        public static RtcChatConnectConfirmReply Convert(Message message)
        {
            return ConvertToMessage<RtcChatConnectConfirmReply>(message);
        }
    }
}
