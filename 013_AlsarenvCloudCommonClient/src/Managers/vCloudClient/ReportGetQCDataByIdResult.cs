/*
 * Plain data holder for individual report quality-control items, plus a success flag and error
 * text.
 */
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class ReportGetQCDataByIdResult
    {
        /// <summary>
        /// Set separately from ErrMessage, and nothing here links the two values.
        /// </summary>
        public bool IsSuccess { get; set; }
        public string ErrMessage { get; set; }
        public IReadOnlyList<ReportQualityControlMessage> QualityControlDatas { get; set; }
    }
}
