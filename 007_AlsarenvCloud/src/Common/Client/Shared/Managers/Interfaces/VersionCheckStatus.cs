/*
 * States held by IUpgrader.CurrentCheckStatus, from None through found, downloading and
 * downloaded, plus failed.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public enum VersionCheckStatus
    {
        None,
        CurrentIsLatestVersion,
        FoundNewVersion,
        NewVersionDownloaded,
        CheckVersionFailed,
        IsDownloading,
        DownloadFinished
    }
}
