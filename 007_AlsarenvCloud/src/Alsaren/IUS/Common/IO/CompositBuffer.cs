/*
 * Groups child buffers into one IBuffer whose size is the sum of the children and whose hash is
 * the MD5 helper's hash of the children's hashes in insertion order. It never flattens its data;
 * writers walk Buffers instead of calling GetBytes. CompositCacheBuffer narrows this to
 * CacheBuffer chunks of a single cache stream and hashes that stream instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.IO
{
    /// <summary>
    /// Composited memory buffer base binary data.
    /// </summary>
    public class CompositBuffer : IBuffer
    {
        /// <summary>
        /// Actual buffer storage.
        /// </summary>
        private readonly IList<IBuffer> _buffers = new List<IBuffer>();

        /// <summary>
        /// Returns a new array on every read, a snapshot that later Add calls do not change.
        /// </summary>
        public IBuffer[] Buffers => _buffers.ToArray();

        /// <summary>
        /// Gets data size.
        /// </summary>
        public int Size => _buffers.Sum(x => x.Size);

        /// <summary>
        /// Gets data hash code.
        /// </summary>
        public virtual byte[] HashCode
        {
            // Recomputed on each access by concatenating child hashes, so child order matters. Two
            // 16-byte child hashes give a 32-byte input to hash.
            get
            {
                //整体Buffer的哈希值是先把所有子Buffer的哈希值写入一个流中，将整个流的MD5值计算出来作为整体Buffer的哈希值
                using (var stream = new MemoryStream())
                {
                    // Iterates Buffers, which copies the list once per hash computation.
                    foreach (IBuffer buffer in Buffers)
                    {
                        byte[] data = buffer.HashCode;
                        stream.Write(data, 0, data.Length);
                    }

                    return MD5.GetHash(stream.ToArray());
                }
            }
        }

        public virtual void Add(IBuffer buffer)
        {
            _buffers.Add(buffer);
        }

        /// <summary>
        /// Always throws; the writers never reach this because composites take their own branch.
        /// </summary>
        public byte[] GetBytes()
        {
            throw new System.InvalidOperationException("Do not call this API, this could casue memory issue.");
        }

        public override string ToString()
        {
            return $"CompositBuffer, Count:{_buffers.Count} Size:{Size}";
        }
    }

    /// <summary>
    /// The children are chunks of one cache file, so the hash is taken from that file's stream
    /// rather than from the chunk hashes.
    /// </summary>
    public class CompositCacheBuffer : CompositBuffer
    {
        private readonly Stream _cacheStream;
        /// <summary>
        /// Recomputed from the cache stream on every access, which reads through the whole cached
        /// file.
        /// </summary>
        public override byte[] HashCode => MD5.GetHash(_cacheStream);

        public CompositCacheBuffer(Stream cacheStream)
        {
            _cacheStream = cacheStream;
        }
        /// <summary>
        /// 添加一个CacheBuffer格式的缓存
        /// </summary>
        /// <param name="buffer"></param>
        public override void Add(IBuffer buffer)
        {

            // Rejects anything that is not a CacheBuffer, so every child is known to live in a
            // cache stream.
            if (!(buffer is CacheBuffer cache))
            {
                throw new InvalidDataException($"Only CacheBuffer can added into CompositCacheBuffer, current is {buffer}.");
            }

            // Compares stream instances by reference; a chunk from another cache file is refused.
            if (cache.Stream != _cacheStream)
            {
                throw new InvalidDataException("CacheBuffer's stream is not matched.");
            }

            base.Add(buffer);
        }
    }
}
