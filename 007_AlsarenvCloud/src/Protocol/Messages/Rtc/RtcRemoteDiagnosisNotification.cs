/*
 * Notification of a remote diagnosis that names the initiator, the room and the terminal involved.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcRemoteDiagnosisNotification)]
	internal class RtcRemoteDiagnosisNotification : DictionaryMessage
	{
		/// <summary>
		/// Uses InitiatorId, while RtcRemoteDiagnosisRequest names the parties with SubscriberId
		/// and RecipientId.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.InitiatorId)]
		public string InitiatorId { get; set; }

		[MessageMember(RtcChatLiveTagId.RoomId)]
		public string RoomId { get; set; }

		[MessageMember(RtcChatLiveTagId.TerminalId)]
		public string TerminalId { get; set; }
		#region Convert
		public new static RtcRemoteDiagnosisNotification Convert(Message message)
		{
			return ConvertToMessage<RtcRemoteDiagnosisNotification>(message);
		}
		#endregion
	}
}
