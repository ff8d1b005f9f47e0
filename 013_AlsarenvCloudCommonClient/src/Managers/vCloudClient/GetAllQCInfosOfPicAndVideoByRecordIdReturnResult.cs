/*
 * Plain data holder that bundles a success flag, error text and a mutable list of quality-control
 * group messages.
 */
using System.Collections.Generic;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminalDatas;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.Reports;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    public class GetAllQCInfosOfPicAndVideoByRecordIdReturnResult
    {
        public bool IsSuccess { get; set; }
        public string ErrMessage { get; set; }
        /// <summary>
        /// The setter accepts any list, including null, and nothing here ensures it is set.
        /// </summary>
        public List<QualityControlGroupMessage2> QualityControlGroupDatas { get; set; }
    }
}
