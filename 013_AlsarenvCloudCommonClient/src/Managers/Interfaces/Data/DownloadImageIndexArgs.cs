/*
 * Event data carrying one integer image index; its range is not checked.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class DownloadImageIndexArgs : EventArgs
    {
        public int Index { get; }

        public DownloadImageIndexArgs(int index)
        {
            Index = index;
        }
    }
}
