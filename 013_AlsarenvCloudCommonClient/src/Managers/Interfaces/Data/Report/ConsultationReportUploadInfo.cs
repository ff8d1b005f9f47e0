/*
 * Holds one consultation report with an Id and an upload state, and implements IFileStorage so the
 * pair can be passed where that interface is expected.
 */
using Alsaren.IUS.Common.Interfaces;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    public class ConsultationReportUploadInfo : IFileStorage
    {
        public string Id { get; set; }

        public ConsultationReportInfo ReportInfo { get; set; }

        public UploadState UploadState { get; set; }

        public ConsultationReportUploadInfo()
        {
        }
    }
}
