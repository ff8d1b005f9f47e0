/*
 * Wraps the stream and file path of an IoCache and forwards all Stream operations to it, while
 * adding a reference count that owners raise and lower. Every change of the count raises
 * ReferenceCountChanged, which CacheStreamManager listens to in order to decide when to dispose.
 * Disposing closes the inner stream and deletes the backing cache file.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.IO
{
    internal class CacheStream : Stream
    {
        private readonly Stream _stream;
        private bool _disposed;

        public string CacheFile { get; }

        /// <summary>
        /// Raised by CacheBuffer construction and lowered by its disposal; it is never checked
        /// against zero here, only by listeners.
        /// </summary>
        public int ReferenceCount { get; private set; }

        /// <summary>
        /// Fires after every increment and decrement, including on a finalizer thread when a
        /// CacheBuffer is finalized.
        /// </summary>
        public event EventHandler ReferenceCountChanged;

        public override bool CanRead => _stream.CanRead;

        public override bool CanSeek => _stream.CanSeek;

        public override bool CanWrite => _stream.CanWrite;

        public override long Length => _stream.Length;

        public override long Position
        {
            get => _stream.Position;
            set => _stream.Position = value;
        }

        /// <summary>
        /// Shares the IoCache's stream instead of opening a new one, so disposing this wrapper
        /// closes that stream.
        /// </summary>
        public CacheStream(IoCache cache)
        {
            CacheFile = cache.CacheFile;
            _stream = cache.Stream;
        }

        /// <summary>
        /// Each call must be matched by one RemoveReference for the count to reach zero.
        /// </summary>
        public void AddReference()
        {
            ReferenceCount++;
            OnReferenceCountChanged();
        }

        public void RemoveReference()
        {
            // The count may go to zero or below; listeners decide what that means.
            ReferenceCount--;
            OnReferenceCountChanged();
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _stream.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _stream.Write(buffer, offset, count);
        }

        protected virtual void OnReferenceCountChanged()
        {
            ReferenceCountChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs its cleanup at most once. It does not look at ReferenceCount, so disposing while
        /// CacheBuffers still refer to the stream makes their later reads fail.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _stream.Dispose();
                if (File.Exists(CacheFile))
                {
                    // Attributes are reset to Normal first because File.Delete fails on a
                    // read-only file.
                    File.SetAttributes(CacheFile, FileAttributes.Normal);
                    try
                    {
                        File.Delete(CacheFile);
                    }
                    catch (Exception e)
                    {
                        // A failed delete is logged and swallowed, so Dispose does not throw for
                        // it.
                        Logger.WriteLineError($@"Delete cache error{e}");
                    }
                }
            }

            _disposed = true;
        }
    }
}
