using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the system data statistics
    /// </summary>
    public interface IDataStatistics : IFeature
    {
        /// <summary>
        /// server
        /// </summary>
        /// <param name="dataStatisticsFilter">the filter data</param>
        /// <param name="statisticsProject">the project</param>
        /// <returns>the eport data from server</returns>
        Task<DataStatisticsChartModel> GetServerData(IDataStatisticsFilter dataStatisticsFilter,StatisticsProject statisticsProject);


        /// <summary>
        /// Get server terminal data
        /// </summary>
        /// <param name="dataStatisticsFilter">the filter data</param>
        /// <param name="statisticsProject">the project</param>
        Task<DataStatisticsTerminalDataModel> GetServerTerminalData(IDataStatisticsFilter dataStatisticsFilter,
            StatisticsProject statisticsProject);

        /// <summary>
        /// get reports data from sever
        /// </summary>
        /// <param name="dataStatisticsFilter">the filter data</param>
        /// <param name="statisticsProject">the project</param>
        /// <returns>the eport data from server</returns>
        Task<IEnumerable<ReportRowModel>> GetServerReportsData(IDataStatisticsFilter dataStatisticsFilter,
            StatisticsProject statisticsProject);

        /// <summary>
        /// 远程诊断数据统计
        /// </summary>
        /// <param name="dataStatisticsFilter"></param>
        Task<IEnumerable<DataStatisticsChartModel>> GetServerDataOfRemoteDiagnosis(IDataStatisticsFilter dataStatisticsFilter,
            List<string> Hospitals, List<string> Doctors);

        /// <summary>
        /// 远程诊断质控表统计
        /// </summary>
        /// <param name="dataStatisticsFilter"></param>
        Task<DataStatisticsChartModel> GetServerDataOfRemoteDiagnosisQC(IDataStatisticsFilter dataStatisticsFilter, int top);
    }

}
