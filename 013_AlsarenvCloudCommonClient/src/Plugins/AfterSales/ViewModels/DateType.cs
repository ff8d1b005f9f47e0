namespace Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// 时间类型枚举
    /// </summary>
    public enum DateType
    {
        /// <summary>
        /// 未超过24小时
        /// </summary>
        LastInTwentyFourHours,
        /// <summary>
        /// 未超过一周
        /// </summary>
        LastInOneWeek,
        /// <summary>
        /// 未超过一个月
        /// </summary>
        LastInOneMonth,
        /// <summary>
        /// 自定义时间
        /// </summary>
        CustomTimeRange,
        /// <summary>
        /// 所有
        /// </summary>
        All
    }
}
