/*
 * Report element value that groups several ReportFileElementValueMessage items into one list, so a
 * single element can hold many file values.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportImageListElementValueMessage)]
	internal class ReportImageListElementValueMessage : ReportBaseElementValueMessage
	{
		/// <summary>
		/// Each item is tagged ReportFileElementValueMessage, the same tag that marks that class.
		/// </summary>
		[MessageListMember(ReportTagId.ReportImageListMessages, ReportTagId.ReportFileElementValueMessage)]
		public IReadOnlyList<ReportFileElementValueMessage> Value { get; set; }
		#region Convert
		public new static ReportImageListElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportImageListElementValueMessage>(message);
		}
		#endregion
	}
}
