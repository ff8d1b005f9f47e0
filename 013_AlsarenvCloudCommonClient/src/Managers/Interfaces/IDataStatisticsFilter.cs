using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the data statistics filter
    /// </summary>
    public interface IDataStatisticsFilter : ILimitCountFilter
        ,IAssignedTerminalsFilter
    {
        /// <summary>
        /// the statistics Date type
        /// </summary>
        StatisticsDateType StatisticsDateType { get; set; }
    }
}
