/*
 * Answer to the terminal-living query, with an IsLiving flag, the room, and the member names as a
 * string list.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcChatTerminalLivingResult)]
	internal class RtcChatTerminalLivingResult : ClientRequestMessage
	{
		[MessageMember(RtcChatLiveTagId.IsLiving)]
		public bool IsLiving { get; set; }
		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		/// <summary>
		/// Names go under the Memebers list tag, with MemeberName for each entry; both are spelled
		/// this way in RtcChatLiveTagId.
		/// </summary>
		[MessageListMember(RtcChatLiveTagId.Memebers, RtcChatLiveTagId.MemeberName)]
		public IReadOnlyList<string> Memebers { get; set; }
		#region Convert
		public static new RtcChatTerminalLivingResult Convert(Message message)
		{
			return ConvertToMessage<RtcChatTerminalLivingResult>(message);
		}
		#endregion
	}
}
