/*
 * Report element value carrying one string, exposed as Text rather than Value, under the
 * ReporTextElementValue tag. It is also the entry type of ReportStringListElementValueMessage.
 */
using System;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReporTextElementValueMessage)]
	internal class ReportTextElementValueMessage : ReportBaseElementValueMessage
	{
		[MessageMember(ReportTagId.ReporTextElementValue)]
		public string Text { get; set; }
		#region Convert
		public new static ReportTextElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportTextElementValueMessage>(message);
		}
		#endregion
	}
}
