/*
 * Request to start an RTC chat, giving the subscriber and its account type, the intended
 * recipient, the room and an audio-only flag.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	/// <summary>
	/// Unlike RtcChatNotification, it names the recipient and the subscriber's AccountType, and it
	/// does not name an initiator.
	/// </summary>
	[MessageClass(RtcChatLiveTagId.RtcChatRequest)]
	internal class RtcChatRequest : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberType)]
		public AccountType SubscriberType { get; set; }

		[MessageMember(RtcChatLiveTagId.RecipientId)]
		public string RecipientId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }

		[MessageMember(RtcChatLiveTagId.OnlyAudio)]
		public bool OnlyAudio { get; set; }
		#region Convert
		public new static RtcChatRequest Convert(Message message)
		{
			return ConvertToMessage<RtcChatRequest>(message);
		}
		#endregion
	}
}
