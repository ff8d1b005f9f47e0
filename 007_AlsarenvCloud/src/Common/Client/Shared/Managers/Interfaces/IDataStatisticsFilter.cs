/*
 * Declares the filter for data statistics queries: the terminal-assignment and result-count-limit
 * filters plus a settable statistics date type.
 */
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDataStatisticsFilter : IAssignedTerminalsFilter, ILimitCountFilter, IFilter
    {
        StatisticsDateType StatisticsDateType { get; set; }
    }
}
