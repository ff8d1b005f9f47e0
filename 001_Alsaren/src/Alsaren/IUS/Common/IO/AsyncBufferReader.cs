/*
 * Reads IBuffer values from a stream asynchronously, in the framing the buffer writers produce.
 * Each buffer starts with a four-byte type, followed by either a child count and each child read
 * recursively, or a byte length and the data. A 16-byte hash then follows and is checked against
 * the rebuilt buffer. Payloads up to four megabytes are kept in memory as a ByteBuffer. Larger
 * ones are spooled in four-megabyte chunks into a cache file behind a CompositCacheBuffer, and the
 * file's lifetime is handed to CacheStreamManager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Alsaren.IUS.Common.IO
{
    public class AsyncBufferReader
    {
        private const int LargeSize = 4 * 1024 * 1024;

        private readonly System.IO.Stream _stream;

        public AsyncBufferReader(System.IO.Stream stream)
        {
            _stream = stream;
        }

        private async Task<int> ReadIntAsync()
        {
            // BitConverter uses the machine's byte order, which matches the writers'
            // BitConverter.GetBytes only on a host with the same byte order.
            return BitConverter.ToInt32(await ReadBinaryAsync(4).ConfigureAwait(false), 0);
        }

        /// <summary>
        /// ReadAsync may return fewer bytes than asked, so this loops until exactly size bytes have
        /// arrived. For 10 bytes arriving as 4 then 6, the second call reads 6 bytes at index 4. A
        /// zero-byte read means the peer closed the connection and raises ConnectionAbortException.
        /// </summary>
        private async Task<byte[]> ReadBinaryAsync(int size)
        {
            var value = new byte[size];
            int length = value.Length;
            int index = 0;
            int byteCount = 0;
            do
            {
                length -= byteCount;
                if (length == 0) break;
                byteCount = await _stream.ReadAsync(value, index, length).ConfigureAwait(false);
                if (byteCount == 0) throw new Network.ConnectionAbortException();
                if (byteCount != length) index += byteCount;
            } while (byteCount != length);
            return value;
        }

        public async Task<IBuffer> ReadBufferAsync()
        {
            IBuffer value;
            int type = await ReadIntAsync().ConfigureAwait(false);
            // Type 1 marks a composite; any other value is read as a single data buffer.
            if (type == 1)
            {
                var buffer = new CompositBuffer();

                int bufferCount = await ReadIntAsync().ConfigureAwait(false);
                for (int i = 0; i < bufferCount; i++)
                {
                    IBuffer subBuffer = await ReadBufferAsync().ConfigureAwait(false);
                    buffer.Add(subBuffer);
                }
                value = buffer;
            }
            else
            {
                int bufferSize = await ReadIntAsync().ConfigureAwait(false);
                // For example, a 9 MB payload becomes cache chunks of 4 MB, 4 MB and 1 MB, while
                // exactly 4 MB stays in memory.
                if (bufferSize <= LargeSize)
                {
                    byte[] data = await ReadBinaryAsync(bufferSize).ConfigureAwait(false);
                    value = new ByteBuffer(data);
                }
                else
                {
                    var cacheStream = new CacheStream(IoCache.CreateCache());
                    var buffer = new CompositCacheBuffer(cacheStream);
                    try
                    {
                        while (bufferSize > LargeSize)
                        {
                            byte[] data = await ReadBinaryAsync(LargeSize).ConfigureAwait(false);
                            buffer.Add(new CacheBuffer(cacheStream, data));
                            bufferSize -= LargeSize;
                        }

                        if (bufferSize > 0)
                        {
                            byte[] data = await ReadBinaryAsync(bufferSize).ConfigureAwait(false);
                            buffer.Add(new CacheBuffer(cacheStream, data));
                        }
                    }
                    catch
                    {
                        // On any read failure the cache file is disposed, and with it deleted,
                        // before rethrowing, because no buffer will own it.
                        cacheStream.Dispose();
                        throw;
                    }
                    // Registration keeps the stream until the CacheBuffer references just added
                    // are all released.
                    CacheStreamManager.Register(cacheStream);
                    value = buffer;
                }
            }
            // A hash follows every buffer, including each child of a composite, so a mismatch at
            // any level aborts the whole read with ErrorDataException.
            byte[] hashCode = await ReadBinaryAsync(16);
            if (!hashCode.SequenceEqual(value.HashCode))
            {
                throw new Network.ErrorDataException("Hash error");
            }
            return value;
        }
    }
}
