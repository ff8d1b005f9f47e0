/*
 * Request from a subscriber, given by id and account type, to leave the RTC chat room in RoomId.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcExitChatRequest)]
	internal class RtcExitChatRequest : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberType)]
		public AccountType SubscriberType { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		/// <summary>
		/// Returns ConvertToMessage's result for this type; as a new static method, a call through
		/// a base type does not reach it.
		/// </summary>
		public new static RtcExitChatRequest Convert(Message message)
		{
			return ConvertToMessage<RtcExitChatRequest>(message);
		}
		#endregion
	}
}
