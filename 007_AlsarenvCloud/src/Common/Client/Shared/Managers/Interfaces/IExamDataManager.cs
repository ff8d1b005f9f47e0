/*
 * Declares the exam data manager. It lists exam data, loads it per exam record in both synchronous
 * and asynchronous forms, creates and updates comments, downloads images and syncs a local cache.
 * Changes are reported through three events: collection changes, download information and carotid
 * information.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IExamDataManager : IClientManager
    {
        event EventHandler<CollectionChangedArgs<ExamData>> ExamDataCollectionChanged;

        event EventHandler<ExamDataDownloadArgs> ExamDataDownloadInfoChanged;

        event EventHandler<IEnumerable<ExamData>> ExamDataCarotidInfoChanged;

        IEnumerable<ExamData> ExamDatas { get; }

        void DownLoad();

        Task CreateCommentAsync(ExamDataComment dataComment);

        Task UpdateCommentAsync(ExamDataComment dataComment);

        Task<IEnumerable<ExamData>> GetExamDatasByExamRecordIdAsync(string examRecordId);

        IEnumerable<ExamData> GetExamDatasByExamRecordId(string examRecordId);

        /// <summary>
        /// isRefresh defaults to false. The task returns no value, so callers get the outcome from
        /// the manager's properties or events.
        /// </summary>
        Task GetSelectedExamDatasAsync(bool isRefresh=false);

        /// <summary>
        /// Takes an exam record id and a cache folder path. DeleteExamDatasByRecordId works from
        /// the same record id.
        /// </summary>
        void SyncExamDataCache(string examRecordId, string cacheFolder);

        void DeleteExamDatasByRecordId(string examRecordId);

        Task ClearDownLoadExamDatas();

        /// <summary>
        /// Takes the current image index. CancelDownloadLeftImages is the call paired with it.
        /// </summary>
        void DownLoadLeftImages(int currentIndex);

        void CancelDownloadLeftImages();

        /// <summary>
        /// Returns a single bool covering every exam data item, not a result for each item.
        /// </summary>
        bool CheckAllExamDataAIFinished();
    }
}
