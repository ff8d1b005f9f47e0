namespace Alsaren.vCloud.Common.Client.Managers
{
    /// <summary>
    /// Online state of a terminal as shown in menus.
    /// </summary>
    public enum TerminalStatus
    {
        /// <summary>
        /// 启动
        /// </summary>
        OnLine,

        /// <summary>
        /// 失联
        /// </summary>
        OffLine,
        // Members the client logic (013) uses.
        OK,
        Online,
        Unknown,
    }
}
