/*
 * One chunk of a larger payload stored in a shared CacheStream file rather than in memory. The
 * constructor appends the chunk at the stream's current position, remembers where it started, and
 * takes a reference on the stream. Disposing it, or finalizing it if it is never disposed, gives
 * that reference back, which lets CacheStreamManager delete the file once no chunk needs it.
 */
using System;
using System.IO;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.IO
{
    /// <summary>
    /// File cache buffer.
    /// </summary>
    internal class CacheBuffer : IBuffer, IDisposable
    {
        private bool _disposed;
        private readonly long _start;
        private readonly int _size;
        private readonly CacheStream _stream;

        internal Stream Stream => _stream;

        /// <summary>
        /// Gets data size in cache.
        /// </summary>
        public int Size => _size;

        /// <summary>
        /// Gets data hash code in cache.
        /// </summary>
        public byte[] HashCode { get; }

        /// <summary>
        /// The chunk is written at the stream's current Position, so chunks built one after another
        /// land back to back. The data is flushed before the reference is counted.
        /// </summary>
        public CacheBuffer(CacheStream stream, byte[] data)
        {
            _stream = stream;
            _start = _stream.Position;
            _size = data.Length;
            _stream.Write(data, 0, _size);
            _stream.Flush();
            // Each live CacheBuffer accounts for exactly one reference, released once in
            // Dispose(bool).
            _stream.AddReference();
            HashCode = MD5.GetHash(data);
        }

        /// <summary>
        /// Releases the reference even when Dispose is never called, so the cache file can still be
        /// removed.
        /// </summary>
        ~CacheBuffer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Seeks the shared stream to this chunk's start, which moves Position; a CacheBuffer
        /// constructed afterward writes from wherever this read stops.
        /// </summary>
        public byte[] GetBytes()
        {
            var data = new byte[_size];
            _stream.Position = _start;
            int length = _stream.Read(data, 0, _size);
            // Only one Read call is made, so a short read is reported as IOException rather than
            // retried.
            if (length != _size)
            {
                throw new IOException($"Get data from stram error, size:{_size}, read:{length}");
            }

            return data;
        }
        protected void Dispose(bool disposing)
        {
            // The _disposed flag keeps repeated Dispose calls, or Dispose followed by
            // finalization, from releasing the reference twice.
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

        public override string ToString()
        {
            return $"CacheBuffer, Size:{Size}";
        }
    }
}
