/*
 * Data holder for one log record: id, time, owner, level and message text.
 */
namespace Alsaren.IUS.Common.Log
{
    using System;
    using Alsaren.IUS.Common.Utilities;

    /// <summary>
    /// 表示日志的实体信息
    /// </summary>
    public class LogEntity
    {
        #region 属性

        /// <summary>
        /// 获取日志的记录ID号。
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 获取日志的记录时间。
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// 获取日志的所有者。
        /// </summary>
        public string Owner { get; set; }

        /// <summary>
        /// 获取日志的等级。
        /// </summary>
        public LogLevel Level { get; set; }

        /// <summary>
        /// 获取日志的记录信息。
        /// </summary>
        public string Message { get; set; }

        #endregion //End of 属性

        #region 构造

        public LogEntity()
        {

        }

        public LogEntity(DateTime time, LogLevel level, string message)
        {
            // Only this constructor assigns an Id, generated by IdHelper. The parameterless one
            // leaves Id and Message null and Time at default(DateTime), and neither constructor
            // sets Owner.
            this.Id = IdHelper.Generate<string>();
            this.Time = time;
            this.Level = level;
            this.Message = message;
        }
        #endregion //End of 构造
    }
}
