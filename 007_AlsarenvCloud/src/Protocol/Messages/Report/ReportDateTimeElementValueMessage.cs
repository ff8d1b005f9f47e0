/*
 * Report element value carrying a single DateTime under the ReportDateTimeElementValue tag.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportDateTimeElementValueMessage)]
	internal class ReportDateTimeElementValueMessage : ReportBaseElementValueMessage
	{
		/// <summary>
		/// DateTime is a value type, so an unset Value reads as DateTime.MinValue rather than null.
		/// </summary>
		[MessageMember(ReportTagId.ReportDateTimeElementValue)]
		public System.DateTime Value { get; set; }
		#region Convert
		public new static ReportDateTimeElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportDateTimeElementValueMessage>(message);
		}
		#endregion
	}
}
