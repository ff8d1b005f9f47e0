/*
 * Binary transfer element; the wrapped IBuffer is returned as the value buffer itself, without
 * copying.
 */
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{

    /// <summary>
    /// 二进制流传输元素。
    /// </summary>
    public class BufferElement : Element<IBuffer>
    {
        public BufferElement(IBuffer value) : base(TransferType.Binary, value) { }

        protected override IBuffer GetValueBuffer()
        {
            return Value;
        }
    }
}
