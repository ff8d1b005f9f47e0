/*
 * Holds one consultation report's id, report details and upload state, as a record that implements
 * IFileStorage.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report
{
    public class ConsultationReportUploadInfo : IFileStorage
    {
        public string Id { get; set; }

        public ConsultationReportInfo ReportInfo { get; set; }

        public UploadState UploadState { get; set; }
    }
}
