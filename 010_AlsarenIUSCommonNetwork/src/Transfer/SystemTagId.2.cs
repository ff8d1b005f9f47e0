namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// System tags count up from int.MinValue (-2147483648): Result is MinValue+1, and so on up to
    /// AccountBaseId at MinValue+13, while ResultCode sits apart at MinValue+100. A new tag needs a
    /// value none of these uses.
    /// </summary>
    public enum SystemTagId
    {
        // Special tag used when there's no real tag (for example when
        // we are inserting the final version of an element).
        SystemTagDummy = int.MinValue,

        // The result code of a DA request
        ResultCode = -2147483548,

        // The status of a DA request
        Result = -2147483647,

        // Transfer Block message Id
        TransferMessage = -2147483646,

        // Transfer Block message token
        TransferTokenId = -2147483645,

        // Transfer Block message data element
        TransferData = -2147483644,

        // Sequence Block message Id
        SequenceMessage = -2147483643,

        // Sequence ç¸½æ•¸
        SequenceCount = -2147483642,

        // Sequence åºè™Ÿ
        SequenceIndex = -2147483641,

        // Sequence Data
        SequenceData = -2147483640,

        // System Echo Message Token
        EchoToken = -2147483639,

        // System Echo Message Id
        Echo = -2147483638,

        // System Echo Message Result
        EchoResult = -2147483637,

        // Protocol Version
        Version = -2147483636,

        // Link Module Account BaseId
        AccountBaseId = -2147483635,
    }
}
