/*
 * Request for remote diagnosis of a terminal, naming the subscriber who makes it, the recipient,
 * the room and the TerminalId.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcRemoteDiagnosisRequest)]
	internal class RtcRemoteDiagnosisRequest : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.RecipientId)]
		public string RecipientId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }

		/// <summary>
		/// TerminalId uses the same tag as in the terminal live, stop and disconnect messages.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.TerminalId)]
		public string TerminalId { get; set; }
		#region Convert
		public new static RtcRemoteDiagnosisRequest Convert(Message message)
		{
			return ConvertToMessage<RtcRemoteDiagnosisRequest>(message);
		}
		#endregion
	}
}
