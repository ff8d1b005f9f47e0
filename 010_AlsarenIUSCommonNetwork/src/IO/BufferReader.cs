/*
 * Reads one framed IBuffer synchronously, using the same layout as the async reader. The frame is
 * an int tag, then either a count of nested frames read recursively or a byte length and body,
 * then an int checked against the first four bytes of the result's HashCode. Bodies above 4 MiB go
 * into 4 MiB CacheBuffer chunks that share one CacheStream, registered with CacheStreamManager
 * once all chunks are read.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.IO
{
    public class BufferReader
    {
        private const int LargeSize = 4 * 1024 * 1024;

        private readonly Stream _stream;

        public BufferReader(Stream stream)
        {
            _stream = stream;
        }

        private int ReadInt()
        {
            return BitConverter.ToInt32(ReadBinary(sizeof(int)), 0);
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for. The loop advances startPosition and
        /// shrinks dataLength until the rest arrives, so callers get exactly size bytes or an
        /// exception.
        /// </summary>
        private byte[] ReadBinary(int size)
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

                readSize = _stream.Read(data, startPosition, dataLength);

                // A zero-byte read means the stream ended before the frame was complete.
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

        public IBuffer ReadBuffer()
        {
            IBuffer result;
            if (ReadInt() == (int)CompositType.Composit)
            {
                var compositBuffer = new CompositBuffer();
                // Negative counts are rejected; a count of zero gives an empty CompositBuffer.
                int bufferCount = ReadInt();
                if (bufferCount < 0)
                {
                    throw new ErrorDataException("Invalid buffer count");
                }
                // Each nested frame carries its own hash, which is checked inside the recursive
                // call.
                for (int index = 0; index < bufferCount; index++)
                {
                    var buffer = ReadBuffer();
                    compositBuffer.Add(buffer);
                }

                result = compositBuffer;
            }
            else
            {
                int bufferCount = ReadInt();
                if (bufferCount < 0)
                {
                    throw new ErrorDataException("Invalid buffer length");
                }
                if (bufferCount <= LargeSize)
                {
                    var buffer = ReadBinary(bufferCount);
                    result = new ByteBuffer(buffer);
                }
                else
                {
                    var cacheStream = new CacheStream(IoCache.CreateCache());
                    var largeBuffer = new CompositCacheBuffer(cacheStream);
                    // Only the final remainder can be shorter than LargeSize; an exact multiple
                    // leaves bufferCount at 0 and skips the last read.
                    while (bufferCount > LargeSize)
                    {
                        var buffer = ReadBinary(LargeSize);
                        largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                        bufferCount -= LargeSize;
                    }

                    if (bufferCount > 0)
                    {
                        var buffer = ReadBinary(bufferCount);
                        largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                    }
                    CacheStreamManager.Register(cacheStream);
                    result = largeBuffer;
                }
            }

            if (ReadInt() != BitConverter.ToInt32(result.HashCode, 0))
            {
                throw new ErrorDataException("Hash error");
            }

            return result;
        }
    }
}
