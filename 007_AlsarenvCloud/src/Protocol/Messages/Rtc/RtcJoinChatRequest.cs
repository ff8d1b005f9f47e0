/*
 * Request from a subscriber, given by id and account type, to join the RTC chat room named by
 * RoomId.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcJoinChatRequest)]
	internal class RtcJoinChatRequest : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberType)]
		public AccountType SubscriberType { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		/// <summary>
		/// Typed Convert that hides the base method with new and passes the message to
		/// ConvertToMessage for this class.
		/// </summary>
		public new static RtcJoinChatRequest Convert(Message message)
		{
			return ConvertToMessage<RtcJoinChatRequest>(message);
		}
		#endregion
	}
}
