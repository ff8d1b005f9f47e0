/*
 * Immutable log entry: owner, time, level and message are set once in the constructor and exposed
 * through get-only properties. Nothing is validated, so any value, including null strings, is kept
 * as given.
 */
using System;

namespace Alsaren.IUS.Common.Log
{
    //保存日志消息和日志消息的状态
    public class LogMessage
    {
        /// <summary>
        /// Gets log message owner.
        /// </summary>
        public string Owner { get; }

        /// <summary>
        /// Gets logging time.
        /// </summary>
        public DateTime Time { get; }

        /// <summary>
        /// Gets logging level.
        /// </summary>
        public LogLevel Level { get; }

        /// <summary>
        /// Gets logging message.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Create a new instance of LogMessage.
        /// </summary>
        /// <param name="owner">Log message owner.</param>
        /// <param name="time">Logging time.</param>
        /// <param name="level">Logging level.</param>
        /// <param name="message">Logging message.</param>
        public LogMessage(string owner, DateTime time, LogLevel level, string message)
        {
            // Every value is stored exactly as passed in.
            Owner = owner;
            Time = time;
            Level = level;
            Message = message;
        }
    }
}
