/*
 * Wraps an in-memory byte array as an IBuffer and computes its hash once, at construction.
 */
using System;

namespace Alsaren.IUS.Common.IO
{
    public class ByteBuffer : IBuffer
    {
        #region Implementation of IBuffer

        /// <summary>
        /// The size of buffer.
        /// </summary>
        public int Size => _data.Length;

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
            var value = new byte[Size];
            // Returns a copy, so callers cannot alter the stored bytes the hash was taken from.
            Array.Copy(_data, 0, value, 0, Size);
            return value;
        }

        #endregion

        public ByteBuffer(byte[] data)
        {
            // The array is kept by reference and hashed now, so the caller must not change it
            // afterwards.
            _data = data ?? throw new ArgumentNullException(nameof(data));
            HashCode = Utilities.MD5.GetHash(_data);
        }

        private readonly byte[] _data;

        public override string ToString()
        {
            return string.Format("ByteBuffer, Size:{0}", Size);
        }
    }
}
