/*
 * Encodes primitives for the serializers in the order they are called, with no framing of its own;
 * AlsarenStreamReader must read them back in the same order and sizes. Strings, byte arrays and
 * long arrays get a 4-byte length prefix, and other values are written at fixed sizes.
 */
using System;
using System.IO;
using System.Text;

namespace Alsaren.vCloud.Common.Vid2
{
    internal class AlsarenStreamWriter
    {
        private readonly Stream _stream;

        public AlsarenStreamWriter(Stream stream)
        {
            _stream = stream;
        }

        public void WriteString(string value)
        {
            var bytes = Encoding.Unicode.GetBytes(value);
            WriteInt(bytes.Length);
            _stream.Write(bytes, 0, bytes.Length);
        }

        public void WriteInt(int value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public void WriteShort(short value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 2);
        }

        public void WriteLong(long value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 8);
        }

        public void WriteFloat(float value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public void WriteDouble(double value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 8);
        }

        /// <summary>
        /// Writes exactly one byte, which ReadBool reads back.
        /// </summary>
        public void WriteBool(bool value)
        {
            _stream.Write(BitConverter.GetBytes(value), 0, 1);
        }

        public void WriteByte(byte value)
        {
            _stream.WriteByte(value);
        }

        public void WriteBytes(byte[] value)
        {
            WriteInt(value.Length);
            _stream.Write(value, 0, value.Length);
        }

        /// <summary>
        /// The block is a 4-byte prefix plus 8 bytes per value, the size that
        /// AlsarenImageData.Close adds when it shifts frame offsets past the table.
        /// </summary>
        public void WriteLongs(long[] value)
        {
            var bytes = new byte[value.Length * 8];
            Buffer.BlockCopy(value, 0, bytes, 0, bytes.Length);
            WriteBytes(bytes);
        }
    }
}
