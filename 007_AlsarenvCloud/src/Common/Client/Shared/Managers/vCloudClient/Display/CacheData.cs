/*
 * Pairs a long position with an int size; RawSize is their combined byte count, 8 plus 4, so 12.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    class CacheData
    {
        public const int RawSize = sizeof(long) + sizeof(int);

        public long Position { get; set; }
        public int Size { get; set; }

        public CacheData(long position,int size)
        {
            Position = position;
            Size = size;
        }
    }
}
