namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// The result codes.
    /// </summary>
    public class ResultCodes
    {
        /// <summary>
        /// The result code was Ok.
        /// </summary>
        public const int Ok = 0;
    }
}
