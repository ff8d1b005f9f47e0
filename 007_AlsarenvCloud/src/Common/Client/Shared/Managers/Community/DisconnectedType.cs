namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    /// <summary>
    /// 断开连接类型
    /// </summary>
    public enum DisconnectedType
    {
        /// <summary>
        /// 超时
        /// </summary>
        Timeout,

        /// <summary>
        /// 由客户端停止
        /// </summary>
        ByClient,

        /// <summary>
        /// 由服务器停止
        /// </summary>
        ByServer,

        /// <summary>
        /// 被其他终端撤销
        /// </summary>
        CancelledByOther
    }
}
