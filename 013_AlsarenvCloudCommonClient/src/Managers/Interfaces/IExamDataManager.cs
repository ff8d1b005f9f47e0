/*
 * Contract for the exam data belonging to exam records. It holds the current exam data list, which
 * can be loaded by record id synchronously or asynchronously and filtered. It downloads selected
 * items and any remaining images, and manages comments, packing reports and QC scoring. Changes,
 * download progress and preview images are reported through events.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 提供检查记录图像的访问服务；
    /// </summary>
    public interface IExamDataManager : IClientManager
    {
        #region  Events

        /// <summary>
        /// 检查数据集合发生变化的事件；
        /// </summary>
        event EventHandler<CollectionChangedArgs<ExamData>> ExamDataCollectionChanged;

        event EventHandler<ExamDataDownloadArgs> ExamDataDownloadInfoChanged;

        void RaiseDownloadingEvent(string status);
        event EventHandler<IEnumerable<Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.ExamData>> ExamDataCarotidInfoChanged;

        event EventHandler<IEnumerable<string>> ExamDataDownLoaded;

        event EventHandler<string> ExamDataDownLoading;

        event EventHandler<IList<ExamData>> ExamDataPreviewImageLoaded;

        #endregion

        #region Properties

        /// <summary>
        /// 检查数据列表；
        /// </summary>
        IEnumerable<ExamData> ExamDatas { get; }

        /// <summary>
        /// Takes the selected exam data as a list of id strings.
        /// </summary>
        void DownLoad(List<string> selectedExamDatas);

        #endregion
        /// <summary>
        /// 过滤数据
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        Task FilterExamDatasAsync(string type);

        Task CreateCommentAsync(ExamDataComment dataComment);
        Task UpdateCommentAsync(ExamDataComment dataComment);

        Task<IEnumerable<ExamData>> GetExamDatasByExamRecordIdAsync(string examRecordId);
        
        /// <summary>
        /// Blocking twin of the method above that returns the list directly instead of a task.
        /// </summary>
        IEnumerable<ExamData> GetExamDatasByExamRecordId(string examRecordId);
        Task GetSelectedExamDatasAsync(bool isRefresh = false);
        void GetSelectedExamDatas(bool isRefresh = false);

        void SyncExamDataCache(string examRecordId,string cacheFolder);

        void DeleteExamDatasByRecordId(string examRecordId);

        /// <summary>
        /// 取消全部下载
        /// </summary>
        /// <returns></returns>
        Task ClearDownLoadExamDatas();

        /// <summary>
        /// 生成报告后，根据当前下载的序数下载剩下的图片
        /// </summary>
        void DownLoadLeftImages(int currentIndex);
        /// <summary>
        /// 取消剩下其他图像下载任务
        /// </summary>
        void CancelDownloadLeftImages();

        /// <summary>
        /// Takes several exam data ids and returns one bool covering all of them.
        /// </summary>
        bool CheckExamDataAIFinished(List<string> examdataIds);
        /// <summary>
        /// 清空视频图像数据
        /// </summary>
        void Clear_examDatas();

        /// <summary>
        /// SelectedIds and IfCheckedAll are read-write selection state that any holder of the
        /// interface can set.
        /// </summary>
        List<string> SelectedIds { get; set; }

        string PackingReport(List<string> selectedIds);

       GetPackingReportFileInfos GetPackingReportFile(string reportToken, long filePosition);

        bool IfCheckedAll { get; set; }

        event Action IsCheckedChanged;
        /// <summary>
        /// Declared on the interface, so any holder can call it, not just the implementation that
        /// owns IsCheckedChanged.
        /// </summary>
        void OnIsCheckedChanged();

        event EventHandler OnSubmitQCHandler;

        double averageScore { get; set; }
        /// <summary>
        /// Has the sender-and-EventArgs shape of a handler but returns Task, so it cannot be
        /// attached to an EventHandler event directly and needs a wrapping lambda.
        /// </summary>
        Task ExamDataManager_OnSubmitQCHandler(object sender, EventArgs e);

        bool IfShowAverageScore { get; set; }
    }
}
