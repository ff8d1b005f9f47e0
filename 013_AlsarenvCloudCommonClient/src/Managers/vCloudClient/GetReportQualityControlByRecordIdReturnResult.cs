/*
 * Plain data holder for a report's quality-control groups, with a success flag and error text that
 * are each set independently.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class GetReportQualityControlByRecordIdReturnResult
    {
        public bool IsSuccess { get; set; }
        public string ErrMessage { get; set; }
        /// <summary>
        /// Read-only to readers through the interface, but the whole list can still be replaced
        /// through the setter.
        /// </summary>
        public IReadOnlyList<ReportQualityControlGroupMessage> QualityControlGroupDatas { get; set; }
    }
}
