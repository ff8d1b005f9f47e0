/*
 * Double-precision transfer element whose value buffer is the 8 bytes from BitConverter.GetBytes,
 * in the host's byte order.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{

    /// <summary>
    /// 双精度浮点数传输元素。
    /// </summary>
    public class DoubleElement : Element<double>
    {
        public DoubleElement(double value)
            : base(TransferType.Double , value)
        {         
        }

        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(Value));           
        }
    }
}
