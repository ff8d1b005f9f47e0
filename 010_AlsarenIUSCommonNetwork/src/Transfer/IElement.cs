/*
 * Transferable element that reports its value type and yields its buffer.
 */
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    public interface IElement
    {
        TransferType TransferType { get; }
        IBuffer GetBuffer();
    }
}
