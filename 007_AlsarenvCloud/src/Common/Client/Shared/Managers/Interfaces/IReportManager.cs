/*
 * Report manager contract. It exposes the known report infos with a change event, a report
 * uploader, and an editor factory, and it looks up server reports keyed by terminal record id. It
 * also deletes local reports or upload info, and downloads report images either awaited or
 * blocking.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Args;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IReportManager : IClientManager
    {
        event EventHandler<CollectionChangedArgs<ReportInfo>> ReportInfosCollectionChanged;

        IEnumerable<ReportInfo> ReportInfos { get; }

        ReportUploader ReportUploader { get; }

        Task<ReportEditor> InitializeReportEditor(string terminalRecordId);

        Task<IEnumerable<ReportInfo>> GetServerReports(string terminalRecordId);

        /// <summary>
        /// The plural form deletes by terminal record id; DeleteLocalReport below deletes one given
        /// report info.
        /// </summary>
        void DeleteLocalReports(string terminalRecordId);

        void DeleteUploadInfo(string terminalRecordId);

        void DeleteLocalReport(ReportInfo reportInfo);

        ReportInfo GetReportInfo(string terminalRecordId);

        Task DownloadReportImagesAsync(ReportInfo reportInfo);

        void DownloadReportImages(ReportInfo reportInfo);

        string GetReportUrl();
    }
}
