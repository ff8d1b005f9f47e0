namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    /// <summary>
    /// 终端状态
    /// </summary>
    public enum TerminalStatus
    {
        /// <summary>
        /// 在线
        /// </summary>
        OnLine,

        /// <summary>
        /// 离线
        /// </summary>
        OffLine
    }
}
