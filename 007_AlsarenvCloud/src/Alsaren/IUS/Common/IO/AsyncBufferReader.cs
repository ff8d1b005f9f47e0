/*
 * Reads one length-prefixed, hash-checked buffer record from a stream, asynchronously, in the
 * format AsyncBufferWriter and BufferWriter produce. Each record is an int type marker, then
 * either an int child count followed by that many nested records, or an int byte size followed by
 * the payload, and always ends with a 16-byte hash. Payloads up to 4194304 bytes come back as an
 * in-memory ByteBuffer. Larger ones are spilled chunk by chunk into a CacheStream file as a
 * CompositCacheBuffer, which CacheStreamManager then tracks until its chunks are released.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network;

namespace Alsaren.IUS.Common.IO
{
    public class AsyncBufferReader
    {
        /// <summary>
        /// Steam read buffer size.
        /// </summary>
        private const int LargeSize = 4194304;//4M

        private readonly System.IO.Stream _stream;

        public AsyncBufferReader(System.IO.Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Decodes four bytes with BitConverter, so the byte order is the machine's own and must
        /// match the writer's BitConverter.GetBytes on the other end.
        /// </summary>
        private async Task<int> ReadIntAsync()
        {
            byte[] readData = await ReadBinaryAsync(sizeof(int)).ConfigureAwait(continueOnCapturedContext: false);
            return BitConverter.ToInt32(readData, 0);
        }

        /// <summary>
        /// Loops until exactly size bytes have arrived, because one ReadAsync may return fewer than
        /// asked. For size 10, a first read of 4 moves startPosition to 4 and the next pass asks
        /// for the remaining 6. A size of 0 returns an empty array without reading. A negative size
        /// fails at the array allocation.
        /// </summary>
        private async Task<byte[]> ReadBinaryAsync(int size)
        {
            var data = new byte[size];
            int dataLength = data.Length;
            int startPosition = 0;
            int bytesRead = 0;
            do
            {
                dataLength -= bytesRead;
                if (dataLength == 0)
                {
                    break;
                }

                bytesRead = await _stream.ReadAsync(data, startPosition, dataLength).ConfigureAwait(continueOnCapturedContext: false);
                // A read of zero bytes means the stream ended before the record was complete, so
                // it is reported as ConnectionAbortException rather than returning a short array.
                if (bytesRead == 0)
                {
                    throw new ConnectionAbortException();
                }

                if (bytesRead != dataLength)
                {
                    startPosition += bytesRead;
                }
            } while (bytesRead != dataLength);
            return data;
        }

        /// <summary>
        /// 先从流数据中获取信息的类型，然后看信息的大小是否过大了，如果大于了4M则需要使用缓存processBuffer，然后创建一个compositBuffer
        /// 否则，直接就是用Buffercompositbuffer
        /// </summary>
        /// <returns></returns>
        public async Task<IBuffer> ReadBufferAsync()
        {
            IBuffer result;
            BufferType bufferType;
            //先读取类型获得是什么类型的buffer
            int readData = await ReadIntAsync().ConfigureAwait(false);
            bufferType = (BufferType)readData;
            // The writers emit 1 as the marker for composites and 0 for plain payloads. Each child
            // is a complete nested record with its own trailing hash, read by recursion before the
            // parent's hash.
            if (bufferType == BufferType.Composit)//如果获取到的信息为复合buffer
            {
                var cb = new CompositBuffer();
                int bufferCount = await ReadIntAsync().ConfigureAwait(false);
                for (int i = 0; i < bufferCount; i++)
                {
                    IBuffer buffer = await ReadBufferAsync().ConfigureAwait(false);
                    cb.Add(buffer);
                }

                result = cb;
            }
            else
            {
                int bufferSize = await ReadIntAsync().ConfigureAwait(false);
                // A size of exactly 4194304 still takes this in-memory path; only larger sizes
                // spill to the cache.
                if (bufferSize <= LargeSize)//如果buffer长度不超过4M
                {
                    byte[] buffer = await ReadBinaryAsync(bufferSize).ConfigureAwait(false);
                    result = new ByteBuffer(buffer);
                }
                else//否则，超过4M则使用缓存
                {
                    // All chunks share one cache stream and are appended in order. For example,
                    // 10,000,000 bytes becomes two 4194304-byte chunks and a last block of
                    // 1,611,392.
                    var cacheStream = new CacheStream(IoCache.CreateCache());
                    var largeBuffer = new CompositCacheBuffer(cacheStream);
                    try
                    {
                        while (bufferSize > LargeSize)
                        {
                            byte[] buffer = await ReadBinaryAsync(LargeSize).ConfigureAwait(false);
                            largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                            bufferSize -= LargeSize;
                        }

                        //Last block.
                        if (bufferSize > 0)
                        {
                            byte[] buffer = await ReadBinaryAsync(bufferSize).ConfigureAwait(false);
                            largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                        }
                    }
                    catch
                    {
                        // A failed read disposes the cache stream, which also deletes its file,
                        // then rethrows the original exception.
                        cacheStream.Dispose();
                        throw;
                    }

                    // This registration must come after the chunks are added. Each CacheBuffer has
                    // added a reference by now, so the manager's immediate count check sees more
                    // than zero and keeps the stream alive until the chunks are released.
                    CacheStreamManager.Register(cacheStream);
                    result = largeBuffer;
                }
            }

            // The trailing hash is compared with the rebuilt buffer's own HashCode, so a mismatch
            // means the payload or its structure differs from what the writer sent.
            byte[] hashCode=await ReadBinaryAsync(16);
            if (!hashCode.SequenceEqual(result.HashCode))
            {
                throw new ErrorDataException("Hash error");
            }

            return result;
        }
    }
}
