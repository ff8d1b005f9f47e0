/*
 * Synchronous counterpart of AsyncBufferReader that parses the same record layout from a stream:
 * an int type marker, an int count of nested records or an int payload size, and a trailing
 * 16-byte hash. Payloads up to 4194304 bytes become ByteBuffers. Larger ones are written in chunks
 * to a CacheStream file, wrapped as a CompositCacheBuffer and handed to CacheStreamManager for
 * lifetime tracking. Each record's hash is verified before the record is returned, so a nested
 * child is checked before its parent.
 */
using System.Linq;
using Alsaren.IUS.Common.Network;

namespace Alsaren.IUS.Common.IO
{
    /// <summary>
    /// Binary buffer reader.
    /// </summary>
    /// 
    //读取出流数据中一定长度的buffer
    public class BufferReader
    {
        /// <summary>
        /// Stream reading buffer size.
        /// </summary>
        private const int LargeSize = 4194304;//4M

        private readonly System.IO.Stream _stream;

        public BufferReader(System.IO.Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Four bytes decoded with BitConverter, which uses the machine's byte order like the
        /// writers' BitConverter.GetBytes.
        /// </summary>
        private int ReadInt()
        {
            return System.BitConverter.ToInt32(ReadBinary(sizeof(int)), 0);
        }

        /// <summary>
        /// One Read call may return fewer bytes than requested, so the loop keeps reading into the
        /// remaining tail until size bytes are filled. For size 10, reads of 4 and then 6 finish
        /// the array. A size of 0 returns an empty array without touching the stream.
        /// </summary>
        private byte[] ReadBinary(int size)
        {
            //从流中读取一定长度的数据，返回一个byte[]型的数据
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

                bytesRead = _stream.Read(data, startPosition, dataLength);
                // Zero bytes from Read means end of stream in the middle of a record, reported as
                // ConnectionAbortException.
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
        //读取buffer数据的函数
        public IBuffer ReadBuffer()
        {
            IBuffer result;
            //先读取类型获得是什么类型的buffer
            var bufferType = (BufferType)ReadInt();
            // A marker of 1 from the writers; recursion reads each child, including its hash,
            // before this composite's own hash.
            if (bufferType == BufferType.Composit)//如果获取到的信息为复合buffer
            {
                var cb = new CompositBuffer();
                int bufferCount = ReadInt();
                for (int i = 0; i < bufferCount; i++)
                {
                    cb.Add(ReadBuffer());
                }
                result = cb;
            }
            else
            {
                int bufferSize = ReadInt();
                // Exactly 4194304 bytes stays in memory; 4194305 bytes reads one full chunk plus a
                // 1-byte last block through the cache path.
                if (bufferSize <= LargeSize)//如果buffer长度不超过4M
                {
                    byte[] buffer = ReadBinary(bufferSize);
                    result = new ByteBuffer(buffer);
                }
                else//否则，超过4M则使用缓存
                {
                    // Each CacheBuffer appends its chunk to the same cache stream and adds a
                    // reference to it.
                    var cacheStream = new CacheStream(IoCache.CreateCache());
                    var largeBuffer = new CompositCacheBuffer(cacheStream);
                    try
                    {
                        while (bufferSize > LargeSize)
                        {
                            byte[] buffer = ReadBinary(LargeSize);
                            largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                            bufferSize -= LargeSize;
                        }

                        //Last block.
                        if (bufferSize > 0)
                        {
                            byte[] buffer = ReadBinary(bufferSize);
                            largeBuffer.Add(new CacheBuffer(cacheStream, buffer));
                        }
                    }
                    catch
                    {
                        // The partly written cache file is removed by disposing its stream before
                        // the error propagates.
                        cacheStream.Dispose();
                        throw;
                    }

                    // This runs after the chunks exist so the reference count is above zero. If it
                    // ran earlier, the manager's immediate check would dispose the stream at once.
                    CacheStreamManager.Register(cacheStream);
                    result = largeBuffer;
                }
            }
            // The 16-byte trailer must equal the HashCode of the buffer just rebuilt, otherwise
            // the record is rejected as ErrorDataException.
            byte[] hashCode = ReadBinary(16);
            if (!hashCode.SequenceEqual(result.HashCode))
            {
                throw new ErrorDataException("Hash error");
            }

            return result;
        }
    }
}
