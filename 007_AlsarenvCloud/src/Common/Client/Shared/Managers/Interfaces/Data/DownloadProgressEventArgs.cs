/*
 * Event argument holding one progress value as a double, stored without clamping or any range
 * check.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 数据下载栏状态刷新事件参数
    /// </summary>
    public class DownloadProgressEventArgs : EventArgs
    {
        public double Progress { get; }

        public DownloadProgressEventArgs(double progress)
        {
            Progress = progress;
        }
    }
}
