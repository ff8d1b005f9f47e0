/*
 * Single-precision transfer element serialized as the 4 bytes from BitConverter.GetBytes, in host
 * byte order.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{

    /// <summary>
    /// 单精度浮点数传输元素。
    /// </summary>
    public class FloatElement : Element<float>
    {
        public FloatElement(float value) : base(TransferType.Float, value) { }

        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }
}
