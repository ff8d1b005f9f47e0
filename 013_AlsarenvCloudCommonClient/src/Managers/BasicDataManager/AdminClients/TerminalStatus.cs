namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// Result of a terminal create or update request.
    /// </summary>
    public enum TerminalStatus
    {
        /// <summary>
        /// 啥事没有
        /// </summary>
        Ok,

        /// <summary>
        /// 已经存在
        /// </summary>
        DuplcatedName,

        /// <summary>
        /// ExccedMaxLimit covers requests over the allowed count.
        /// </summary>
        Unknown,

        ExccedMaxLimit,
    }
}
