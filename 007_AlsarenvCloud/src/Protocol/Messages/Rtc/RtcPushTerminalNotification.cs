/*
 * Push-terminal notification giving a RoomId and a Signature string; it names only the room, not a
 * terminal.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcPushTerminalNotification)]
	internal class RtcPushTerminalNotification : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }

		/// <summary>
		/// Signature uses the same tag as the Signature in RtcChatResult and RtcLiveCommonResult.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.Signature)]
		public string Signature { get; set; }
		#region Convert
		public new static RtcPushTerminalNotification Convert(Message message)
		{
			return ConvertToMessage<RtcPushTerminalNotification>(message);
		}
		#endregion
	}
}
