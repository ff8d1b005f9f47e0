namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 分享消息参数
    /// </summary>
    public interface IShareMessageParameter
    {
        /// <summary>
        /// 文本消息
        /// </summary>
        string TextMessage { get; }

        /// <summary>
        /// 分享类型
        /// </summary>
        ShareType ShareType { get; }
    }
}
