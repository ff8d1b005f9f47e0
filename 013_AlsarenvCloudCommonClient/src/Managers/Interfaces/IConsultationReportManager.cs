using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// represents the system consultation report manager
    /// </summary>
    public interface IConsultationReportManager : IClientManager, ILoadDataBeforeShowMainPageManager, ICacheManager
    {
        /// <summary>
        /// Raised when ConsultationReportInfos gains or loses entries.
        /// </summary>
        event EventHandler<CollectionChangedArgs<ConsultationReportInfo>> ReportInfosCollectionChanged;

        /// <summary>
        /// Uploads consultation reports.
        /// </summary>
        ConsultationReportUploader ReportUploader { get; }

        /// <summary>
        /// 获取会诊默认的预览图
        /// </summary>
        /// <param name="consultationRecord"></param>
        /// <returns>the default report info</returns>
        ConsultationReportInfo GetConsultationDefaultReport(ConsultationRecord consultationRecord);

        /// <summary>
        /// 获取模板描述信息
        /// </summary>
        Task GetReortInfosAsync(string recordId);
   


        /// <summary>
        /// 清除会诊报告未使用模板的控件值
        /// </summary>
        /// <param name="reportInfo"></param>
        void RemoveUnusedElementValues(ConsultationReportInfo reportInfo);

        /// <summary>
        /// 更新（新建/修改）会诊报告描述信息到服务端
        /// </summary>
        /// <param name="newReportInfo"></param>
        /// <param name="consultationRecord"></param>
        void UpdateRemoteReportInfo(ConsultationReportInfo newReportInfo,
            ConsultationRecord consultationRecord);

        /// <summary>
        /// 清空预览图片
        /// </summary>
        /// <param name="recordId"></param>
        void CleanReportCache(string recordId);
        /// <summary>
        /// Saves the report.
        /// </summary>
        void SaveReport(ConsultationReportInfo reportInfo);
        /// <summary>
        /// Saves the report to the local cache; CleanReportCache clears cached previews for a
        /// record.
        /// </summary>
        void SaveReportCache(ConsultationReportInfo reportInfo);

        /// <summary>
        /// 删除本地会诊预览图文件（不包括设置的默认预览图）
        /// </summary>
        /// <param name="reportInfo"></param>
        void DeleteLocalReport(ConsultationReportInfo reportInfo);

        /// <summary>
        /// 初始化模板加载的图片信息
        /// </summary>
        /// <param name="reportInfo"></param>
        void InitalizeReortImages(ConsultationReportInfo reportInfo);

        /// <summary>
        /// ofter sales delete consultation uses 
        /// </summary>
        /// <param name="consultationRecordId"></param>
        void DeleteLocalReports(string consultationRecordId);

        /// <summary>
        /// Loads the custom tag trees used in reports.
        /// </summary>
        Task<IEnumerable<CustomTagTree>> GetCustomTagTrees();

        /// <summary>
        /// Report infos loaded by GetReortInfosAsync.
        /// </summary>
        List<ConsultationReportInfo> ConsultationReportInfos { get; }
    }
}
