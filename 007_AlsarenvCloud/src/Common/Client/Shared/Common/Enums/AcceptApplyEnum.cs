namespace Alsaren.vCloud.Common.Client.Shared.Common.Enums
{
    /// <summary>
    /// 回复请求返回结果
    /// </summary>
    public enum AcceptApplyEnum
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,
        /// <summary>
        /// 失败
        /// </summary>
        Failed,
        /// <summary>
        /// 错误
        /// </summary>
        Error,
    }
}
