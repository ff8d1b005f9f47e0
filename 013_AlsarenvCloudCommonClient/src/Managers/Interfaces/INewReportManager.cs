using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures.AIDiagnosis;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Contract for building, caching, saving, uploading and quality-controlling exam reports. It
    /// is disposable and also loads data before the main page is shown, so callers own its lifetime
    /// and must dispose it.
    /// </summary>
    public interface INewReportManager : IClientManager, IDisposable, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// 报告集合发生改变的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        event EventHandler<CollectionChangedArgs<ReportInfo>> ReportInfosCollectionChanged;
        /// <summary>
        /// 增加报告预览窗口被关闭的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        event EventHandler<string> PreviewReportClosed;
        /// <summary>
        /// 图片加载失败
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        event EventHandler NotifyImageLoadFailed;

        /// <summary>
        /// 报告数据。报告具体的可疑项，报告内容，报告评级等
        /// </summary>
        ReportData ReportData { get; }
        /// <summary>
        /// Ai诊断最终数据
        /// </summary>
        ReportAISelectResult ReportAISelectResult { get; }

        /// <summary>
        /// 报告上传器
        /// </summary>
        NewReportUploader ReportUploader { get; }

        /// <summary>
        /// 颈动脉报告生成器
        /// </summary>
        ICarotidReportGenerator CarotidReportGenerator { get; }

        /// <summary>
        /// 生成报告
        /// </summary>
        /// <param name="examRecord">当前检查</param>
        /// <param name="reportInfo">报告信息</param>
        /// <returns></returns>
        void InitializeReportData(ExamRecord examRecord, ReportInfo reportInfo = null);

        /// <summary>
        /// 通过检查记录和报告获取reportData文件列表
        /// </summary>
        /// <param name="examRecord"></param>
        /// <param name="reportInfos"></param>
        /// <returns></returns>
        List<ReportData> GetRerportDataByRecordsAnReportsInfo(ExamRecord examRecord, List<ReportInfo> reportInfos);


        /// <summary>
        /// 从服务器加载检查单和报告初始化报告数据
        /// </summary>
        /// <param name="examRecord"></param>
        void InitializeReportDataFromServer(ExamRecord examRecord);


        /// <summary>
        /// 保存报告
        /// </summary>
        /// <param name="reportInfo">报告</param>
        /// <param name="autoAdd">本地保存是否自动添加到列表</param>
        void SaveReport(ReportInfo reportInfo, bool autoAdd = true);

        /// <summary>
        /// 保存报告缓存
        /// </summary>
        /// <param name="reportInfo"></param>
        void SaveReportCache(ReportInfo reportInfo);

        /// <summary>
        /// 清除缓存
        /// </summary>
        void CleanReportCache(string recordId);

        /// <summary>
        /// 清除缓存文件
        /// </summary>
        /// <returns></returns>
        Task CleanReportCacheAsync();

        /// <summary>
        /// 删除本地报告
        /// </summary>
        /// <param name="reportInfo"></param>
        void DeleteLocalReport(ReportInfo reportInfo);

        /// <summary>
        /// 删除检查记录下的本地报告
        /// </summary>
        /// <param name="terminalRecordId"></param>
        void DeleteLocalReports(string terminalRecordId);

        /// <summary>
        /// 删除上传信息
        /// </summary>
        /// <param name="terminalRecordId"></param>
        void DeleteUploadInfo(string terminalRecordId);

        /// <summary>
        /// 删除描述
        /// </summary>
        /// <param name="index"></param>
        void RemoveDescription(int index);

        /// <summary>
        /// 获取服务器的报告
        /// </summary>
        /// <param name="terminalRecordId"></param>
        /// <returns></returns>
        Task<IEnumerable<ReportInfo>> GetServerReports(string terminalRecordId);

        /// <summary>
        /// 获取报告数据
        /// </summary>
        /// <param name="recordId"></param>
        /// <returns></returns>
        Task GetReortInfosAsync(string recordId);

        /// <summary>
        /// 初始化报告图片
        /// </summary>
        /// <param name="reportInfo"></param>
        void InitializeReportInfoImages(ReportInfo reportInfo);

        /// <summary>
        /// 下载报告图片
        /// </summary>
        /// <param name="imageValues"></param>
        /// <param name="recordId"></param>
        /// <returns></returns>
        Task DownloadReportImagesAsync(IEnumerable<FileImageValue> imageValues,string recordId);

        /// <summary>
        /// 更新远端报告
        /// </summary>
        /// <param name="newReportInfo"></param>
        void UpdateRemoteReportInfo(ReportInfo newReportInfo);

        /// <summary>
        /// 关闭生成报告窗口
        /// </summary>
        /// <param name="recordId"></param>
        void PreviewReportClose(string recordId);

        /// <summary>
        /// 获取报告的url
        /// </summary>
        /// <returns></returns>
        string GetReportUrl();

        /// <summary>
        /// 获取报告预览图片
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <returns></returns>
        Task<IEnumerable<byte[]>> GetReportPreviewImagesAsync(ReportInfo reportInfo);

        /// <summary>
        /// 移除不使用的元素值
        /// </summary>
        /// <param name="reportInfo"></param>
        void RemoveUnusedElementValues(ReportInfo reportInfo);

        /// <summary>
        /// 更新远端图片
        /// </summary>
        /// <param name="reportInfo"></param>
        /// <returns></returns>
        Task UpdateRemoteImagesAsync(ReportInfo reportInfo, Action remoteImagesCompleted);

        /// <summary>
        /// 重置检查数据
        /// </summary>
        void RestReportData();

        /// <summary>
        /// Returns whether AI report data should be loaded for the given exam record id. The rule
        /// it applies lives in the implementation.
        /// </summary>
        bool CheckLoadAIReportData(string examRecordId);

        /// <summary>
        /// 设置报告质控状态
        /// </summary>
        /// <param name="reportId"></param>
        /// <param name="qualifiedState"></param>
        /// <param name="qualityType"></param>
        /// <returns></returns>
        Task<bool> SetReportQualtityState(string reportId, QualifiedState qualifiedState, QualityType qualityType);
        /// <summary>
        /// Consultation counterpart of SetReportQualtityState. It takes a ConsultationState rather
        /// than a QualifiedState, so the two cannot be swapped for one another.
        /// </summary>
        Task<bool> SetConsultationReportQualtityState(string reportId, ConsultationState qualifiedState, QualityType qualityType);
        /// <summary>
        /// Loads the custom tag trees asynchronously. The interface does not fix their source or
        /// any caching.
        /// </summary>
        Task<IEnumerable<CustomTagTree>> GetCustomTagTrees();
        /// <summary>
        /// 清空缓存
        /// </summary>
        void Clear__reportInfos();

        /// <summary>
        /// 获取报告数据
        /// </summary>
        /// <param name="terminalRecord"></param>
        /// <returns></returns>
        bool GetReortInfos(ExamRecord terminalRecord);
        /// <summary>
        /// 刷新并通知缓存的报告信息数据
        /// </summary>
        /// <param name="reportInfos"></param>
        void Refresh_reportInfos(NotificationList<ReportInfo> reportInfos);
        /// <summary>
        /// Raised with a report id and a flag that says whether the quality-control logo should be
        /// shown on that report.
        /// </summary>
        event Action<string, bool> OnShowQCLogoHandler;
        /// <summary>
        /// Decides from isCommit whether the quality-control logo is shown for reportId.
        /// Subscribers are told through OnShowQCLogoHandler.
        /// </summary>
        void SetIfShowQCLogoOnReport(string reportId, bool isCommit);
        /// <summary>
        /// 报告集合
        /// </summary>
        IEnumerable<ReportInfo> ReportInfos { get; }
    }
    /// <summary>
    /// Internal pairing of a local message with the name of the chat table it belongs to.
    /// </summary>
    internal interface INotificationMessage
    {
        /// <summary>
        /// The message carried by this notification.
        /// </summary>
        LocalMessage LocalMessage { get; }
        /// <summary>
        /// Name of the chat table the message is kept in.
        /// </summary>
        string ChatTableName { get; }
    }
}
