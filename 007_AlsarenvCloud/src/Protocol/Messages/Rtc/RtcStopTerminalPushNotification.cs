/*
 * Notification that pushing to the room in RoomId stops; the room is its only field.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcStopTerminalPushNotification)]
	internal class RtcStopTerminalPushNotification : DictionaryMessage
	{
		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }
		#region Convert
		public new static RtcStopTerminalPushNotification Convert(Message message)
		{
			return ConvertToMessage<RtcStopTerminalPushNotification>(message);
		}
		#endregion
	}
}
