/*
 * Report payload holding an identifier, a template string, a list of element values and a list of
 * preview image details. NewUpdateReportRequest nests it under the same NewReportInfo tag that
 * marks this class.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	/// <summary>
	/// Public, unlike most sibling messages, so code outside this assembly can build or read a
	/// report payload.
	/// </summary>
	[MessageClass(ReportTagId.NewReportInfo)]
	/// <summary>
	/// 报告信息
	/// </summary>
	public class NewReportInfoMessage : DictionaryMessage
	{
		/// <summary>
		/// 报告标识
		/// </summary>
		[MessageMember(ReportTagId.ReportId)]
		public string Id { get; set; }

		/// <summary>
		/// 报告模板
		/// </summary>
		[MessageMember(ReportTagId.Template)]
		public string Template { get; set; }


		/// <summary>
		/// 报表要素值列表
		/// </summary>
		[MessageListMember(ReportTagId.ReportElementValueMessages, ReportTagId.ReportElement)]
		public IReadOnlyList<ReportElementMessage> ReportElementValues { get; set; }

		/// <summary>
		/// 预览图像信息列表
		/// </summary>
		[MessageListMember(ReportTagId.PreviewImages, ReportTagId.ReportImageInfo)]
		public IReadOnlyList<ReportImageInfoMessage> PreviewImages { get; set; }
		#region Convert
		/// <summary>
		/// Returns ConvertToMessage's result for this type; the new modifier hides the inherited
		/// static Convert.
		/// </summary>
		public new static NewReportInfoMessage Convert(Message message)
		{
			return ConvertToMessage<NewReportInfoMessage>(message);
		}
		#endregion
	}
}
