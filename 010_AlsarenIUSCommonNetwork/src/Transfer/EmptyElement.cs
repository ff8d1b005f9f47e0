/*
 * Element with no value: Value is null and the value buffer holds zero bytes, so only the type
 * code travels.
 */
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 空传输元素。
    /// </summary>
    public class EmptyElement : Element<object>
    {
        public EmptyElement() : base(TransferType.Empty, null) { }

        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(new byte[0]);
        }
    }
}
