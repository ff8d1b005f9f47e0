/*
 * Heartrate request from a subscriber in an RTC room, carrying only the subscriber id and the room
 * id.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcHeartrateRequest)]
	internal class RtcHeartrateRequest : DictionaryMessage
	{
		/// <summary>
		/// It has no AccountType, unlike the join and exit requests.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		public new static RtcHeartrateRequest Convert(Message message)
		{
			return ConvertToMessage<RtcHeartrateRequest>(message);
		}
		#endregion
	}
}
