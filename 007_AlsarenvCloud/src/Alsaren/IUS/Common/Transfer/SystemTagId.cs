/*
 * Reserved tag ids packed at the very bottom of the int range.
 */
namespace Alsaren.IUS.Common.Transfer
{
    public enum SystemTagId
    {
        SystemTagDummy = -2147483648,
        ResultCode = -2147483548,
        Result = -2147483647,
        /// <summary>
        /// Implicitly -2147483646, and each later member adds one.
        /// </summary>
        TransferMessage,
        TransferTokenId,
        TransferData,
        SequenceMessage,
        SequenceCount,
        SequenceIndex,
        SequenceData,
        EchoToken,
        Echo,
        EchoResult,
    }
}
