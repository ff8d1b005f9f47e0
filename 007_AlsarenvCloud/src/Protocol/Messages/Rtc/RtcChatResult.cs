/*
 * Public reply to an RTC chat request, returning the resulting RtcLiveState and a Signature
 * string.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Rtc
{
	[MessageClass(RtcChatLiveTagId.RtcChatResult)]
	public class RtcChatResult : DictionaryMessage
	{
		/// <summary>
		/// Same pair of fields as RtcLiveCommonResult, but tagged LiveState instead of State.
		/// </summary>
		[MessageMember(RtcChatLiveTagId.LiveState)]
		public RtcLiveState LiveState { get; set; }

		[MessageMember(RtcChatLiveTagId.Signature)]
		public string Signature { get; set; }
		#region Convert
		public new static RtcChatResult Convert(Message message)
		{
			return ConvertToMessage<RtcChatResult>(message);
		}
		#endregion
	}
}
