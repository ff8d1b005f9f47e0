/*
 * Keeps a set of numbered image byte blobs, plus one basic blob and one extended blob, in a single
 * file or memory stream that starts with a header and a fixed-size index table. Creating writes
 * the header and an all-empty index. Each insert appends bytes at the end of the stream and
 * records their position and size only in the in-memory index. Reads seek to those recorded
 * positions. Dispose writes the in-memory index back over the table before closing, so inserts
 * become visible to a later open only after Dispose. Every stream access after construction runs
 * under one lock because reads and writes share the stream position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient.Display
{
	public class ImageCache : IDisposable
	{
		/// <summary>
		/// Opening a file fails with InvalidDataException unless both the tag and the version
		/// match.
		/// </summary>
		private const string HeadTag = "VINNOIMGCACHE";
		private const int Version = 2;

		/// <summary>
		/// Offset just past the header, where the index table begins and where Dispose seeks back
		/// to. The tag is 13 characters, stored as a 4-byte length plus 26 UTF-16 bytes, so the
		/// offset is 4 + 26 + 4 + 4 = 38.
		/// </summary>
		private readonly long _indexStartPosition;
		/// <summary>
		/// One (position, size) entry per image; size 0 marks an empty slot, and a stored size is 4
		/// more than the image length.
		/// </summary>
		private readonly CacheData[] _imageDataIndexes;
		private readonly CacheData _basicDataIndex;
		private readonly Stream _stream;
		private readonly int _imageCount;
		private readonly object _insertLocker = new object();

		private bool _disposed;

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

		public byte[] ExtendedData
		{
			get { return extendedData; }
		}

		readonly byte[] extendedData;

		private ImageCache(string cacheFile, int imageCount, CacheFileMode fileMode)
		{
			if (fileMode == CacheFileMode.Create)
			{
				_imageCount = imageCount;
				_imageDataIndexes = new CacheData[_imageCount];
				_basicDataIndex = new CacheData(0, 0);
				for (int index = 0; index < _imageCount; index++)
				{
					_imageDataIndexes[index] = new CacheData(0, 0);
				}

				_stream = new FileStream(cacheFile, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
				WriteString(HeadTag);
				WriteInt(Version);
				WriteInt(_imageCount);
				// The table takes 16 bytes for the basic entry plus 4 + 12 × imageCount for
				// images, so it is 56 bytes for three images. Its length never changes, which lets
				// Dispose overwrite it in place.
				_indexStartPosition = _stream.Position;
				WriteCacheDatas(new[] { _basicDataIndex });
				WriteCacheDatas(_imageDataIndexes);
			}
			else
			{
				_stream = new FileStream(cacheFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

				if (ReadString() != HeadTag)
				{
					_stream.Dispose();
					throw new InvalidDataException("Error header of cache data.");
				}
				if (ReadInt() != Version)
				{
					_stream.Dispose();
					throw new InvalidDataException("Error version of cache data.");
				}

				_imageCount = ReadInt();
				_indexStartPosition = _stream.Position;
				// The basic entry is stored as a one-element table.
				_basicDataIndex = ReadCacheDatas()[0];
				_imageDataIndexes = ReadCacheDatas();

				// Reads a length-prefixed block right after the index table, which is where
				// InsertExtendData's bytes sit if that was the first append.
				extendedData = GetExtendedData();
			}
		}

		private ImageCache(int imageCount)
		{
			_imageCount = imageCount;
			_imageDataIndexes = new CacheData[_imageCount];
			_basicDataIndex = new CacheData(0, 0);
			for (int index = 0; index < _imageCount; index++)
			{
				_imageDataIndexes[index] = new CacheData(0, 0);
			}

			_stream = new MemoryStream();
			WriteString(HeadTag);
			WriteInt(Version);
			WriteInt(_imageCount);
			_indexStartPosition = _stream.Position;
			WriteCacheDatas(new[] { _basicDataIndex });
			WriteCacheDatas(_imageDataIndexes);
		}

		public static ImageCache CreateCache(string cacheFile, int imageCount)
		{
			return new ImageCache(cacheFile, imageCount, CacheFileMode.Create);
		}

		public static ImageCache OpenCache(string cacheFile)
		{
			return new ImageCache(cacheFile, 0, CacheFileMode.Open);
		}

		private void WriteString(string value)
		{
			var bytes = Encoding.Unicode.GetBytes(value);
			WriteInt(bytes.Length);
			_stream.Write(bytes, 0, bytes.Length);
		}

		private string ReadString()
		{
			var size = ReadInt();
			var bytes = new byte[size];
			_stream.Read(bytes, 0, size);
			return Encoding.Unicode.GetString(bytes, 0, size);
		}

		private void WriteInt(int value)
		{
			_stream.Write(BitConverter.GetBytes(value), 0, 4);
		}

		private int ReadInt()
		{
			var bytes = new byte[4];
			_stream.Read(bytes, 0, 4);
			return BitConverter.ToInt32(bytes, 0);
		}

		private void WriteLong(long value)
		{
			_stream.Write(BitConverter.GetBytes(value), 0, 8);
		}

		private long ReadLong()
		{
			var bytes = new byte[8];
			_stream.Read(bytes, 0, 8);
			return BitConverter.ToInt64(bytes, 0);
		}

		private void WriteBytes(byte[] bytes)
		{
			_stream.Write(bytes, 0, bytes.Length);
		}

		private byte[] ReadBytes(int size)
		{
			var bytes = new byte[size];
			_stream.Read(bytes, 0, size);
			return bytes;
		}

		private void WriteCacheDatas(CacheData[] cacheDatas)
		{
			WriteInt(cacheDatas.Length);
			foreach (var cacheData in cacheDatas)
			{
				WriteLong(cacheData.Position);
				WriteInt(cacheData.Size);
			}
		}

		private CacheData[] ReadCacheDatas()
		{
			var dataIndexes = new List<CacheData>();
			var size = ReadInt();
			for (int index = 0; index < size; index++)
			{
				var position = ReadLong();
				var dataSize = ReadInt();
				dataIndexes.Add(new CacheData(position, dataSize));
			}

			return dataIndexes.ToArray();
		}

		public void InsertImageData(int index, byte[] imageData)
		{
			lock (_insertLocker)
			{
				// Appending at the end leaves earlier blobs untouched, and the start position is
				// captured before writing.
				_stream.Position = _stream.Length;
				var position = _stream.Position;
				// The recorded size is 4 more than the bytes written, and GetImageData subtracts
				// the 4 again. For example, a 100-byte image is recorded as 104 and read back as
				// 100 bytes.
				var datasize = imageData.Length + 4;
				WriteBytes(imageData);
				// Only the in-memory entry changes here, and an index outside the table throws.
				_imageDataIndexes[index].Position = position;
				_imageDataIndexes[index].Size = datasize;
			}
		}

		private byte[] GetExtendedData()
		{
			lock (_insertLocker)
			{
				var size = ReadInt();
				var bytes = new byte[size];
				_stream.Read(bytes, 0, size);
				return bytes;
			}
		}

		public void InsertBasicData(byte[] basicData)
		{
			lock (_insertLocker)
			{
				if (basicData != null && basicData.Length > 0)
				{
					// Only the first non-empty basic blob is kept; later calls are ignored, as are
					// null or empty arrays.
					if (_basicDataIndex.Size == 0)
					{
						_stream.Position = _stream.Length;
						var position = _stream.Position;
						var datasize = basicData.Length;
						WriteBytes(basicData);
						_basicDataIndex.Position = position;
						_basicDataIndex.Size = datasize;
					}
				}
			}
		}

		/// <summary>
		/// Appends at the end of the stream. It only lands where GetExtendedData looks if it is
		/// called first after CreateCache.
		/// </summary>
		public void InsertExtendData(byte[] extendData)
		{
			lock (_insertLocker)
			{
				_stream.Position = _stream.Length;
				WriteInt(extendData.Length);
				_stream.Write(extendData, 0, extendData.Length);
			}
		}

		private int GetImageCount()
		{
			return _imageCount;
		}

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

		public int[] GetEmptyImageIndexes(int startIndex, int count)
		{
			lock (_insertLocker)
			{
				var indexes = new List<int>();
				// Checks startIndex through startIndex + count - 1, and an index past the table
				// throws rather than being skipped.
				for (int index = startIndex; index < startIndex + count; index++)
				{
					if (_imageDataIndexes[index].Size == 0)
					{
						indexes.Add(index);
					}
				}

				return indexes.ToArray();
			}
		}

		public int[] GetEmptyImageIndexes(IEnumerable<int> indexes)
		{
			lock (_insertLocker)
			{
				var emptyIndexes = new List<int>();
				foreach (var index in indexes)
				{
					if (_imageDataIndexes[index].Size == 0)
					{
						emptyIndexes.Add(index);
					}
				}

				return emptyIndexes.ToArray();
			}
		}

		public byte[] GetImageData(int index)
		{
			lock (_insertLocker)
			{
				try
				{
					// An out-of-range index, an empty slot, or any exception while reading yields
					// null instead of throwing.
					if (index > _imageDataIndexes.Length - 1
						|| index < 0)
					{
						return null;
					}

					if (_imageDataIndexes[index].Size == 0)
					{
						return null;
					}

					var dataIndex = _imageDataIndexes[index];
					_stream.Position = dataIndex.Position;
					return ReadBytes(dataIndex.Size - 4);
				}
				catch
				{
				}
				return null;
			}
		}

		protected void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				try
				{
					lock (_insertLocker)
					{
						// Writes the current index table back in place, which is what lets a later
						// OpenCache find inserted entries.
						if (_stream.CanWrite)
						{
							_stream.Position = _indexStartPosition;
							WriteCacheDatas(new[] { _basicDataIndex });
							WriteCacheDatas(_imageDataIndexes);
						}

						_stream.Dispose();
					}
				}
				catch (Exception ex)
				{
					// Failures while flushing or closing are logged, not rethrown.
					Logger.WriteLineError(String.Format("Error occurred when SDKImageCache dispose, ex:{0}.", ex));
				}
			}

			// Set even when the flush failed, so a second Dispose does nothing.
			_disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
