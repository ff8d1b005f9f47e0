/*
 * Names the system tags. Their implicit values, 0 to 13, become the numeric tag ids, so reordering
 * the members changes those ids.
 */
namespace Alsaren.IUS.Common.Network.Transfer
{
    public enum SystemTagId
    {
        Result,
        ResultCode,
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
        Version,
        AccountBaseId
    }
}
