/*
 * Static front end that forwards messages to a single registered LogEngine and does nothing until
 * RegisterEngine is called. Info, warning and error lines are prefixed with the managed thread id.
 * Verbose and debug calls are discarded.
 */
using System.Runtime.CompilerServices;
using System.Threading;

// ReSharper disable once CheckNamespace
namespace Alsaren.IUS.Common.Log
{
    public class Logger
    {
        private static LogEngine _logEngine;
        private static string _accountName;

        public static bool Debug
        {
            get;
            set;
        }

        public static void RegisterEngine(LogEngine logEngine)
        {
            _logEngine = logEngine;
        }

        public static void WriteLineInfo(string msg)
        {
            _logEngine?.Write(LogLevel.Info, $"[Thread:{Thread.CurrentThread.ManagedThreadId}]" + msg);
        }

        public static void WriteLineWarn(string msg)
        {
            _logEngine?.Write(LogLevel.Warn, $"[Thread:{Thread.CurrentThread.ManagedThreadId}]" + msg);
        }

        public static void WriteLineError(string msg)
        {
            _logEngine?.Write(LogLevel.Error, $"[Thread:{Thread.CurrentThread.ManagedThreadId}]" + msg);
        }

        /// <summary>
        /// A non-empty accountName is remembered in a static field and reused by later calls that
        /// give none. The last named account therefore labels later entries from every thread.
        /// </summary>
        public static void WriteUserOperationLog(string msg, string accountName = "")
        {
            if (!string.IsNullOrEmpty(accountName))
            {
                _accountName = accountName;
            }
            _logEngine?.Write(LogLevel.UserOperation, _accountName + ":->" + msg);
        }

        public static void WriteLineVerbose(string msg)
        {
        }

        public static void WriteLineDebug(string msg)
        {
        }
    }
}
