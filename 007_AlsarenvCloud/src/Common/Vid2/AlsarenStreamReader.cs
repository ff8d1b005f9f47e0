/*
 * Decodes the primitive values that the serializers write, advancing the shared stream by each
 * value's size. Variable-length values carry a 4-byte count in front, which CheckSize validates
 * before any buffer is allocated.
 */
using System;
using System.Text;
using System.IO;

namespace Alsaren.vCloud.Common.Vid2
{
    /// <summary>
    /// Reads the little-endian primitives written by AlsarenStreamWriter in the same order; it has
    /// no framing of its own.
    /// </summary>
    internal class AlsarenStreamReader
    {
        private readonly Stream _stream;

        public AlsarenStreamReader(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// The prefix is a byte count, not a character count: "ab" has a prefix of 4 followed by
        /// four UTF-16 bytes.
        /// </summary>
        public string ReadString()
        {
            var size = ReadInt();
            CheckSize(size);
            var bytes = new byte[size];
            _stream.Read(bytes, 0, size);
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

        public int ReadInt()
        {
            var bytes = new byte[4];
            _stream.Read(bytes, 0, 4);
            return BitConverter.ToInt32(bytes, 0);
        }

        public short ReadShort()
        {
            var bytes = new byte[2];
            _stream.Read(bytes, 0, 2);
            return BitConverter.ToInt16(bytes, 0);
        }

        public long ReadLong()
        {
            var bytes = new byte[8];
            _stream.Read(bytes, 0, 8);
            return BitConverter.ToInt64(bytes, 0);
        }
        public float ReadFloat()
        {
            var bytes = new byte[4];
            _stream.Read(bytes, 0, 4);
            return BitConverter.ToSingle(bytes, 0);
        }
        public double ReadDouble()
        {
            var bytes = new byte[8];
            _stream.Read(bytes, 0, 8);
            return BitConverter.ToDouble(bytes, 0);
        }
        public bool ReadBool()
        {
            var bytes = new byte[1];
            _stream.Read(bytes, 0, 1);
            return BitConverter.ToBoolean(bytes, 0);
        }

        /// <summary>
        /// Reads one byte with no length prefix, matching WriteByte, which the serializers use for
        /// counts and enum values.
        /// </summary>
        public byte ReadByte()
        {
            return (byte) _stream.ReadByte();
        }

        public byte[] ReadBytes()
        {
            var size = ReadInt();
            CheckSize(size);
            var bytes = new byte[size];
            _stream.Read(bytes, 0, size);
            return bytes;
        }

        /// <summary>
        /// Negative sizes are always rejected; the upper bound is only checked on seekable streams,
        /// where it stops a corrupted count from allocating more than the bytes that remain.
        /// </summary>
        private void CheckSize(int size)
        {
            if (size < 0 || (_stream.CanSeek && size > _stream.Length - _stream.Position))
            {
                throw new InvalidDataException("Invalid length in VID data.");
            }
        }

        /// <summary>
        /// The block's prefix counts bytes, so 24 bytes give three longs; BlockCopy copies the raw
        /// bytes, which are interpreted in machine byte order.
        /// </summary>
        public long[] ReadLongs()
        {
            var rawBytes = ReadBytes();
            var result = new long[rawBytes.Length / 8];
            Buffer.BlockCopy(rawBytes, 0, result, 0, rawBytes.Length);
            return result;
        }
    }
}
