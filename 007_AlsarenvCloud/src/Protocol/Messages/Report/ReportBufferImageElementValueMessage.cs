/*
 * Report element value holding raw image bytes in Value, one of the concrete
 * ReportBaseElementValueMessage kinds.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportBufferImageElementValueMessage)]
	internal class ReportBufferImageElementValueMessage : ReportBaseElementValueMessage
	{
		/// <summary>
		/// Value is null until set, and the setter stores the array reference it is given.
		/// </summary>
		[MessageMember(ReportTagId.ReportBufferImageElementValue)]
		public byte[] Value { get; set; }
		#region Convert
		public new static ReportBufferImageElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportBufferImageElementValueMessage>(message);
		}
		#endregion
	}
}
