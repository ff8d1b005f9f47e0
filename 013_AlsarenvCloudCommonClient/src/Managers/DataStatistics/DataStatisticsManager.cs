/*
 * Fetches statistics from the server through the cloud client manager's DataStatistics service and
 * hands each result to subscribers through a per-chart event. Every request uses one shared
 * DataStatisticsFilter, so callers set its values and subscribe to the matching event before
 * calling a Get method. Most methods await one server call and raise one event; the
 * remote-diagnosis call returns several charts and routes each by its StatisticsProject, and the
 * export call reports its outcome through callbacks instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using System.Linq;

namespace Alsaren.vCloud.Common.Client.Managers.DataStatistics
{
    internal class DataStatisticsManager : ClientManager, IDataStatisticsManager
    {
        public readonly IvCloudClientManager _vCloudClientManager;

        /// <summary>
        /// One filter instance for the manager's lifetime; changes made through
        /// DataStatisticsFilter apply to every later request.
        /// </summary>
        private readonly IDataStatisticsFilter _dataStatisticsFilter = new DataStatisticsFilter();

        public IDataStatisticsFilter DataStatisticsFilter => _dataStatisticsFilter;
        public event EventHandler<DataStatisticsChartModel> CaseCollectionChanged;
        public event EventHandler<DataStatisticsChartModel> DeviceReportCollectionChanged;
        public event EventHandler<DataStatisticsTerminalDataModel> TerminalDataCollectionChanged;
        public event EventHandler<DataStatisticsChartModel> MachineModelCollectionChanged;
        public event EventHandler<IEnumerable<ReportRowModel>> DownloadExcelRowFinished;
        public event EventHandler<DataStatisticsChartModel> ExpertScreenshotChanged;
        public event EventHandler<DataStatisticsChartModel> ConsultationEvaluationChanged;
        public event EventHandler<DataStatisticsChartModel> ReportingStatisticsEvaluationChanged;
        public event EventHandler<DataStatisticsChartModel> RemoteDiagnosisQCChanged;

        public DataStatisticsManager()
        {
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
        }

        /// <summary>
        /// Exceptions from the server call reach the awaiting caller and the event is then not
        /// raised; the same holds for the other single-chart methods.
        /// </summary>
        public async Task GetDeviceUploadCasesAsync()
        {
            var data = await _vCloudClientManager.DataStatistics.GetServerData(DataStatisticsFilter, StatisticsProject.DeviceCaseUploadRank);

            CaseCollectionChanged?.Invoke(this, data);
        }

        public async Task GetDeviceUploadReportAsync()
        {
            var data = await _vCloudClientManager.DataStatistics.GetServerData(DataStatisticsFilter, StatisticsProject.DeviceReportUploadRank);

            DeviceReportCollectionChanged?.Invoke(this, data);
        }


        /// <summary>
        /// 端统计接口
        /// </summary>
        public async Task GetTerminalDataAsync()
        {
            var data = await _vCloudClientManager.DataStatistics.GetServerTerminalData(DataStatisticsFilter, StatisticsProject.TerminalData);

            TerminalDataCollectionChanged?.Invoke(this, data);
        }

        public async Task GetMachineModelRateAsync()
        {
            var data = await _vCloudClientManager.DataStatistics.GetServerData(DataStatisticsFilter, StatisticsProject.DeviceModelRank);

            MachineModelCollectionChanged?.Invoke(this, data);
        }



        /// <summary>
        /// 获取报告导出统计报告数据
        /// </summary>
        public async Task GetExportReportsDataAsync(Action executeAfter, Action exceptionHandler = null)
        {
            IEnumerable<ReportRowModel> reportDatas = null;


            try
            {

                reportDatas = await _vCloudClientManager.DataStatistics.GetServerReportsData(DataStatisticsFilter, StatisticsProject.ExportReportData);

            }
            catch (Exception ex)
            {

                exceptionHandler?.Invoke();
                Logger.WriteLineError($"Get export report data error: {ex}");
            }
            finally
            {

                executeAfter.Invoke();
                if (reportDatas != null)
                {

                    DownloadExcelRowFinished?.Invoke(this, reportDatas);
                }
            }
        }

        public void ClearCache()
        {

        }

        /// <summary>
        /// The service takes hospital ids before doctor ids, the reverse of this method's
        /// parameters. Charts whose project matches none of the cases are dropped, and
        /// CaseCollectionChanged and DeviceReportCollectionChanged are shared with the single-chart
        /// methods, so their subscribers receive these charts too.
        /// </summary>
        public async Task GetServerDataOfRemoteDiagnosis(List<string> doctorsIds, List<string> lowerHospitalInfosIds)
        {
            var data = await _vCloudClientManager.DataStatistics.GetServerDataOfRemoteDiagnosis(DataStatisticsFilter, lowerHospitalInfosIds, doctorsIds);
         
            foreach (var item in data)
            {
                switch (item.StatisticsProject)
                {
                    case StatisticsProject.DeviceCaseUploadRank:
                        // 远程诊断中心下级单位设备端病例上传排行
                        CaseCollectionChanged?.Invoke(this, item);
                        break;

                    case StatisticsProject.ExpertScreenshotRank:
                        // 专家截屏比例
                        ExpertScreenshotChanged?.Invoke(this, item);
                        break;

                    case StatisticsProject.NatureReportUploadProportion:
                        // 设备报告类型比例
                        DeviceReportCollectionChanged?.Invoke(this, item);
                        break;

                    case StatisticsProject.ConsultationEvaluation:
                        // 会诊评价统计
                        ConsultationEvaluationChanged?.Invoke(this, item);
                        break;

                    case StatisticsProject.ReportConsultationEvaluation:
                        //报告评价统计
                        ReportingStatisticsEvaluationChanged?.Invoke(this, item);
                        break;
                }
            }

        }

        public async Task GetServerDataOfRemoteDiagnosisQC(bool isTop)
        {
            // isTop asks for 5 rows; otherwise the count is the number of organization ids in the
            // filter, so 12 selected organizations request 12.
            var data = await _vCloudClientManager.DataStatistics.GetServerDataOfRemoteDiagnosisQC(DataStatisticsFilter, isTop? 5 : DataStatisticsFilter.OrganizationIds.ToList().Count);

            RemoteDiagnosisQCChanged?.Invoke(this, data);
        }

    }
}
