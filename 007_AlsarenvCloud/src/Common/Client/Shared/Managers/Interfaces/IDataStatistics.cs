/*
 * Declares a statistics feature that fetches chart data and per-terminal data for a filter and a
 * statistics project.
 */
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDataStatistics : IFeature
    {
        /// <summary>
        /// Both calls take the same filter and project and differ only in the result model.
        /// </summary>
        Task<DataStatisticsChartModel> GetServerData(IDataStatisticsFilter dataStatisticsFilter, StatisticsProject statisticsProject);

        Task<DataStatisticsTerminalDataModel> GetServerTerminalData(IDataStatisticsFilter dataStatisticsFilter, StatisticsProject statisticsProject);
    }
}
