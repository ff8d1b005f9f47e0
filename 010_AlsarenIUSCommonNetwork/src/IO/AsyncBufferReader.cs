/*
 * Reads one framed IBuffer from a stream asynchronously. Every frame starts with an int type tag.
 * A composite frame then carries a count and that many nested frames, read by recursion; any other
 * tag carries a byte length and raw bytes. Each frame ends with an int that must equal the first
 * four bytes of the built buffer's HashCode. Bodies over 4 MiB are split into 4 MiB CacheBuffer
 * chunks on one CacheStream, which is registered with CacheStreamManager.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.IO
{
    public class AsyncBufferReader
    {
        private const int LargeSize = 4 * 1024 * 1024;

        private readonly Stream _stream;

        public AsyncBufferReader(Stream stream)
        {
            _stream = stream;
        }

        private async Task<int> ReadIntAsync()
        {
            // Reads exactly four bytes and converts them with BitConverter, so the byte order is
            // that of the running machine.
            return BitConverter.ToInt32(await ReadBinaryAsync(sizeof(int)).ConfigureAwait(false), 0);
        }

        /// <summary>
        /// Loops until size bytes have arrived. Take size 10 with a stream that yields 4 bytes,
        /// then 6: the first pass reads 4 and moves startPosition to 4. The next pass cuts
        /// dataLength to 6 and reads 6, which equals dataLength and ends the loop. A size of 0
        /// breaks at once.
        /// </summary>
        private async Task<byte[]> ReadBinaryAsync(int size)
        {
            var data = new byte[size];
            int dataLength = data.Length;
            int startPosition = 0;
            int readSize = 0;
            do
            {
                dataLength -= readSize;
                if (dataLength == 0)
                {
                    break;
                }

                readSize = await _stream.ReadAsync(data, startPosition, dataLength).ConfigureAwait(false);

                // ReadAsync returning 0 means the stream ended mid-frame, which is reported as
                // ConnectionAbortException.
                if (readSize == 0)
                {
                    throw new ConnectionAbortException();
                }

                if (readSize != dataLength)
                {
                    startPosition += readSize;
                }
            }
            while (readSize != dataLength);

            return data;
        }

        public async Task<IBuffer> ReadBufferAsync()
        {
            IBuffer result;
            if (await ReadIntAsync().ConfigureAwait(false) == (int)CompositType.Composit)
            {
                var compositBuffer = new CompositBuffer();
                int bufferCount = await ReadIntAsync().ConfigureAwait(false);
                if (bufferCount < 0)
                {
                    throw new ErrorDataException("Invalid buffer count");
                }
                for (int index = 0; index < bufferCount; index++)
                {
                    var buffer = await ReadBufferAsync().ConfigureAwait(false);
                    compositBuffer.Add(buffer);
                }

                result = compositBuffer;
            }
            else
            {
                int bufferCount = await ReadIntAsync().ConfigureAwait(false);
                if (bufferCount < 0)
                {
                    throw new ErrorDataException("Invalid buffer length");
                }
                // Bodies up to LargeSize are read into a single array.
                if (bufferCount <= LargeSize)
                {
                    var buffer = await ReadBinaryAsync(bufferCount).ConfigureAwait(false);
                    result = new ByteBuffer(buffer);
                }
                else
                {
                    var cacheStream = new CacheStream(IoCache.CreateCache());
                    var largeBuffer = new CompositCacheBuffer(cacheStream);
                    // Example: a length of 10,485,760 gives two 4,194,304-byte chunks here, then
                    // the 2,097,152-byte remainder is read below.
                    while (bufferCount > LargeSize)
                    {
                        var buffer = await ReadBinaryAsync(LargeSize).ConfigureAwait(false);
                        largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                        bufferCount -= LargeSize;
                    }

                    if (bufferCount > 0)
                    {
                        var buffer = await ReadBinaryAsync(bufferCount).ConfigureAwait(false);
                        largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                    }
                    CacheStreamManager.Register(cacheStream);

                    result = largeBuffer;
                }
            }

            // The trailing hash int is read only after the whole body, so a mismatch is detected
            // once the frame has been fully consumed.
            if (await ReadIntAsync() != BitConverter.ToInt32(result.HashCode, 0))
            {
                throw new ErrorDataException("Hash error");
            }

            return result;
        }

    }

}
