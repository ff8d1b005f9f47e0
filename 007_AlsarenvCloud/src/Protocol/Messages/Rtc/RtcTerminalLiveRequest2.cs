/*
 * Variant of RtcTerminalLiveRequest with its own class tag and an extra MessageId string next to
 * the terminal, subscriber and room.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcTerminalLiveRequest2)]
	internal class RtcTerminalLiveRequest2 : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.TerminalId)]
		public string TerminalId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }

		/// <summary>
		/// MessageId is the only field that RtcTerminalLiveRequest lacks.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.MessageId)]
		public string MessageId { get; set; }
		#region Convert
		public new static RtcTerminalLiveRequest2 Convert(Message message)
		{
			return ConvertToMessage<RtcTerminalLiveRequest2>(message);
		}
		#endregion
	}
}
