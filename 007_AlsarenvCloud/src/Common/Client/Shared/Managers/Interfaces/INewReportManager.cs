/*
 * Declares the report contract for an exam: one ReportData is filled from an ExamRecord, either
 * from a given or default ReportInfo or from the server. It is then edited, saved, cached,
 * uploaded through ReportUploader, or cleared. ReportData has only a getter here, so callers
 * replace it through the initialize methods and RestReportData, not by assignment. Report lists
 * change through ReportInfosCollectionChanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface INewReportManager : IClientManager, ILoadDataBeforeShowMainPageManager
    {

        event System.EventHandler<Alsaren.IUS.Common.Args.CollectionChangedArgs<Alsaren.vCloud.Report.Shared.Models.ReportInfo>> ReportInfosCollectionChanged;

        ReportData ReportData { get; }

        /// <summary>
        /// reportInfo defaults to null, so a caller may start from the exam record alone.
        /// </summary>
        void InitializeReportData(ExamRecord examRecord, ReportInfo reportInfo =null);

        void InitializeReportDataFromServer(ExamRecord examRecord);

        void SaveReport(ReportInfo reportInfo);

        void SaveReportCache(ReportInfo reportInfo);

        /// <summary>
        /// Clears the cache for one record id; the async overload below takes no id.
        /// </summary>
        void CleanReportCache(string recordId);
        Task CleanReportCacheAsync();
        void DeleteLocalReport(ReportInfo reportInfo);

        void DeleteLocalReports(string terminalRecordId);

        void DeleteUploadInfo(string terminalRecordId);

        void RemoveDescription(int index);

        Task<IEnumerable<ReportInfo>> GetServerReports(string terminalRecordId);

        /// <summary>
        /// Returns a plain Task, so loaded report infos reach callers through other members, not
        /// through the return value.
        /// </summary>
        Task GetReortInfosAsync(string recordId);

        NewReportUploader ReportUploader { get; }


        void InitializeReportInfoImages(ReportInfo reportInfo);

        Task DownloadReportImagesAsync(IEnumerable<FileImageValue> imageValues, string recordId);

        void UpdateRemoteReportInfo(ReportInfo newReportInfo);

        string GetReportUrl();

        Task<IEnumerable<byte[]>> GetReportPreviewImagesAsync(ReportInfo reportInfo);

        void RemoveUnusedElementValues(ReportInfo reportInfo);

        /// <summary>
        /// Completion is signalled both by the returned Task and by the remoteImagesCompleted
        /// callback.
        /// </summary>
        Task UpdateRemoteImagesAsync(ReportInfo reportInfo,System.Action remoteImagesCompleted);

        /// <summary>
        /// Picks an image by int index within the given ExamData.
        /// </summary>
        void AdoptAIDiagnosisImage(ExamData examData, int imageIndex);

        void AdoptAIDiagnosisDescription(ExamData examData,string description);

        void RestReportData();
    }
}
