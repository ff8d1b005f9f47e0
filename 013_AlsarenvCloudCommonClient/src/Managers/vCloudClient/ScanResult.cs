namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Outcome of a scan. Unknow is zero, so it is the default value of an unset result.
    /// </summary>
    public enum ScanResult
    {
        /// <summary>
        /// 无效
        /// </summary>
        Unknow,
        /// <summary>
        /// 扫描成功
        /// </summary>
        Success,

        /// <summary>
        /// 角色类型错误
        /// </summary>
        WrongRoleType,
        // Names Mobile's views use.
        LackRight = WrongRoleType,
    }
}
