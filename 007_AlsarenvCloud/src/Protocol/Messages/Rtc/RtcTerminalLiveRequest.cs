/*
 * Request for a terminal's live session, naming the terminal, the requesting subscriber and the
 * room.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcTerminalLiveRequest)]
	internal class RtcTerminalLiveRequest : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.TerminalId)]
		public string TerminalId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		/// <summary>
		/// Typed Convert that hides the inherited one through new and returns ConvertToMessage's
		/// result.
		/// </summary>
		public new static RtcTerminalLiveRequest Convert(Message message)
		{
			return ConvertToMessage<RtcTerminalLiveRequest>(message);
		}
		#endregion
	}
}
