using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    /// <summary>
    /// Contract for checking, downloading and fetching upgrade packages. NewVersionFound and
    /// Download run off the UI thread, so handlers must marshal UI work back themselves.
    /// </summary>
    public interface IUpgrader
    {
        /// <summary>
        /// 发现新版本事件，此处非UI线程
        /// </summary>
        event EventHandler<NewVersionFoundEventArgs> NewVersionFound;

        /// <summary>
        /// 正在下载过程触发事件
        /// </summary>
        event EventHandler<double> Dowloading;

        /// <summary>
        /// 完成下载升级包事件
        /// </summary>
        event EventHandler<PackageDownloadArgs> DownloadFinished;
       
        /// <summary>
        ///  升级包当前状态
        /// </summary>
        VersionCheckStatus CurrentCheckStatus { get; }

        /// <summary>
        /// 获取升级包
        /// </summary>
        /// <returns></returns>
        string GetUpgradePackage();

        /// <summary>
        /// 开始检查是否有新版本
        /// </summary>
        /// <param name="isManual">是否是人为操作触发的升级检查</param>
        void StartCheckNewVersion(bool isManual = false);

        /// <summary>
        /// 下载新版本，此处非UI线程
        /// </summary>
        void Download(PackageInfo packageInfo);
    }
}
