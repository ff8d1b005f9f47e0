namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// Result of an organization create or update request.
    /// </summary>
    public enum OrganizationStatus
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
        /// Any failure other than a duplicate name.
        /// </summary>
        Unknown,
    }
}
