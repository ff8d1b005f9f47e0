/*
 * Declares the client manager that fetches four kinds of statistics. Each Get...Async task returns
 * no data, so results reach callers only through the event with the matching name.
 * DataStatisticsFilter is get-only, so callers shape a query by setting properties on the existing
 * filter, not by replacing it.
 */
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models;
using System;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IDataStatisticsManager : IClientManager, ICacheManager
    {
        IDataStatisticsFilter DataStatisticsFilter { get; }

        event EventHandler<DataStatisticsChartModel> CaseCollectionChanged;

        event EventHandler<DataStatisticsChartModel> DeviceReportCollectionChanged;

        /// <summary>
        /// Terminal data comes as a DataStatisticsTerminalDataModel, while the other three events
        /// carry a DataStatisticsChartModel.
        /// </summary>
        event EventHandler<DataStatisticsTerminalDataModel> TerminalDataCollectionChanged;

        event EventHandler<DataStatisticsChartModel> MachineModelCollectionChanged;

        Task GetDeviceUploadCasesAsync();

        Task GetDeviceUploadReportAsync();

        Task GetTerminalDataAsync();

        Task GetMachineModelRateAsync();
    }
}
