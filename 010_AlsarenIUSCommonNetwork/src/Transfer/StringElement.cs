/*
 * String transfer element encoded as UTF-8 bytes with no length prefix or terminator.
 */
using System.Text;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{

    /// <summary>
    /// 字符串传输元素。
    /// </summary>
    public class StringElement : Element<string>
    {
        public StringElement(string value) : base(TransferType.String, value)
        {
        }

        protected override IBuffer GetValueBuffer()
        {
            // A null Value is replaced in place, so after serializing, Value reads as empty rather
            // than null.
            if (Value == null)
            {
                Value = string.Empty;
            }

            return new ByteBuffer(Encoding.UTF8.GetBytes(Value));
        }
    }
}
