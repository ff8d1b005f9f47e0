/*
 * Notification that a subscriber, given with its account type, has left the RTC chat room named by
 * RoomId.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	/// <summary>
	/// Carries the same three fields as RtcExitChatRequest, RtcJoinChatNotification and
	/// RtcRejectChatNotification; the class tag is what tells them apart.
	/// </summary>
	[MessageClass(RtcChatLiveTagId.RtcExitChatNotification)]
	internal class RtcExitChatNotification : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberType)]
		public AccountType SubscriberType { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		public new static RtcExitChatNotification Convert(Message message)
		{
			return ConvertToMessage<RtcExitChatNotification>(message);
		}
		#endregion
	}
}
