/*
 * Reply to the report-server query, holding ServerInfoMessage entries under the ServerInfos tag,
 * each entry tagged ServerInfoMessage.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.GetReportServersResult)]
	internal class GetReportServersResult : DictionaryMessage
	{
		[MessageListMember(ReportTagId.ServerInfos, ReportTagId.ServerInfoMessage)]
		public IReadOnlyList<ServerInfoMessage> EntityMessages { get; set; }
		#region Convert
		/// <summary>
		/// Static methods are not virtual, so this typed Convert is reached only through this
		/// type's name.
		/// </summary>
		public new static GetReportServersResult Convert(Message message)
		{
			return ConvertToMessage<GetReportServersResult>(message);
		}
		#endregion
	}
}
