namespace Alsaren.IUS.Common.Transfer
{
    class ResultCodes
    {
        /// <summary>
        /// This is the only result code defined here, and ResultMessage carries it under the
        /// ResultCode tag.
        /// </summary>
        public const int Ok = 0;

    }

    /// <summary>
    /// Result codes that Leaf sends by itself (the default reply when no handler answered).
    /// </summary>
    static class ErrorCode
    {
        public const int Success = ResultCodes.Ok;
    }
}
