/*
 * Download progress of an item: idle, in progress, done or failed.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 下载状态
    /// </summary>
    public enum DownloadState
    {
        Idle,
        Downloading,
        Downloaded,
        DownloadFailed
    }
}
