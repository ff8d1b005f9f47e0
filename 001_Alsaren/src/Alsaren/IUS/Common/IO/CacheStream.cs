/*
 * Wraps a cache file stream, passing every Stream operation through to it. It also keeps a
 * reference count and raises ReferenceCountChanged on every change. Disposing closes the inner
 * stream and deletes the cache file, logging the error instead of throwing if the delete fails.
 * CacheStreamManager listens to the event and disposes the stream when the count drops to zero,
 * which is how the file is removed after the last CacheBuffer goes away.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.IO
{
    internal class CacheStream : Stream
    {
        #region Overrides of Stream

        public override bool CanRead => _stream.CanRead;

        public override bool CanSeek => _stream.CanSeek;

        public override bool CanWrite => _stream.CanWrite;

        public override long Length => _stream.Length;

        public override long Position
        {
            get { return _stream.Position; }
            set { _stream.Position = value; }
        }

        #endregion

        public string CacheFile { get; }

        public CacheStream(IoCache cache)
        {
            CacheFile = cache.CacheFile;
            _stream = cache.Stream;
        }

        public void AddReference()
        {
            ReferenceCount++;
            OnReferenceCountChanged();
        }

        public void RemoveReference()
        {
            ReferenceCount--;
            OnReferenceCountChanged();
        }

        private readonly Stream _stream;

        /// <summary>
        /// Starts at zero and changes by one on each AddReference or RemoveReference call.
        /// </summary>
        public int ReferenceCount
        {
            get;
            private set;
        }

        public event EventHandler ReferenceCountChanged;

        #region Overrides of Stream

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

        #endregion

        protected virtual void OnReferenceCountChanged()
        {
            ReferenceCountChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the first call does any work; later calls just set the flag again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _stream.Dispose();
                if (File.Exists(CacheFile))
                {
                    // Clearing the attributes first lets File.Delete succeed on a file marked
                    // read-only.
                    File.SetAttributes(CacheFile, FileAttributes.Normal);
                    try
                    {
                        File.Delete(CacheFile);
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError(string.Format("Delete cache error{0}", ex));
                    }
                }
            }
            _disposed = true;
        }

        private bool _disposed;
    }
}
