/*
 * Report element value holding a list of text values, each one a ReportTextElementValueMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportStringListElementValueMessage)]
	internal class ReportStringListElementValueMessage : ReportBaseElementValueMessage
	{
		/// <summary>
		/// Entries use the ReporTextElementValueMessage tag, which is also the class tag of
		/// ReportTextElementValueMessage. The list itself uses the ReportStringListMessages tag.
		/// </summary>
		[MessageListMember(ReportTagId.ReportStringListMessages, ReportTagId.ReporTextElementValueMessage)]
		public IReadOnlyList<ReportTextElementValueMessage> Value { get; set; }
		#region Convert
		public new static ReportStringListElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportStringListElementValueMessage>(message);
		}
		#endregion
	}
}
