/*
 * Results of uploading a patch; Successful comes last, with implicit value 4.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales
{
    public enum UploadPatchResult
    {
        DuplicatedName,
        GetStorageServerUrlFailed,
        UploadFileFailed,
        UploadPatchFailed,
        Successful
    }
}
