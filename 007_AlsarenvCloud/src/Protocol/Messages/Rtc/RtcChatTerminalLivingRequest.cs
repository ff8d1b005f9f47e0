/*
 * Client request asking whether the terminal named by TerminalId is living in an RTC chat, with a
 * typed conversion from a generic Message.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcChatTerminalLivingRequest)]
	internal class RtcChatTerminalLivingRequest : ClientRequestMessage
	{
		[MessageMember(RtcChatLiveTagId.TerminalId)]
		public string TerminalId { get; set; }
		#region Convert
		public static new RtcChatTerminalLivingRequest Convert(Message message)
		{
			return ConvertToMessage<RtcChatTerminalLivingRequest>(message);
		}
		#endregion
	}
}
