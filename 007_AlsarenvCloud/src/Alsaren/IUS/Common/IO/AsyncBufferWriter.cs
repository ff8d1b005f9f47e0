/*
 * Serializes an IBuffer to a stream asynchronously in the record format the buffer readers parse:
 * an int type marker, then a child count with nested records or a byte size with the payload, then
 * the buffer's hash. Composites recurse into their children. File-backed buffers are copied in
 * 1048576-byte blocks, so the whole file never has to sit in memory, while other buffers are
 * written from one GetBytes array. A nesting counter makes the whole record tree share a single
 * flush at the end.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Alsaren.IUS.Common.IO
{
    public class AsyncBufferWriter
    {
        /// <summary>
        /// Stream writing block size.
        /// </summary>
        private const int BlockSize = 1048576;

        private readonly Stream _stream;

        public AsyncBufferWriter(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// BitConverter.GetBytes yields four bytes in machine byte order, which matches the
        /// readers' BitConverter.ToInt32 when both ends share that order.
        /// </summary>
        private async Task WriteIntAsync(int value)
        {
            await WriteBinaryAsync(BitConverter.GetBytes(value)).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task WriteBinaryAsync(byte[] value)
        {
            await _stream.WriteAsync(value, 0, value.Length).ConfigureAwait(continueOnCapturedContext: false);
        }

        private void Flush()
        {
            _stream.Flush();
        }

        /// <summary>
        /// The returned object must be disposed, as the using block does, or the level never
        /// returns to zero and the stream is never flushed.
        /// </summary>
        private IDisposable CreateFlushTranscation()
        {
            return new FlushTranscation(this);
        }

        /// <summary>
        /// Nested calls for composite children each open their own transaction, but only the
        /// outermost one flushes.
        /// </summary>
        public async Task WriteBufferAsync(IBuffer buffer)
        {
            using (CreateFlushTranscation())
            {
                // CompositCacheBuffer derives from CompositBuffer, so it also takes this branch
                // and is written as its individual chunks.
                if (buffer is CompositBuffer cb)
                {
                    await WriteIntAsync(1).ConfigureAwait(continueOnCapturedContext: false);
                    await WriteIntAsync(cb.Buffers.Length).ConfigureAwait(continueOnCapturedContext: false);
                    foreach (IBuffer bf in cb.Buffers)
                    {
                        await WriteBufferAsync(bf).ConfigureAwait(continueOnCapturedContext: false);
                    }
                }
                else
                {
                    await WriteIntAsync(0).ConfigureAwait(continueOnCapturedContext: false);

                    // A FileBuffer is read in slices. A 2,500,000-byte file gives count 2, two
                    // 1048576-byte blocks, then a 402,848-byte remainder read from offset 2097152.
                    if (buffer is FileBuffer fileBuffer)
                    {
                        int size = fileBuffer.Size;
                        int count = size / BlockSize;
                        await WriteIntAsync(size).ConfigureAwait(continueOnCapturedContext: false);
                        for (var i = 0; i < count; i++)
                        {
                            byte[] data = fileBuffer.ReadBytes(BlockSize * i, BlockSize);
                            await WriteBinaryAsync(data).ConfigureAwait(continueOnCapturedContext: false);
                            size -= BlockSize;
                        }

                        if (size > 0)
                        {
                            byte[] data = fileBuffer.ReadBytes(BlockSize * count, size);
                            await WriteBinaryAsync(data).ConfigureAwait(continueOnCapturedContext: false);
                        }
                    }
                    else
                    {
                        byte[] data = buffer.GetBytes();
                        // The type marker 0 is already on the stream when this throws, so the
                        // stream is left holding a partial record.
                        if (data.Length != buffer.Size)
                        {
                            throw new InvalidOperationException("Buffer data length and size are not matched.");
                        }

                        await WriteIntAsync(data.Length).ConfigureAwait(continueOnCapturedContext: false);
                        await WriteBinaryAsync(data).ConfigureAwait(continueOnCapturedContext: false);
                    }
                }

                // The hash always goes last, after the payload or after all children, which is
                // where the readers take their 16 bytes from.
                await WriteBinaryAsync(buffer.HashCode);
            }
        }

        /// <summary>
        /// Transcation of flushing action.
        /// </summary>
        private class FlushTranscation : IDisposable
        {
            private readonly AsyncBufferWriter _writer;

            public FlushTranscation(AsyncBufferWriter writer)
            {
                _writer = writer;
                // The level is shared by every call on this writer, which is how nested records
                // know they are not the outermost one.
                _writer._flushTranscationLevel++;
            }

            public void Dispose()
            {
                _writer._flushTranscationLevel--;
                // For a composite with two children the level goes 1, 2, 1, 2, 1, 0, so the stream
                // is flushed once, after the parent's hash.
                if (_writer._flushTranscationLevel == 0)
                {
                    _writer.Flush();
                }
            }
        }

        /// <summary>
        /// Starts at 0, meaning no write is in progress.
        /// </summary>
        private int _flushTranscationLevel;
    }
}
