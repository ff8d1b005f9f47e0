/*
 * Report element value for a file, with a string Value and an ExamDataId string.
 * ReportImageListElementValueMessage collects these as its list entries.
 */
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.ReportFileElementValueMessage)]
	/// <summary>
	/// 报告文件要素值消息
	/// </summary>
	internal class ReportFileElementValueMessage : ReportBaseElementValueMessage
	{
		/// <summary>
		/// 获取或者设置 文件要素值
		/// </summary>
		[MessageMember(ReportTagId.ReportFileElementValue)]
		public string Value { get; set; }

		/// <summary>
		/// 检查数据标识
		/// </summary>
		[MessageMember(ReportTagId.ExamDataId)]
		public string ExamDataId { get; set; }
		#region Convert
		/// <summary>
		/// Hides the base Convert through new and returns ConvertToMessage's result typed as this
		/// class.
		/// </summary>
		public new static ReportFileElementValueMessage Convert(Message message)
		{
			return ConvertToMessage<ReportFileElementValueMessage>(message);
		}
		#endregion
	}
}
