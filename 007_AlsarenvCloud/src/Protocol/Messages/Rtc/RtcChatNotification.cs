/*
 * Notification of an incoming RTC chat that names its initiator, the room and whether the chat is
 * audio only.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcChatNotification)]
	internal class RtcChatNotification : DictionaryMessage
	{

		[MessageMember(RtcChatLiveTagId.InitiatorId)]
		public string InitiatorId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }

		/// <summary>
		/// A new instance reads false here, so OnlyAudio stays off unless it is set.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.OnlyAudio)]
		public bool OnlyAudio { get; set; }
		#region Convert
		public new static RtcChatNotification Convert(Message message)
		{
			return ConvertToMessage<RtcChatNotification>(message);
		}
		#endregion
	}
}
