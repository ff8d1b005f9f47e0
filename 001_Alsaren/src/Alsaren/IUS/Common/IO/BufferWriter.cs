/*
 * Synchronous counterpart of AsyncBufferWriter, producing the same framing that BufferReader and
 * AsyncBufferReader parse. It writes a four-byte type, then either a child count with the children
 * written recursively or a length prefix with the data, and the buffer's HashCode after each
 * buffer. Nested calls share a flush counter, so the stream is flushed once, when the outermost
 * WriteBuffer returns.
 */
using System;

namespace Alsaren.IUS.Common.IO
{
    public class BufferWriter
    {
        /// <summary>
        /// FileBuffer content is read and written in blocks of this many bytes. Only the chunking
        /// differs from the async writer; the bytes on the stream are the same.
        /// </summary>
        private const int BlockSize = 1460;

        private readonly System.IO.Stream _stream;
        private int _flushTranscationLevel;

        public BufferWriter(System.IO.Stream stream)
        {
            _stream = stream;
        }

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

        public void WriteBuffer(IBuffer buffer)
        {
            using (CreateFlushTranscation())
            {
                var compositBuffer = buffer as CompositBuffer;
                if (compositBuffer != null)
                {
                    // 1 tells the reader that a child count follows; 0 tells it that a length and
                    // raw data follow.
                    WriteInt(1);

                    WriteInt(compositBuffer.Buffers.Length);
                    foreach (IBuffer subBuffer in compositBuffer.Buffers)
                    {
                        WriteBuffer(subBuffer);
                    }
                }
                else
                {
                    WriteInt(0);
                    var fileBuffer = buffer as FileBuffer;
                    if (fileBuffer != null)
                    {
                        int remainSize = fileBuffer.Size;
                        // For example, 3000 bytes gives blockCount 2: blocks at offsets 0 and
                        // 1460, then an 80-byte tail at 2920.
                        int blockCount = remainSize / BlockSize;
                        WriteInt(remainSize);
                        for (int index = 0; index < blockCount; index++)
                        {
                            byte[] block = fileBuffer.ReadBytes(BlockSize * index, BlockSize);
                            WriteBinary(block);
                            remainSize -= BlockSize;
                        }
                        if (remainSize > 0)
                        {
                            byte[] block = fileBuffer.ReadBytes(BlockSize * blockCount, remainSize);
                            WriteBinary(block);
                        }
                    }
                    else
                    {
                        byte[] data = buffer.GetBytes();
                        // Rejecting a mismatch keeps the length prefix equal to the bytes actually
                        // written, which the reader relies on.
                        if (data.Length != buffer.Size)
                        {
                            throw new InvalidOperationException("Buffer data length and size are not matched.");
                        }
                        WriteInt(data.Length);
                        WriteBinary(data);
                    }
                }
                WriteBinary(buffer.HashCode);
            }
        }

        /// <summary>
        /// Nesting scope: creating it increments the counter and disposing it decrements it,
        /// flushing at zero. Recursion over children therefore never flushes in the middle of a
        /// buffer, and disposal also runs when an exception is thrown.
        /// </summary>
        private class FlushTranscation : IDisposable
        {
            private readonly BufferWriter _writer;

            public FlushTranscation(BufferWriter writer)
            {
                _writer = writer;
                _writer._flushTranscationLevel++;
            }

            public void Dispose()
            {
                _writer._flushTranscationLevel--;
                if (_writer._flushTranscationLevel == 0)
                {
                    _writer.Flush();
                }
            }
        }
    }
}
