/*
 * Declares a report feature with synchronous and asynchronous pairs for storing and reading file
 * bytes and report lists, queries for consultation reports and tag trees, and quality-state
 * setters. The report lists are exposed as settable ObservableCollections of view models. It
 * inherits IFeature and IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Report.Shared.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    public interface IReport : IFeature,
        IDisposable
    {
        string StoreFile(byte[] imageBytes);
        Task<string> StoreFileAsync(byte[] imageBytes);
        /// <summary>
        /// dedicatedUserId is optional; the method returns a string, unlike AddReports, which
        /// returns bool for a whole list.
        /// </summary>
        string NewAddReport(String terminalRecordId, ReportInfo reportInfo, string dedicatedUserId="");
        bool AddReports(string terminalRecordId, List<ReportInfo> reportInfos);
        IEnumerable<ReportInfo> NewGetReports(string terminalRecordId);
        Task<IEnumerable<ReportInfo>> NewGetReportsAsync(String terminalRecordId);
        byte[] GetFile(string fileName);
        Task<byte[]> GetFileAsync(string fileName);

        String GetReportUrl();
        Task<IEnumerable<ConsultationReportInfo>> GetConsultationReportsAsync(string consultationRecordId);

        Task<IEnumerable<CustomTagTree>> GetCustomTagTrees();
        Task<bool> SetReportQualtityState(string recordId, QualifiedState qualifiedState, QualityType qualityType);
        Task<bool> SetConsultationReportQualtityState(string reportId, ConsultationState qualifiedState, QualityType qualityType);

        /// <summary>
        /// Settable, so assigning a new collection leaves existing CollectionChanged subscribers
        /// attached to the old instance.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ReportItemViewModel> Reports { get; set; }

        System.Collections.ObjectModel.ObservableCollection<ConsultationReportItemViewModel> ConsultationReports { get; set; }
        /// <summary>
        /// Named like a method, but it is an event whose bool payload is the busy flag.
        /// </summary>
        event EventHandler<bool> SetIsBusy;
    }

}
