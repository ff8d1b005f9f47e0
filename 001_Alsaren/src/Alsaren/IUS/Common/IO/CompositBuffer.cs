/*
 * Groups child buffers into one IBuffer. Its size is the sum of the children's sizes, and its hash
 * is taken over the children's hashes in order. The hash therefore depends on child order and
 * needs no payload bytes. GetBytes always throws, so writers walk Buffers instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.IUS.Common.IO
{
    public class CompositBuffer : IBuffer
    {
        private readonly IList<IBuffer> _buffers = new List<IBuffer>();

        /// <summary>
        /// Builds a new array on each access, so callers get a snapshot.
        /// </summary>
        public IBuffer[] Buffers => _buffers.ToArray();

        #region Implementation of IBuffer

        /// <summary>
        /// The size of buffer.
        /// </summary>
        public int Size => _buffers.Sum(x => x.Size);

        /// <summary>
        /// The hash code of buffer.
        /// </summary>
        public virtual byte[] HashCode
        {
            get
            {
                // For children A then B, the bytes hashed are A's hash followed by B's hash.
                using (var stream = new System.IO.MemoryStream())
                {
                    foreach (IBuffer buffer in Buffers)
                    {
                        byte[] subHashCode = buffer.HashCode;
                        stream.Write(subHashCode, 0, subHashCode.Length);
                    }
                    return Utilities.MD5.GetHash(stream.ToArray());
                }
            }
        }

        public virtual void Add(IBuffer buffer)
        {
            _buffers.Add(buffer);
        }

        /// <summary>
        /// Get raw data from buffer.
        /// </summary>
        /// <returns>Raw data.</returns>
        public byte[] GetBytes()
        {
            throw new InvalidOperationException("Do not call this API, this could casue memory issue.");
        }

        #endregion

        public override string ToString()
        {
            return string.Format("CompositBuffer, Count:{0} Size:{1}", _buffers.Count, Size);
        }
    }
}
