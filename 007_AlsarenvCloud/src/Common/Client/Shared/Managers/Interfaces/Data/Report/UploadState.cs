/*
 * Report upload states 0 to 3, plus ReportWaitInUploadSequence with value 4.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Report
{
    public enum UploadState
    {
        ReportWaitForUpload = 0,

        ReportUploading = 1,

        ReportUploadSuccess = 2,

        ReportUploadFailed = 3,

        ReportWaitInUploadSequence = 4,
    }
}
