/*
 * Composite whose children must all be CacheBuffer chunks in the same cache stream. Its hash is
 * computed from that whole stream rather than from the children's hashes.
 */
using System;
using System.IO;

namespace Alsaren.IUS.Common.IO
{
    public class CompositCacheBuffer : CompositBuffer
    {
        private readonly System.IO.Stream _cacheStream;

        public override byte[] HashCode
        {
            // Unlike the base class, this hashes the stream content, so it reflects everything
            // written to the cache stream, not just the chunk list.
            get { return Utilities.MD5.GetHash(_cacheStream); }
        }

        public CompositCacheBuffer(System.IO.Stream cacheStream)
        {
            _cacheStream = cacheStream;
        }

        #region Overrides of CompositBuffer

        public override void Add(IBuffer buffer)
        {
            var cacheBuffer = buffer as CacheBuffer;
            if (!(buffer is CacheBuffer))
            {
                throw new InvalidDataException(string.Format("Only CacheBuffer can added into CompositCacheBuffer, current is {0}.", buffer));
            }
            // Rejects chunks that were written to a different cache stream.
            if (cacheBuffer.Stream != _cacheStream)
            {
                throw new InvalidDataException("CacheBuffer's stream is not matched.");
            }
            base.Add(buffer);
        }

        #endregion
    }
}
