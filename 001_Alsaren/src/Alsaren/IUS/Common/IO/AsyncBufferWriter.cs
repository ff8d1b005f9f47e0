/*
 * Writes IBuffer values to a stream asynchronously, in the framing the buffer readers parse. A
 * composite is written as type 1, a child count and each child in turn. Any other buffer is
 * written as type 0, a byte length and the data. The buffer's HashCode bytes follow every buffer.
 * A nesting counter makes the stream flush only when the outermost WriteBufferAsync call finishes,
 * not after each child. FileBuffer content is copied in one-megabyte blocks, so the whole file is
 * never held in memory.
 */
using System;
using System.Threading.Tasks;

namespace Alsaren.IUS.Common.IO
{
    public class AsyncBufferWriter
    {
        private const int BlockSize = 1 * 1024 * 1024;

        private readonly System.IO.Stream _stream;
        /// <summary>
        /// Depth of nested WriteBufferAsync calls; the stream is flushed when the depth returns to
        /// zero.
        /// </summary>
        private int _flushTranscationLevel;

        public AsyncBufferWriter(System.IO.Stream stream)
        {
            _stream = stream;
        }

        private async Task WriteIntAsync(int value)
        {
            await WriteBinaryAsync(BitConverter.GetBytes(value)).ConfigureAwait(false);
        }

        private async Task WriteBinaryAsync(byte[] value)
        {
            await _stream.WriteAsync(value, 0, value.Length).ConfigureAwait(false);
        }

        private void Flush()
        {
            _stream.Flush();
        }

        private IDisposable CreateFlushTranscation()
        {
            return new FlushTranscation(this);
        }

        public async Task WriteBufferAsync(IBuffer buffer)
        {
            using (CreateFlushTranscation())
            {
                var compositBuffer = buffer as CompositBuffer;
                if (compositBuffer != null)
                {
                    await WriteIntAsync(1).ConfigureAwait(false);
                    await WriteIntAsync(compositBuffer.Buffers.Length).ConfigureAwait(false);
                    foreach (IBuffer subBuffer in compositBuffer.Buffers)
                    {
                        await WriteBufferAsync(subBuffer).ConfigureAwait(false);
                    }
                }
                else
                {
                    await WriteIntAsync(0).ConfigureAwait(false);
                    // FileBuffer.GetBytes throws, so file content is streamed in blocks instead.
                    var fileBuffer = buffer as FileBuffer;
                    if (fileBuffer != null)
                    {
                        int remainSize = fileBuffer.Size;
                        // For example, a 2.5 MB file gives blockCount 2: full 1 MB blocks at
                        // offsets 0 and 1 MB, then a 0.5 MB tail at offset 2 MB.
                        int blockCount = remainSize / BlockSize;
                        await WriteIntAsync(remainSize).ConfigureAwait(false);
                        for (int index = 0; index < blockCount; index++)
                        {
                            byte[] block = fileBuffer.ReadBytes(BlockSize * index, BlockSize);
                            await WriteBinaryAsync(block).ConfigureAwait(false);
                            remainSize -= BlockSize;
                        }
                        if (remainSize > 0)
                        {
                            byte[] block = fileBuffer.ReadBytes(BlockSize * blockCount, remainSize);
                            await WriteBinaryAsync(block).ConfigureAwait(false);
                        }
                    }
                    else
                    {
                        byte[] data = buffer.GetBytes();
                        // The reader trusts the length prefix, so a length that disagrees with
                        // Size would leave it out of step with the stream.
                        if (data.Length != buffer.Size)
                        {
                            throw new InvalidOperationException("Buffer data length and size are not matched.");
                        }
                        await WriteIntAsync(data.Length).ConfigureAwait(false);
                        await WriteBinaryAsync(data).ConfigureAwait(false);
                    }
                }
                // The hash goes after the payload because the reader checks it only after
                // rebuilding the buffer.
                await WriteBinaryAsync(buffer.HashCode);
            }
        }

        /// <summary>
        /// Disposable scope that raises the writer's nesting level when created and flushes the
        /// stream when the last scope closes. A composite with two children reaches level 2 while
        /// each child is written and flushes only when the level drops back to 0. Because using
        /// disposes even when an exception escapes, a failed write still flushes whatever was
        /// written.
        /// </summary>
        private class FlushTranscation : IDisposable
        {
            private readonly AsyncBufferWriter _writer;

            public FlushTranscation(AsyncBufferWriter writer)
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
