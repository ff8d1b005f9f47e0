/*
 * Holds a long position and an int size. Both are set by the constructor and stay writable
 * afterwards, and RawSize is a fixed constant of 12.
 */
using DisplayPlugin.Managers.Interfaces;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
    #region CacheData
    class CacheData
    {
        public const int RawSize = 12;

        public long Position { get; set; }

        public int Size { get; set; }

        public CacheData(long position, int size)
        {
            Position = position;
            Size = size;
        }
    }
    #endregion
}
