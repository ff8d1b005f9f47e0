/*
 * Holds a byte array in memory as an IBuffer, hashing it once at construction with the MD5 helper.
 * GetBytes hands out copies, so callers cannot alter the stored data through it.
 */
using System;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.IO
{
    /// <summary>
    /// Memory buffer base binary data.
    /// </summary>
    public class ByteBuffer : IBuffer
    {
        /// <summary>
        /// Actual data storage.
        /// </summary>
        private readonly byte[] _data;

        /// <summary>
        /// Gets data size.
        /// </summary>
        public int Size => _data.Length;

        /// <summary>
        /// Gets hash code.
        /// </summary>
        public byte[] HashCode { get; }
        /// <summary>
        /// Create a new instance of ByteBuffer.
        /// </summary>
        /// <param name="data">Data in buffer.</param>
        public ByteBuffer(byte[] data)
        {
            // Stores the caller's array itself, not a copy. Changing that array afterward would
            // leave HashCode describing the old contents.
            _data = data ?? throw new ArgumentNullException(nameof(data));
            // Computed once here, so reading HashCode later does no hashing work.
            HashCode = MD5.GetHash(_data);
        }

        public byte[] GetBytes()
        {
            // Returns a fresh copy on every call, so edits to the result never reach _data.
            var data = new byte[Size];
            Array.Copy(_data, 0, data, 0, Size);
            return data;
        }

        public override string ToString()
        {
            return $"ByteBuffer, Size:{Size}";
        }
    }
}
