/*
 * Boolean transfer element whose value is written as the single byte BitConverter.GetBytes
 * produces for a bool.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 布尔传输元素。
    /// </summary>
    public class BoolElement : Element<bool>
    {
        public BoolElement(bool value) : base(TransferType.Bool, value) { }

        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }
}
