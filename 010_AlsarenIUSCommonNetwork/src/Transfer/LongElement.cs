/*
 * 64-bit integer transfer element serialized as the 8 bytes BitConverter.GetBytes returns for a
 * long.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    public class LongElement : Element<long>
    {
        public LongElement(long value) : base(TransferType.Long, value) { }

        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }
}
