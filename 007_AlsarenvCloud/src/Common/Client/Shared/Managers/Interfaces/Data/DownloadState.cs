/*
 * Download lifecycle from idle, through downloading, to downloaded or failed.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public enum DownloadState
    {
        Idle,

        Downloading,

        Downloaded,

        DownloadFailed
    }
}
