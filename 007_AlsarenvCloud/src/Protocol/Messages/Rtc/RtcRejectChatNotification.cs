/*
 * Notification that a subscriber of a given account type declined the chat in RoomId.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	/// <summary>
	/// Its fields and tags match RtcRejectChatRequest, so SubscriberId, SubscriberType and RoomId
	/// map across one to one.
	/// </summary>
	[MessageClass(RtcChatLiveTagId.RtcRejectChatNotification)]
	internal class RtcRejectChatNotification : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberType)]
		public AccountType SubscriberType { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		public new static RtcRejectChatNotification Convert(Message message)
		{
			return ConvertToMessage<RtcRejectChatNotification>(message);
		}
		#endregion
	}
}
