/*
 * Stores a series of images plus one basic block and an optional extended block in a single
 * seekable stream, either a file or memory. The stream starts with a header: a length-prefixed
 * UTF-16 tag, an int version of 2 and the image count. An index table follows, holding a one-entry
 * table for basic data and one entry per image, each a long position and an int size. Payloads are
 * always appended at the end of the stream, and only the in-memory index is updated. Dispose
 * writes that index back over the table reserved after the header. Every seek and read is done
 * under one lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient.Display
{
    internal class ImageCache : IDisposable
    {
        private const string HeadTag = "VINNOIMGCACHE";

        private const int Version = 2;

        /// <summary>
        /// Offset just after the header where the index table starts. Dispose seeks here to rewrite
        /// the table in place, which works because its length is fixed by the image count.
        /// </summary>
        private readonly long _indexStartPosition;

        /// <summary>
        /// One entry per image slot; a Size of 0 marks an empty slot.
        /// </summary>
        private readonly CacheData[] _imageDataIndexes;

        /// <summary>
        /// Size 0 means no basic data has been stored yet.
        /// </summary>
        private readonly CacheData _basicDataIndex;

        private readonly Stream _stream;

        private readonly int _imageCount;

        private bool _disposed;

        /// <summary>
        /// Filled only when an existing cache is opened and the stream carries extended data after
        /// the basic data; otherwise null.
        /// </summary>
        private readonly byte[] extendedData;

        public int ImageCount
        {
            get
            {
                return GetImageCount();
            }
        }

        public byte[] BasicData
        {
            get
            {
                return GetBasicData();
            }
        }

        public byte[] ExtendedData => extendedData;

        /// <summary>
        /// Guards the shared stream position and the index entries, since each read first seeks and
        /// then reads.
        /// </summary>
        private readonly object _insertLocker = new object();

        private ImageCache(string cacheFile, int imageCount, CacheFileMode fileMode)
        {
            if (fileMode == CacheFileMode.Create)
            {
                _imageCount = imageCount;
                _imageDataIndexes = new CacheData[_imageCount];
                _basicDataIndex = new CacheData(0L, 0);
                for (int i = 0; i < _imageCount; i++)
                {
                    _imageDataIndexes[i] = new CacheData(0L, 0);
                }
                // FileMode.Create truncates any existing file. FileShare.ReadWrite lets other
                // handles open the same file while this one is open.
                _stream = new FileStream(cacheFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                WriteString(HeadTag);
                WriteInt(2);
                WriteInt(_imageCount);
                _indexStartPosition = _stream.Position;
                // Reserves a zeroed index table of the final size. With 3 images it takes 4+12
                // bytes for basic data plus 4+3*12 bytes for images, 56 bytes in all.
                WriteCacheDatas(new CacheData[] { _basicDataIndex });
                WriteCacheDatas(_imageDataIndexes);
            }
            else
            {
                _stream = new FileStream(cacheFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                string text = ReadString();
                // Compared with the same tag that HeadTag holds.
                if (text != "VINNOIMGCACHE")
                {
                    _stream.Dispose();
                    throw new InvalidDataException("Error header of cache data.");
                }
                if (ReadInt() != 2)
                {
                    _stream.Dispose();
                    throw new InvalidDataException("Error version of cache data.");
                }
                // In open mode the count comes from the file; the imageCount argument is ignored.
                _imageCount = ReadInt();
                if (_imageCount == 0)
                {
                    _stream.Dispose();
                    throw new InvalidDataException("Image count is zero.");
                }
                _indexStartPosition = _stream.Position;
                // The basic table is written as a one-element list, so only its first entry is
                // used.
                _basicDataIndex = ReadCacheDatas()[0];
                _imageDataIndexes = ReadCacheDatas();
                // Reads the basic bytes, which also leaves the stream positioned at the end of the
                // basic data for the check below. A cache without basic data is rejected.
                byte[] basicData = GetBasicData();
                if (basicData == null)
                {
                    _stream.Dispose();
                    throw new InvalidDataException("Image count is zero.");
                }
                // Extended data is written right after the basic data. When none was written, the
                // first image data starts there instead and the cache has no extended data.
                long extendedDataPosition = _stream.Position;
                // If an image payload starts exactly where the basic data ends, that position
                // holds image bytes; otherwise it is read as a length-prefixed extended block.
                if (!Array.Exists(_imageDataIndexes, x => x.Size > 0 && x.Position == extendedDataPosition))
                {
                    extendedData = GetExtendedData();
                }
            }
        }

        /// <summary>
        /// Builds the same header and zeroed index layout in a MemoryStream, with nothing written
        /// to disk.
        /// </summary>
        private ImageCache(int imageCount)
        {
            _imageCount = imageCount;
            _imageDataIndexes = new CacheData[_imageCount];
            _basicDataIndex = new CacheData(0L, 0);
            for (int i = 0; i < _imageCount; i++)
            {
                _imageDataIndexes[i] = new CacheData(0L, 0);
            }
            _stream = new MemoryStream();
            WriteString("VINNOIMGCACHE");
            WriteInt(2);
            WriteInt(_imageCount);
            _indexStartPosition = _stream.Position;
            WriteCacheDatas(new CacheData[] { _basicDataIndex });
            WriteCacheDatas(_imageDataIndexes);
        }

        public static ImageCache CreateCache(string cacheFile, int imageCount)
        {
            return new ImageCache(cacheFile, imageCount, CacheFileMode.Create);
        }

        public static ImageCache OpenCache(string cacheFile)
        {
            // Passes 0 because the open path reads the real count from the file.
            return new ImageCache(cacheFile, 0, CacheFileMode.Open);
        }

        /// <summary>
        /// Writes an int byte length, then the UTF-16 bytes. For "AB" that is 4 followed by 4
        /// bytes.
        /// </summary>
        private void WriteString(string value)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(value);
            WriteInt(bytes.Length);
            _stream.Write(bytes, 0, bytes.Length);
        }

        private string ReadString()
        {
            int size = ReadInt();
            byte[] bytes = new byte[size];
            _stream.Read(bytes, 0, size);
            return Encoding.Unicode.GetString(bytes, 0, size);
        }

        /// <summary>
        /// BitConverter uses the machine's byte order, so the file layout follows it.
        /// </summary>
        private void WriteInt(int value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        private int ReadInt()
        {
            byte[] bytes = new byte[4];
            _stream.Read(bytes, 0, 4);
            return BitConverter.ToInt32(bytes, 0);
        }

        private void WriteLong(long value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 8);
        }

        private long ReadLong()
        {
            byte[] bytes = new byte[8];
            _stream.Read(bytes, 0, 8);
            return BitConverter.ToInt64(bytes, 0);
        }

        private void WriteBytes(byte[] bytes)
        {
            _stream.Write(bytes, 0, bytes.Length);
        }

        private byte[] ReadBytes(int size)
        {
            byte[] bytes = new byte[size];
            _stream.Read(bytes, 0, size);
            return bytes;
        }

        /// <summary>
        /// Writes the entry count, then 12 bytes per entry: an 8-byte position and a 4-byte size.
        /// </summary>
        private void WriteCacheDatas(CacheData[] cacheDatas)
        {
            WriteInt(cacheDatas.Length);
            foreach (CacheData cacheData in cacheDatas)
            {
                WriteLong(cacheData.Position);
                WriteInt(cacheData.Size);
            }
        }

        /// <summary>
        /// Mirrors WriteCacheDatas, reading the count first and then that many position and size
        /// pairs from the current position.
        /// </summary>
        private CacheData[] ReadCacheDatas()
        {
            List<CacheData> dataIndexes = new List<CacheData>();
            int size = ReadInt();
            for (int i = 0; i < size; i++)
            {
                long position = ReadLong();
                int dataSize = ReadInt();
                dataIndexes.Add(new CacheData(position, dataSize));
            }
            return dataIndexes.ToArray();
        }

        /// <summary>
        /// Appends the bytes at the end of the stream and records Size as length + 4; GetImageData
        /// subtracts the 4 again. A 100-byte image is stored with Size 104 and read back as 100
        /// bytes. Writing to a filled slot appends new bytes and points the index at them. The new
        /// index reaches the stream only on Dispose.
        /// </summary>
        public void InsertImageData(int index, byte[] imageData)
        {
            lock (_insertLocker)
            {
                _stream.Position = _stream.Length;
                long position = _stream.Position;
                int datasize = imageData.Length + 4;
                WriteBytes(imageData);
                _imageDataIndexes[index].Position = position;
                _imageDataIndexes[index].Size = datasize;
            }
        }

        /// <summary>
        /// Reads an int length, then that many bytes from wherever the stream is positioned. The
        /// constructor calls it right after GetBasicData has left the position at the end of the
        /// basic data.
        /// </summary>
        private byte[] GetExtendedData()
        {
            lock (_insertLocker)
            {
                int size = ReadInt();
                byte[] bytes = new byte[size];
                _stream.Read(bytes, 0, size);
                return bytes;
            }
        }

        public void InsertBasicData(byte[] basicData)
        {
            lock (_insertLocker)
            {
                // Basic data is written only once. Later calls are ignored and keep the first
                // value; null, when the channel gave none, writes nothing.
                if (_basicDataIndex.Size == 0 && basicData != null)
                {
                    _stream.Position = _stream.Length;
                    long position = _stream.Position;
                    int datasize = basicData.Length;
                    WriteBytes(basicData);
                    _basicDataIndex.Position = position;
                    _basicDataIndex.Size = datasize;
                }
            }
        }

        public void InsertExtendData(byte[] extendData)
        {
            lock (_insertLocker)
            {
                // Appended at the end of the stream, with no index entry. Reading it back depends on
                // this landing directly after the basic data.
                _stream.Position = _stream.Length;
                WriteInt(extendData.Length);
                _stream.Write(extendData, 0, extendData.Length);
            }
        }

        private int GetImageCount()
        {
            return _imageCount;
        }

        /// <summary>
        /// Returns null when no basic data is stored; otherwise it seeks to the recorded position
        /// and reads Size bytes.
        /// </summary>
        private byte[] GetBasicData()
        {
            lock (_insertLocker)
            {
                if (_basicDataIndex.Size == 0)
                {
                    return null;
                }
                _stream.Position = _basicDataIndex.Position;
                return ReadBytes(_basicDataIndex.Size);
            }
        }

        /// <summary>
        /// Checks the half-open range from startIndex to startIndex + count. With start 2 and count
        /// 3 it tests slots 2, 3 and 4. There is no bounds check, so a range past the last slot
        /// throws.
        /// </summary>
        public int[] GetEmptyImageIndexes(int startIndex, int count)
        {
            lock (_insertLocker)
            {
                List<int> indexes = new List<int>();
                for (int i = startIndex; i < startIndex + count; i++)
                {
                    if (_imageDataIndexes[i].Size == 0)
                    {
                        indexes.Add(i);
                    }
                }
                return indexes.ToArray();
            }
        }

        /// <summary>
        /// Keeps the input order, so an index listed twice is returned twice if that slot is empty.
        /// </summary>
        public int[] GetEmptyImageIndexes(IEnumerable<int> indexes)
        {
            lock (_insertLocker)
            {
                List<int> emptyIndexes = new List<int>();
                foreach (int index in indexes)
                {
                    if (_imageDataIndexes[index].Size == 0)
                    {
                        emptyIndexes.Add(index);
                    }
                }
                return emptyIndexes.ToArray();
            }
        }

        /// <summary>
        /// Returns null for an index out of range, an empty slot, or any exception during the seek
        /// or read, which is swallowed.
        /// </summary>
        public byte[] GetImageData(int index)
        {
            lock (_insertLocker)
            {
                try
                {
                    if (index > _imageDataIndexes.Length - 1 || index < 0)
                    {
                        return null;
                    }
                    if (_imageDataIndexes[index].Size == 0)
                    {
                        return null;
                    }
                    CacheData cacheData = _imageDataIndexes[index];
                    _stream.Position = cacheData.Position;
                    // Subtracts the 4 that InsertImageData added to the stored size.
                    return ReadBytes(cacheData.Size - 4);
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Flushes the in-memory index over the reserved table when the stream is writable, then
        /// closes the stream. Failures are logged, not thrown. _disposed is set even after a
        /// failure, so a second call does nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    lock (_insertLocker)
                    {
                        if (_stream.CanWrite)
                        {
                            _stream.Position = _indexStartPosition;
                            WriteCacheDatas(new CacheData[] { _basicDataIndex });
                            WriteCacheDatas(_imageDataIndexes);
                        }
                        _stream.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError(string.Format("Error occurred when SDKImageCache dispose, ex:{0}.", ex));
                }
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
