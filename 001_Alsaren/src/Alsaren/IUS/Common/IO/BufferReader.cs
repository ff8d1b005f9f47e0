/*
 * Blocking counterpart of AsyncBufferReader. It parses the type, the count or length prefix, the
 * payload and the trailing hash that the buffer writers emit, rebuilding composites recursively.
 * Payloads up to four megabytes become a ByteBuffer. Larger ones are copied in four-megabyte
 * chunks into a cache file and returned as a CompositCacheBuffer registered with
 * CacheStreamManager.
 */
using System;
using System.Linq;

namespace Alsaren.IUS.Common.IO
{
    public class BufferReader
    {
        private const int LargeSize = 4 * 1024 * 1024;

        private readonly System.IO.Stream _stream;

        public BufferReader(System.IO.Stream stream)
        {
            _stream = stream;
        }

        private int ReadInt()
        {
            return BitConverter.ToInt32(ReadBinary(4), 0);
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than requested, so this keeps reading at the advanced
        /// index until size bytes are filled. A return of 0 means the connection ended and raises
        /// ConnectionAbortException. A size of 0 returns an empty array without touching the
        /// stream.
        /// </summary>
        private byte[] ReadBinary(int size)
        {
            var value = new byte[size];
            int length = value.Length;
            int index = 0;
            int byteCount = 0;
            do
            {
                length -= byteCount;
                if (length == 0) break;
                byteCount = _stream.Read(value, index, length);
                if (byteCount == 0) throw new Network.ConnectionAbortException();
                if (byteCount != length) index += byteCount;
            } while (byteCount != length);
            return value;
        }

        public IBuffer ReadBuffer()
        {
            IBuffer value;

            // Any type other than 1 is read as a single data buffer.
            int type = ReadInt();
            if (type == 1)
            {
                var compositBuffer = new CompositBuffer();
                int bufferCount = ReadInt();

                for (int i = 0; i < bufferCount; i++)
                {
                    compositBuffer.Add(ReadBuffer());
                }
                value = compositBuffer;
            }
            else
            {
                int bufferSize = ReadInt();
                if (bufferSize <= LargeSize)
                {
                    value = new ByteBuffer(ReadBinary(bufferSize));
                }
                else
                {
                    var cacheStream = new CacheStream(IoCache.CreateCache());
                    var buffer = new CompositCacheBuffer(cacheStream);
                    try
                    {
                        // A length of exactly 4 MB stays in memory; 4 MB plus one byte gives one 4
                        // MB chunk and one 1-byte chunk.
                        while (bufferSize > LargeSize)
                        {
                            byte[] data = ReadBinary(LargeSize);
                            buffer.Add(new CacheBuffer(cacheStream, data));
                            bufferSize -= LargeSize;
                        }

                        if (bufferSize > 0)
                        {
                            byte[] data = ReadBinary(bufferSize);
                            buffer.Add(new CacheBuffer(cacheStream, data));
                        }
                    }
                    catch
                    {
                        // The partly filled cache file is disposed, which deletes it, before the
                        // exception propagates.
                        cacheStream.Dispose();
                        throw;
                    }
                    CacheStreamManager.Register(cacheStream);
                    value = buffer;
                }
            }
            // Every buffer, composite or not, is followed by a 16-byte hash, which is compared
            // with the hash recomputed from what was read.
            byte[] hashCode = ReadBinary(16);
            if (!hashCode.SequenceEqual(value.HashCode))
            {
                throw new Network.ErrorDataException("Hash error");
            }
            return value;
        }
    }
}
