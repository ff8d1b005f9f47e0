/*
 * 32-bit integer transfer element serialized as 4 bytes from BitConverter.GetBytes, in host byte
 * order.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 整数传输元素。
    /// </summary>
    public class IntegerElement : Element<int>
    {
        public IntegerElement(int value) : base(TransferType.Integer, value) { }

        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }
}
