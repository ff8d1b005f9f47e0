/*
 * Fetches four kinds of statistics from the server through the client manager's DataStatistics
 * service and hands each result to listeners through an event rather than a return value. Every
 * fetch reads the same filter instance, so callers set the filter through DataStatisticsFilter
 * first and then call a Get method. Subscribers must be attached before the call, or that result
 * reaches no one.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.DataStatistics;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using System;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.DataStatistics
{
    class DataStatisticsManager : Alsaren.IUS.Common.Client.ClientManager, IDataStatisticsManager
    {
        public event EventHandler<DataStatisticsChartModel> CaseCollectionChanged;
        public event EventHandler<DataStatisticsChartModel> DeviceReportCollectionChanged;
        public event EventHandler<DataStatisticsTerminalDataModel> TerminalDataCollectionChanged;
        public event EventHandler<DataStatisticsChartModel> MachineModelCollectionChanged;

        public IDataStatisticsFilter DataStatisticsFilter => _dataStatisticsFilter;
        /// <summary>
        /// Created once and never replaced, so changes made through the property are seen by every
        /// later fetch.
        /// </summary>
        readonly IDataStatisticsFilter _dataStatisticsFilter =new DataStatisticsFilter();

        public readonly IvCloudClientManager _vCloudClientManager;
        public DataStatisticsManager()
        {
            // Looked up from the application's manager registry at construction, so
            // IvCloudClientManager must already be registered when this manager is built.
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        async public Task GetDeviceUploadCasesAsync()
        {
            var caselist = await this._vCloudClientManager.DataStatistics.GetServerData(DataStatisticsFilter, StatisticsProject.DEVICEUPLOADCASES);
            this.CaseCollectionChanged?.Invoke(this, caselist);
        }

        async public Task GetDeviceUploadReportAsync()
        {
            var reportDevicelist = await this._vCloudClientManager.DataStatistics.GetServerData(DataStatisticsFilter, StatisticsProject.UPLOADREPORTS);
            this.DeviceReportCollectionChanged?.Invoke(this, reportDevicelist);
        }

        async public Task GetTerminalDataAsync()
        {
            // Terminal data uses a separate server call and its own model type, unlike the three
            // chart fetches.
            var terminalDataList = await this._vCloudClientManager.DataStatistics.GetServerTerminalData(DataStatisticsFilter, StatisticsProject.TERMINALDATA);
            this.TerminalDataCollectionChanged?.Invoke(this, terminalDataList);
        }

        async public Task GetMachineModelRateAsync()
        {
            var machineModelList = await this._vCloudClientManager.DataStatistics.GetServerData(DataStatisticsFilter, StatisticsProject.MACHINEMODELS);
            this.MachineModelCollectionChanged?.Invoke(this, machineModelList);
        }

        public void ClearCache()
        {
        }
    }
}
