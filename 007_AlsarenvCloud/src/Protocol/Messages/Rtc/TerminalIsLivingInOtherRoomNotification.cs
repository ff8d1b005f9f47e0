/*
 * Notification naming a terminal that is living in another room, together with a list of member
 * names as strings.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.TerminalIsLivingInOtherRoomNotification)]
	internal class TerminalIsLivingInOtherRoomNotification : DictionaryMessage
	{
		/// <summary>
		/// Both properties take their tags from LiveVideoTagId, while the class tag comes from
		/// RtcChatLiveTagId.
		/// </summary>
		[MessageMember(LiveVideoTagId.TerminalId)]
		public string TerminalId { get; set; }
		[MessageListMember(LiveVideoTagId.Memebers, LiveVideoTagId.MemeberName)]
		public IReadOnlyList<string> Memebers { get; set; }
		#region Convert
		public new static TerminalIsLivingInOtherRoomNotification Convert(Message message)
		{
			return ConvertToMessage<TerminalIsLivingInOtherRoomNotification>(message);
		}
		#endregion
	}
}
