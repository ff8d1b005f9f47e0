/*
 * Event data carrying a download progress value as a double; its scale and range are not enforced.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class DownloadProgressEventArgs : EventArgs
    {
        public double Progress { get; }
        public DownloadProgressEventArgs(double progress)
        {
            Progress = progress;
        }

    }
}
