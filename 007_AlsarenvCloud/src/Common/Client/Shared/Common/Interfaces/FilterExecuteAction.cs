namespace Alsaren.vCloud.Common.Client.Shared.Common.Interfaces
{
    /// <summary>
    /// 搜索条件类型
    /// </summary>
    public enum FilterExecuteAction
    {
        /// <summary>
        /// 搜索最新记录
        /// </summary>
        SearchLatestRecords,

        /// <summary>
        /// 搜索更多记录
        /// </summary>
        SearchMoreRecords
    }
}
