/*
 * Request to store or update a report, giving the storing account, a terminal check record
 * identifier and a nested NewReportInfoMessage, with a typed conversion from a generic Message.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	/// <summary>
	/// UserId travels under the RdAccountId tag and ReportInfo under NewReportInfo, so renaming a
	/// property does not change its tag.
	/// </summary>
	[MessageClass(ReportTagId.NewUpdateReport)]
	internal class NewUpdateReportRequest : DictionaryMessage
	{

		/// <summary>
		/// 存储者的帐户标识
		/// </summary>
		[MessageMember(ReportTagId.RdAccountId)]
		public string UserId { get; set; }

		/// <summary>
		/// 终端检查记录标识
		/// </summary>
		[MessageMember(ReportTagId.TerminalRecordId)]
		public string TerminalRecordId { get; set; }


		/// <summary>
		/// 报告信息
		/// </summary>
		[MessageMember(ReportTagId.NewReportInfo)]
		public NewReportInfoMessage ReportInfo { get; set; }
		#region Convert
		public new static NewUpdateReportRequest Convert(Message message)
		{
			return ConvertToMessage<NewUpdateReportRequest>(message);
		}
		#endregion
	}
}
