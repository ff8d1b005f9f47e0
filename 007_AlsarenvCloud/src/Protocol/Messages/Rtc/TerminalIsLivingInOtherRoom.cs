/*
 * Message that declares no properties, so its class tag alone signals that the terminal is living
 * in another room.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.TerminalIsLivingInOtherRoom)]
	internal class TerminalIsLivingInOtherRoom : DictionaryMessage
	{

		#region Convert
		public new static TerminalIsLivingInOtherRoom Convert(Message message)
		{
			return ConvertToMessage<TerminalIsLivingInOtherRoom>(message);
		}
		#endregion
	}
}
