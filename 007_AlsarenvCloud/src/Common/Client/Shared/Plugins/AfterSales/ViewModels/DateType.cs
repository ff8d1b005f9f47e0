namespace Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels
{
    /// <summary>
    /// Time filter for after-sales lists. When CustomTimeRange is chosen, a separate start and end
    /// must be supplied, and All applies no time limit.
    /// </summary>
    public enum DateType
    {
        /// <summary>
        /// 最近 24 小时
        /// </summary>
        LastInTwentyFourHours,

        /// <summary>
        /// 最近 一周
        /// </summary>
        LastInOneWeek,

        /// <summary>
        /// 最近 一个月
        /// </summary>
        LastInOneMonth,

        /// <summary>
        /// 自定义时间
        /// </summary>
        CustomTimeRange,

        /// <summary>
        /// 所有
        /// </summary>
        All,
    }
}
