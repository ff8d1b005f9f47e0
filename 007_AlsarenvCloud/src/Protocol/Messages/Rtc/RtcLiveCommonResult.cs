/*
 * Common RTC live reply carrying an RtcLiveState and a Signature string.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcLiveCommonResult)]
	internal class RtcLiveCommonResult : DictionaryMessage
	{
		/// <summary>
		/// Tagged State, while RtcChatResult uses LiveState for a property of the same type.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.State)]
		public RtcLiveState State { get; set; }

		[MessageMember(RtcChatLiveTagId.Signature)]
		public string Signature { get; set; }

		#region Convert
		public new static RtcLiveCommonResult Convert(Message message)
		{
			return ConvertToMessage<RtcLiveCommonResult>(message);
		}
		#endregion
	}
}
