/*
 * Declares the report feature. Image bytes are stored and a string comes back. Reports are added,
 * updated and listed by terminal record id. Files are read back as bytes by file name or by exam
 * data id. Storing, listing and both file reads come in blocking and Task-based pairs, and the
 * other members have one form only.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Report.Shared.Models;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IReport : IFeature
    {
        string StoreFile(byte[] imageBytes);

        Task<string> StoreFileAsync(byte[] imageBytes);

        string NewAddReport(string terminalRecordId, ReportInfo reportInfo);

        string NewUpdateReport(string terminalRecordId, ReportInfo reportInfo);

        IEnumerable<ReportInfo> NewGetReports(string terminalRecordId);

        Task<IEnumerable<ReportInfo>> NewGetReportsAsync(string terminalRecordId);

        byte[] GetFile(string fileName);

        Task<byte[]> GetFileAsync(string fileName);

        Task<byte[]> GetFileByExamDataIdAsync(string examDataId);

        byte[] GetFileByExamDataId(string examDataId);

        string GetReportUrl();

        Task<IEnumerable<ConsultationReportInfo>> GetConsultationReportsAsync(string consultationRecordId);
    }
}
