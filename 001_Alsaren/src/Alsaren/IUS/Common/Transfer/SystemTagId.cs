using System;

namespace Alsaren.IUS.Common.Transfer
{
    public enum SystemTagId
    {
        /// <summary>
        /// System tags start at Int32.MinValue so they stay clear of ordinary tag ids.
        /// </summary>
        SystemTagDummy = Int32.MinValue,
        ResultCode = SystemTagDummy + 100,
        /// <summary>
        /// Later values count up from here, so EchoResult is MinValue + 11 and stays below
        /// ResultCode at MinValue + 100.
        /// </summary>
        Result = SystemTagDummy + 1,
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
        // Skips the value MinValue + 12 (the protocol Version tag of the newer network generation).
        AccountBaseId = SystemTagDummy + 13
    }
}
