/*
 * Declares the consultation report manager. It builds a default report for a record, loads report
 * infos by record id, edits, saves and caches reports, deletes local reports one at a time or per
 * record, and exposes an uploader. ReportInfosCollectionChanged reports collection changes. It
 * also extends the before-main-page loading contract and ICacheManager, so ClearCache belongs to
 * it too.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.RemoteConsultation;
using Alsaren.IUS.Common.Args;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Protocol.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Report;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IConsultationReportManager : IClientManager, ILoadDataBeforeShowMainPageManager, ICacheManager
    {
        event EventHandler<CollectionChangedArgs<ConsultationReportInfo>> ReportInfosCollectionChanged;

        ConsultationReportUploader ReportUploader { get; }

        ConsultationReportInfo GetConsultationDefaultReport(ConsultationRecord consultationRecord);

        /// <summary>
        /// Returns a plain Task, so no report infos come back through the return value.
        /// </summary>
        Task GetReortInfosAsync(string recordId);

        void RemoveUnusedElementValues(ConsultationReportInfo reportInfo);

        void UpdateRemoteReportInfo(ConsultationReportInfo newReportInfo);

        void CleanReportCache(string recordId);

        void SaveReport(ConsultationReportInfo reportInfo);

        void SaveReportCache(ConsultationReportInfo reportInfo);

        void DeleteLocalReport(ConsultationReportInfo reportInfo);

        void InitalizeReortImages(ConsultationReportInfo reportInfo);

        void DeleteLocalReports(string consultationRecordId);
    }
}
