/*
 * Error result that can encrypt its description element and clone, optionally versioned.
 */
namespace Alsaren.IUS.Common.Transfer
{
    public interface IErrorResultMessage
    {
        void EncryptDescElement();
        Message Clone(int version = 0);
    }
}
