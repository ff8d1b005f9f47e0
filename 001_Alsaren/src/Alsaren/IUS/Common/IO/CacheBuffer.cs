/*
 * Stores one chunk of data in a shared CacheStream and remembers the chunk's start offset and size
 * so it can be read back later. Each instance holds one reference on the stream, released on
 * Dispose or by the finalizer. This lets CacheStreamManager delete the cache file once no chunk
 * still uses it.
 */
using System;
using System.IO;

namespace Alsaren.IUS.Common.IO
{
    internal class CacheBuffer : IBuffer, IDisposable
    {
        internal Stream Stream => _stream;

        #region Implementation of IBuffer

        /// <summary>
        /// The size of buffer.
        /// </summary>
        public int Size => _size;

        /// <summary>
        /// The hash code of buffer.
        /// </summary>
        public byte[] HashCode { get; }

        /// <summary>
        /// Get raw data from buffer.
        /// </summary>
        /// <returns>Raw data.</returns>
        public byte[] GetBytes()
        {
            var value = new byte[_size];
            // Seeks first because several buffers share the stream's position; a short read raises
            // IOException.
            _stream.Position = _start;
            int realSize = _stream.Read(value, 0, _size);
            if (realSize != _size)
            {
                throw new IOException(string.Format("Get data from stram error, size:{0}, read:{1}", _size, realSize));
            }
            return value;
        }

        #endregion

        public CacheBuffer(CacheStream stream, byte[] data)
        {
            _stream = stream;
            // Records the current position, so the stream must be positioned at its end when each
            // chunk is constructed; chunks are laid out in construction order.
            _start = _stream.Position;
            _size = data.Length;
            _stream.Write(data, 0, _size);
            _stream.Flush();
            // The reference is added only after a successful write, so a failed write leaves the
            // count unchanged.
            _stream.AddReference();
            HashCode = Utilities.MD5.GetHash(data);
        }

        ~CacheBuffer()
        {
            Dispose(false);
        }

        /// <summary>
        /// The _disposed flag releases the reference only once, whether Dispose or the finalizer
        /// runs first.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _stream.RemoveReference();
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool _disposed;

        private readonly long _start;
        private readonly int _size;
        private readonly CacheStream _stream;

        public override string ToString()
        {
            return string.Format("CacheBuffer, Size:{0}", Size);
        }
    }
}
