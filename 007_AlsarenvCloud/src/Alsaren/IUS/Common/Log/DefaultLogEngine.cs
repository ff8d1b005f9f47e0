/*
 * File-based LogEngine that writes one line per message into a timestamped file under the
 * DataFolder's Logs directory. Writes are serialized by a lock, and on the first write of each
 * calendar day a new file is opened. Each line carries a timestamp with milliseconds and a
 * one-letter level tag before the message, and it is flushed immediately. Errors while formatting
 * or writing a line are swallowed.
 */
using System;
using System.Text;

namespace Alsaren.IUS.Common.Log
{
    public class DefaultLogEngine : LogEngine
    {
        /// <summary>
        /// Level tags placed after the timestamp; the Debug tag constant keeps its spelling as
        /// DebguTag.
        /// </summary>
        private const string InfoTag = "I ; ";
        private const string DebguTag = "D ; ";
        private const string WarnTag = "W ; ";
        private const string ErrorTag = "E ; ";
        private const string VerboseTag = "V ; ";
        private const string UserOperationTag = "U ; ";

        private System.IO.StreamWriter _logWriter;
        /// <summary>
        /// Starts as default(DateTime), which never equals DateTime.Today, so the first Write
        /// always opens a log file.
        /// </summary>
        private DateTime _date;
        private bool _disposed;
        private readonly object _mutex = new object();


        public DefaultLogEngine()
        {
        }

        /// <summary>
        /// Releases the writer if Dispose was never called.
        /// </summary>
        ~DefaultLogEngine()
        {
            DoDispose();
        }

        private void DoDispose()
        {
            if (!_disposed)
            {
                _logWriter?.Dispose();
                _disposed = true;
            }
        }

        protected void InitializeLogger()
        {
            // The Logs folder is created on demand under CommonParameters.DataFolder.
            string logFolder = System.IO.Path.Combine(CommonParameters.DataFolder, "Logs");
            if (!System.IO.Directory.Exists(logFolder))
            {
                System.IO.Directory.CreateDirectory(logFolder);
            }

            DateTime now = DateTime.Now;
            // The file name is built from the local time to the second plus a three-digit
            // millisecond suffix, for example "_007" for 7 ms.
            string currentTime = string.Format("{0:yyyyMMddHHmmss}_{1:d3}", now, now.Millisecond);
            string logFileName = "Log_" + currentTime + ".log";
            string logFile = System.IO.Path.Combine(logFolder, logFileName);
            // The old writer, if any, is disposed before a new file is opened, so only one log
            // file is held open at a time.
            if (!System.IO.File.Exists(logFile))
            {
                _logWriter?.Dispose();
                // FileShare.ReadWrite lets other processes read or write the log while it is open
                // here.
                var logStream = new System.IO.FileStream(logFile, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                _logWriter = new System.IO.StreamWriter(logStream);
            }
            else
            {
                _logWriter?.Dispose();
                var logStream = new System.IO.FileStream(logFile, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                // An existing file with the same name is appended to rather than overwritten.
                logStream.Position = logStream.Length;
                _logWriter = new System.IO.StreamWriter(logStream);
            }
        }

        /// <summary>
        /// The whole day check and write run under _mutex, so concurrent callers cannot interleave
        /// lines or reopen the file at the same time.
        /// </summary>
        public override void Write(LogLevel level, string msg)
        {
            lock (_mutex)
            {
                // The date is checked on every write; the first message after local midnight
                // starts a new file.
                if (DateTime.Today != _date)
                {
                    InitializeLogger();
                    _date = DateTime.Today;
                }

                // Exceptions from building or writing the line are discarded. InitializeLogger
                // runs outside this try, so its exceptions reach the caller.
                try
                {
                    string message = RecombinateMessage(level, msg);
                    WriteMessage(message);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Write log message with specified logging engine's method.
        /// </summary>
        /// <param name="message"></param>
        protected void WriteMessage(string message)
        {
            // Flushing after each line puts every message in the file at once instead of leaving
            // it in the writer's buffer.
            _logWriter.WriteLine(message);
            _logWriter.Flush();
        }

        protected string RecombinateMessage(LogLevel level, string msg)
        {
            DateTime now = DateTime.Now;
            var message = new StringBuilder();
            // Produces a prefix such as "[" plus 14 time digits, a comma, three millisecond digits
            // and "]-". A Warn message then reads like "[…,045]-W ; disk low".
            message.Append(string.Format("[{0:yyyyMMddHHmmss},{1:d3}]-", now, now.Millisecond));
            string rawMessage = msg;
            // A level not listed here gets no tag, leaving the message right after the timestamp.
            if (level == LogLevel.Error)
            {
                message.Append(ErrorTag);
            }
            else if (level == LogLevel.Warn)
            {
                message.Append(WarnTag);
            }
            else if (level == LogLevel.Info)
            {
                message.Append(InfoTag);
            }
            else if (level == LogLevel.Verbose)
            {
                message.Append(VerboseTag);
            }
            else if (level == LogLevel.Debug)
            {
                message.Append(DebguTag);
            }
            else if (level == LogLevel.UserOperation)
            {
                message.Append(UserOperationTag);
            }

            message.Append(rawMessage);
            return message.ToString();
        }

        public override void Dispose()
        {
            DoDispose();
            GC.SuppressFinalize(this);
        }

    }
}
