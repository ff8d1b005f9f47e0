using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 设备数据统计；
    /// </summary>
    public interface IDataStatisticsManager : IClientManager, System.IDisposable, ICacheManager
    {
        /// <summary>
        /// 过滤条件；
        /// </summary>
        IDataStatisticsFilter DataStatisticsFilter { get; }

        /// <summary>
        /// 在病例图像统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsChartModel> CaseCollectionChanged;
        /// <summary>
        /// 在设备报告数量统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsChartModel> DeviceReportCollectionChanged;
        /// <summary>
        /// 在终端角度数据统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsTerminalDataModel> TerminalDataCollectionChanged;
        /// <summary>
        /// 在机型使用率统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsChartModel> MachineModelCollectionChanged;
        /// <summary>
        /// 导出数据完成
        /// </summary>
        event System.EventHandler<IEnumerable<ReportRowModel>> DownloadExcelRowFinished;
        /// <summary>
        /// 在专家结论截图统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsChartModel> ExpertScreenshotChanged;
        /// <summary>
        /// 在视频会诊评价统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsChartModel> ConsultationEvaluationChanged;
        /// <summary>
        /// 在远程会诊质控统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsChartModel> RemoteDiagnosisQCChanged;
        /// <summary>
        /// 在报告统计评价统计图表数据集合变更；
        /// </summary>
        event System.EventHandler<DataStatisticsChartModel> ReportingStatisticsEvaluationChanged;

        /// <summary>
        /// 获取设备上传病例数图表数据；
        /// </summary>
        /// <returns></returns>
        Task GetDeviceUploadCasesAsync();
        /// <summary>
        /// 获取设备上传报告数图表数据；
        /// </summary>
        /// <returns></returns>
        Task GetDeviceUploadReportAsync();
        /// <summary>
        /// 获取设备端数据统计数据；
        /// </summary>
        /// <returns></returns>
        Task GetTerminalDataAsync();
        /// <summary>
        /// 获取机型使用率统计数据；
        /// </summary>
        /// <returns></returns>
        Task GetMachineModelRateAsync();
        /// <summary>
        /// 导出excel
        /// </summary>
        /// <returns></returns>
        Task GetExportReportsDataAsync(System.Action executeAfter, System.Action exceptionHandler = null);
        /// <summary>
        /// 获取常规病例质控 统计数据
        /// </summary>
        /// <param name="doctorsIds">医师集合，筛选条件</param>
        /// <param name="lowerHospitalInfosIds">下级医联体集合，筛选条件</param>
        /// <returns></returns>
        Task GetServerDataOfRemoteDiagnosis(List<string> doctorsIds,List<string> lowerHospitalInfosIds);
        
        /// <summary>
        /// 获取 专家截图统计 统计数据
        /// </summary>
        /// <returns></returns>
        Task GetServerDataOfRemoteDiagnosisQC(bool isTop);
    }
}
