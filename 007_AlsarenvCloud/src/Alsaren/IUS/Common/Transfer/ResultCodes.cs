namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 自定义返回值代码
    /// </summary>
    internal class ResultCodes
    {
        /// <summary>
        /// 请求或执行ok
        /// </summary>
        public const int Ok = 0;
    }
}
