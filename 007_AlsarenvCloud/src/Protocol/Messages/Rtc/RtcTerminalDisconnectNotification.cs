/*
 * Notification that the terminal named by TerminalId has disconnected; it carries no room or
 * subscriber.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcTerminalDisconnectNotification)]
	internal class RtcTerminalDisconnectNotification : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.TerminalId)]
		public string TerminalId { get; set; }
		#region Convert
		public new static RtcTerminalDisconnectNotification Convert(Message message)
		{
			return ConvertToMessage<RtcTerminalDisconnectNotification>(message);
		}
		#endregion
	}
}
