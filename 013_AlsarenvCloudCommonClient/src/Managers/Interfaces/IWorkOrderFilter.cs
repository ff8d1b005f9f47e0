using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 预约单的筛选条件
    /// </summary>
    public interface IWorkOrderFilter : IAssignedTerminalsFilter, ILimitCountFilter
    {
        /// <summary>
        /// 预约单种类
        /// </summary>
        IList<WorkOrderState> WorkOrderStates { get; }

        /// <summary>
        /// 预约单来源
        /// </summary>
        IList<WorkOrderSource> WorkOrderSources { get; }

        /// <summary>
        /// 病人名字搜索关键词
        /// </summary>
        string PatientName { get; set; }

        /// <summary>
        /// 病人证件搜索关键词
        /// </summary>
        string PatientIdentityCardId { get; set; }

        /// <summary>
        /// 来源关键词
        /// </summary>
        string SourceName { get; set; }
    }
}
