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
}
