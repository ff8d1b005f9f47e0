/*
 * Mutable record for one log entry with id, time, owner, level and message.
 */
using System;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Log
{
    // Log entity for saving log message with context.
    public class LogEntity
    {
        public string Id { get; set; }

        public DateTime Time { get; set; }

        public string Owner { get; set; }

        public LogLevel Level { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Leaves every property at its default, including a null Id.
        /// </summary>
        public LogEntity()
        {
        }

        public LogEntity(DateTime time, LogLevel level, string message)
        {
            // Only this constructor assigns an Id, generated by IdHelper; Owner stays null here.
            Id = IdHelper.Generate<string>();
            Time = time;
            Level = level;
            Message = message;
        }
    }
}
