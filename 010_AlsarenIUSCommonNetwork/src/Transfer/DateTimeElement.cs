/*
 * Date-time transfer element serialized as the 8 bytes of Value.Ticks in host byte order via
 * BitConverter.
 */
using System;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{

    /// <summary>
    /// 日期时间传输元素。
    /// </summary>
    public class DateTimeElement : Element<DateTime>
    {
        public DateTimeElement(DateTime value) : base(TransferType.DateTime, value) { }

        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(Value.Ticks));
        }
    }
}
