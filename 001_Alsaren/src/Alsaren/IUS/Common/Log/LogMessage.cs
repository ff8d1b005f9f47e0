/*
 * Immutable record of one log entry: who wrote it, when, at what level and with what text, all
 * fixed at construction.
 */
using System;

namespace Alsaren.IUS.Common.Log
{
    public class LogMessage
    {
        public string Owner { get; }

        public DateTime Time { get; }

        public LogLevel Level { get; }

        public string Message { get; }

        public LogMessage(string owner, DateTime time, LogLevel level, string message)
        {
            Owner = owner;
            Time = time;
            Level = level;
            Message = message;
        }
    }

}
