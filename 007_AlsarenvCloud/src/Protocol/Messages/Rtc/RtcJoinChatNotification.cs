/*
 * Notification that a subscriber of a given account type has joined the RTC chat room in RoomId.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcJoinChatNotification)]
	internal class RtcJoinChatNotification : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		/// <summary>
		/// SubscriberType is an AccountType enum, so a new instance holds that enum's zero value
		/// until it is set.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.SubscriberType)]
		public AccountType SubscriberType { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		public new static RtcJoinChatNotification Convert(Message message)
		{
			return ConvertToMessage<RtcJoinChatNotification>(message);
		}
		#endregion
	}
}
