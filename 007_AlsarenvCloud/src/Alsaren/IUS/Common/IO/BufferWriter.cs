/*
 * Synchronous writer for the buffer record format: an int marker of 1 for composites or 0
 * otherwise, then a child count and nested records or a byte size and the payload, then the
 * buffer's hash. File-backed buffers are streamed in 1460-byte slices instead of one large array.
 * A nested transaction counter ensures the stream is flushed once, when the outermost record is
 * complete.
 */
using System;
using System.IO;

namespace Alsaren.IUS.Common.IO
{
    /// <summary>
    /// Binary buffer writer.
    /// </summary>
    public class BufferWriter
    {
        /// <summary>
        /// Stream writing block size.
        /// </summary>
        private const int BlockSize = 1460;

        private readonly Stream _stream;

        /// <summary>
        /// Writes four bytes in machine byte order, matching the readers' BitConverter.ToInt32.
        /// </summary>
        private void WriteInt(int value)
        {
            WriteBinary(BitConverter.GetBytes(value));
        }

        private void WriteBinary(byte[] value)
        {
            _stream.Write(value, 0, value.Length);
        }

        private void Flush()
        {
            _stream.Flush();
        }

        private IDisposable CreateFlushTranscation()
        {
            return new FlushTranscation(this);
        }

        /// <summary>
        /// Recursive for composites; every level opens a transaction, but only the outermost
        /// flushes.
        /// </summary>
        public void WriteBuffer(IBuffer buffer)
        {
            using (CreateFlushTranscation())
            {
                // CompositCacheBuffer is a CompositBuffer too, so it is written as its chunks
                // here.
                if (buffer is CompositBuffer cb)
                {
                    WriteInt(1);
                    WriteInt(cb.Buffers.Length);
                    foreach (IBuffer bf in cb.Buffers)
                    {
                        WriteBuffer(bf);
                    }
                }
                else
                {
                    WriteInt(0);

                    if (buffer is FileBuffer fileBuffer)
                    {
                        int size = fileBuffer.Size;
                        // For a 3,000-byte FileBuffer, count is 2, so 2920 bytes go out as two
                        // 1460-byte slices and the last 80 bytes are read from offset 2920.
                        int count = size / BlockSize;
                        WriteInt(size);
                        for (var i = 0; i < count; i++)
                        {
                            byte[] data = fileBuffer.ReadBytes(BlockSize * i, BlockSize);
                            WriteBinary(data);
                            size -= BlockSize;
                        }
                        if (size > 0)
                        {
                            byte[] data = fileBuffer.ReadBytes(BlockSize * count, size);
                            WriteBinary(data);
                        }
                    }
                    else
                    {
                        byte[] data = buffer.GetBytes();
                        // The marker 0 has already been written when this throws.
                        if (data.Length != buffer.Size)
                        {
                            throw new InvalidOperationException("Buffer data length and size are not matched.");
                        }

                        WriteInt(data.Length);
                        WriteBinary(data);
                    }
                }

                // The hash trails the payload or the children, matching where the readers expect
                // their 16 bytes.
                WriteBinary(buffer.HashCode);
            }
        }

        public BufferWriter(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Transcation of flushing action.
        /// </summary>
        private class FlushTranscation : IDisposable
        {
            private readonly BufferWriter _writer;

            public FlushTranscation(BufferWriter writer)
            {
                _writer = writer;
                // Each transaction raises the writer's shared level by one for as long as it is
                // open.
                _writer._flushTranscationLevel++;
            }

            public void Dispose()
            {
                _writer._flushTranscationLevel--;
                // Flushing only at level 0 means nested child records never flush on their own.
                if (_writer._flushTranscationLevel == 0)
                {
                    _writer.Flush();
                }
            }
        }

        /// <summary>
        /// Zero when no WriteBuffer call is running.
        /// </summary>
        private int _flushTranscationLevel;
    }
}
