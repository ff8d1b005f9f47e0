/*
 * Defines the transfer element contract and its generic base. Element<T>.GetBuffer builds a
 * two-part CompositBuffer: the TransferType as a 4-byte integer, then whatever the subclass's
 * GetValueBuffer returns. Message.CreateElement reads this layout back.
 */
using System;
using System.Text;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    // Interface for element class.
    public interface IElement
    {
        TransferType TransferType { get; }

        /// <summary>
        /// 获取缓存数据。
        /// </summary>
        /// <returns> 缓存数据. </returns>
        IBuffer GetBuffer();
    }

    /// <summary>
    /// Element泛型抽象类。
    /// </summary>
    /// <typeparam name="T"> 泛型类型. </typeparam>
    public abstract class Element<T> : IElement
    {
        public T Value { get; set; }

        protected Element(TransferType transferType, T value)
        {
            TransferType = transferType;
            Value = value;
        }

        public TransferType TransferType { get; }

        public IBuffer GetBuffer()
        {
            var buffer = new CompositBuffer();
            // The type code goes first so a reader can choose the decoder before touching the
            // value bytes; e.g. IntegerElement(5) yields [type code][05 00 00 00] on a
            // little-endian host.
            buffer.Add(new ByteBuffer(BitConverter.GetBytes((int)TransferType)));
            buffer.Add(GetValueBuffer());
            return buffer;
        }

        protected abstract IBuffer GetValueBuffer();

        public override string ToString()
        {
            return string.Format("<Element type=\"{0}\" value=\"{1}\"/>", TransferType, Value);
        }
    }
}
