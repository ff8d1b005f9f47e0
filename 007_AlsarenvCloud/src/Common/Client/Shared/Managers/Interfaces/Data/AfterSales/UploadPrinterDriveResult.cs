/*
 * Results of uploading a printer drive: name and model clashes, storage and upload failures,
 * success, or a cancelled upload.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public enum UploadPrinterDriveResult
    {
        DuplicatedName,
        DuplicatedPrinterModels,
        GetStorageServerUrlFailed,
        UploadFileFailed,
        UploadFailed,
        Successful,
        UploadCancelled,
    }
}
