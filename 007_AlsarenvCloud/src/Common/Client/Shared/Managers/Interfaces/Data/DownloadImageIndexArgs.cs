/*
 * Event argument carrying a single integer index, with no range check.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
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
