/*
 * Report element value holding one int.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportIntegerElementValueMessage)]
	internal class ReportIntegerElementValueMessage : ReportBaseElementValueMessage
	{
		/// <summary>
		/// Int is a value type, so an unset Value reads as 0, and this property cannot tell that
		/// apart from an explicit zero.
		/// </summary>
		[MessageMember(ReportTagId.ReportIntegerElementValue)]
		public int Value { get; set; }
		#region Convert
		public new static ReportIntegerElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportIntegerElementValueMessage>(message);
		}
		#endregion
	}
}
