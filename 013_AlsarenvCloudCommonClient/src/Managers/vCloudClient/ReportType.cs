namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// 报告类型
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// 本地报告
        /// </summary>
        LocalReport,
        /// <summary>
        /// 云报告
        /// </summary>
        RemoteReport,
    }
}
