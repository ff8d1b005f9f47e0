/*
 * Request to stop a terminal's live session, giving the terminal, the subscriber and the room.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcStopTerminalLiveRequest)]
	internal class RtcStopTerminalLiveRequest : DictionaryMessage
	{
		/// <summary>
		/// Same three fields and tags as RtcTerminalLiveRequest; only the class tag tells the two
		/// apart.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.TerminalId)]
		public string TerminalId { get; set; }

		[MessageMember(RtcChatLiveTagId.SubscriberId)]
		public string SubscriberId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		public new static RtcStopTerminalLiveRequest Convert(Message message)
		{
			return ConvertToMessage<RtcStopTerminalLiveRequest>(message);
		}
		#endregion
	}
}
