/*
 * Report upload states, from waiting and queued through uploading to succeeded or failed.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Report
{
    /// <summary>
    /// 报告上传状态
    /// </summary>
    public enum UploadState
    {
        ReportWaitForUpload,
        ReportUploading,
        ReportUploadSuccess,
        ReportUploadFailed,
        ReportWaitInUploadSequence,
        ReportToBeUploaded
    }
}
