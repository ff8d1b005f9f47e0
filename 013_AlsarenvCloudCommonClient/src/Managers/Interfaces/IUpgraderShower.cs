using System;
using Alsaren.vCloud.Protocol.Messages.Upgrade;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// Upgrade check states; only CurrentCheckStatus exposes them, and None is the zero default
    /// before any check runs.
    /// </summary>
    public enum VersionCheckStatus
    {
        /// <summary>
        /// Default value, held before the first check starts.
        /// </summary>
        None,
        CurrentIsLatestVersion,
        FoundNewVersion,
        NewVersionDownloaded,
        /// <summary>
        /// The check itself failed, which is not the same as finding no new version.
        /// </summary>
        CheckVersionFailed,
        IsDownloading,
        DownloadFinished,
        // Names Mobile's views use.
        Downloading = IsDownloading,
        // Names the Android head uses.
        NewVersionFounded = FoundNewVersion,
        NoNewerVersionFound = CurrentIsLatestVersion,
        CheckFailed = CheckVersionFailed,
    }


    /// <summary>
    /// Full upgrader contract; it extends the display-only IUpgraderShower with version checking
    /// and downloading.
    /// </summary>
    public interface IUpgrader : IUpgraderShower
    {
        /// <summary>
        /// 当前版本
        /// </summary>
        Version CurrentVersion { get; }

        /// <summary>
        /// 升级包文件夹
        /// </summary>
        string UpgradeFolder { get; }

        /// <summary>
        /// 客户端平台
        /// </summary>
        UpgradePlatform ClientPlatform { get; }

        /// <summary>
        /// 发现新版本事件
        /// </summary>
        event EventHandler<NewVersionFoundEventArgs> NewVersionFound;

        /// <summary>
        /// 下载完成通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DownloadFinishedInvoke(object sender, PackageDownloadArgs e);

        /// <summary>
        /// 下载中通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DownloaingInvoke(object sender, double e);

        /// <summary>
        /// 当前检查状态
        /// </summary>
        VersionCheckStatus CurrentCheckStatus { get; }

        /// <summary>
        /// 获取已经下载好的升级包
        /// </summary>
        /// <returns>下载好的升级包</returns>
        string GetUpgradePackage();

        /// <summary>
        /// 开始检查是否有新版本
        /// </summary>
        void StartCheckNewVersion(bool isManual = false);

        /// <summary>
        /// 开始下载文件
        /// </summary>
        /// <param name="packageInfo"></param>
        void Download(PackageInfo packageInfo);
    }

    /// <summary>
    /// 下载升级包时界面展示的升级器
    /// </summary>
    public interface IUpgraderShower
    {
        /// <summary>
        /// 下载中事件
        /// </summary>
        event EventHandler<double> Dowloading;

        /// <summary>
        /// 下载完成事件
        /// </summary>
        event EventHandler<PackageDownloadArgs> DownloadFinished;

        /// <summary>
        /// 打补丁中事件
        /// </summary>
        event EventHandler<double> Patching;
    }
}
