/*
 * Transferable value that reports its TransferType and gives its content as a buffer.
 */
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    public interface IElement
    {
        TransferType TransferType { get; }
        IBuffer GetBuffer();
    }
}
