/*
 * Request asking for report servers, filtered by a list of ReportServerType values, with a typed
 * conversion from a generic Message.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Report
{
	[MessageClass(ReportTagId.GetReportServersRequest)]
	internal class GetReportServersRequest : ClientRequestMessage
	{
		/// <summary>
		/// The list travels under the ServerTypes tag, and each entry under ServerType.
		/// </summary>
		[MessageListMember(ReportTagId.ServerTypes, ReportTagId.ServerType)]
		public IList<ReportServerType> ServerTypes { get; set; }
		#region Convert
		public new static GetReportServersRequest Convert(Message message)
		{
			return ConvertToMessage<GetReportServersRequest>(message);
		}
		#endregion
	}
}
