using System;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    /// <summary>
    /// Shared format strings so dates are written and parsed the same way everywhere; "HH" is the
    /// 24-hour clock, so 14:05 stays "14:05".
    /// </summary>
    public class DateTimeHelper
    {
        /// <summary>
        /// 日期格式
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd"; // DateTime + DateFormat 统一格式
        /// <summary>
        /// 日期 时分格式
        /// </summary>
        public const string DateHourMinuteFormat = "yyyy-MM-dd HH:mm"; // DateTime + DateHourMinFormat 统一格式
        /// <summary>
        /// 日期 时分秒格式
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss"; // DateTime + DateTimeFormat 统一
    }
}
