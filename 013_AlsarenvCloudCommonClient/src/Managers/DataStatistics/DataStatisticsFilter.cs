using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.DataStatistics
{
    /// <summary>
    /// The statistics filter DataStatisticsManager keeps: the assigned-terminals filter
    /// (organizations, terminals, time range, paging) plus the granularity of the statistics.
    /// </summary>
    internal class DataStatisticsFilter : AssignedTerminalsFilter, IDataStatisticsFilter
    {
        public StatisticsDateType StatisticsDateType { get; set; }
    }
}
