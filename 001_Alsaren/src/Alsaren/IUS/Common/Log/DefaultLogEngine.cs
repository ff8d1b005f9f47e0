/*
 * Writes log lines to a text file under a Logs folder, opening a new file for each calendar day.
 * Write serializes callers with a lock and reopens the file when today's date differs from the day
 * it last saw. It then formats the line with a millisecond timestamp and a one-letter level tag,
 * writes it and flushes it. This object owns the writer, which Dispose releases, or the finalizer
 * if Dispose is never called.
 */
using System;
using System.Text;
using System.IO;

namespace Alsaren.IUS.Common.Log
{
    public class DefaultLogEngine : LogEngine
    {
        /// <summary>
        /// Open writer for the current log file; it is null until the first Write and is replaced
        /// each time InitializeLogger runs.
        /// </summary>
        private StreamWriter _logWriter;

        /// <summary>
        /// Day the current file was opened for. It starts at default(DateTime), so the first Write
        /// opens a file.
        /// </summary>
        private DateTime _date;

        private const string InfoTag = "I ; ";
        private const string DebguTag = "D ; ";
        private const string WarnTag = "W ; ";
        private const string ErrorTag = "E ; ";
        private const string VerboseTag = "V ; ";
        private const string UserOperationTag = "U ; ";

        private readonly object _mutex = new object();

        private bool _disposed;
        public DefaultLogEngine()
        {
           

        }

        ~DefaultLogEngine()
        {
            DoDispose();
        }

        private void DoDispose()
        {
            // Makes a second Dispose call a no-op instead of disposing the writer again.
            if(!_disposed)
            {
                _logWriter?.Dispose();

                _disposed = true;
            }
        }

        protected void InitializeLogger()
        {
            string dir = Path.Combine(CommonParameters.DataFolder,"Logs");
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            DateTime date = DateTime.Now;


            // The millisecond is zero-padded to three digits (7 becomes 007), so the names sort by
            // creation time.
            string time = string.Format("{0:yyyyMMddHHmmss}_{1:d3}", date, date.Millisecond);



            string fileName = "Log_" + time + ".log";


            string path = Path.Combine(dir, fileName);

            // A name already on disk is opened and appended to rather than truncated.
            // FileShare.ReadWrite lets other processes open the file while it is held here.
            if (!File.Exists(path))
            {
                _logWriter?.Dispose();

                var fileStream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                _logWriter = new StreamWriter(fileStream);
            }
            else
            {
                _logWriter?.Dispose();

                var fileStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
                fileStream.Position = fileStream.Length;
                _logWriter = new StreamWriter(fileStream);
            }
        }


        public override void Write(LogLevel level, string msg)
        {
            lock (_mutex)
            {
                // A new file is opened on the first call and after midnight. If InitializeLogger
                // throws, the exception propagates and _date stays unchanged, so the next Write
                // tries again.
                if (DateTime.Today != _date)
                {
                    InitializeLogger();
                    _date = DateTime.Today;

                }
                // Errors while formatting or writing are swallowed, so a failed log write does not
                // reach the caller.
                try
                {
                    var message = RecombinateMessage(level, msg);
                    WriteMessage(message);
                }
                catch (Exception)
                {
                }
            }
        }


        protected void WriteMessage(string message)
        {
            _logWriter.WriteLine(message);
            // Flushing after every line puts it in the file at once, at the cost of one flush per
            // message.
            _logWriter.Flush();
        }

        protected string RecombinateMessage(LogLevel level, string msg)
        {
            var date = DateTime.Now;
            var message = new StringBuilder();
            // Line shape is [yyyyMMddHHmmss,fff]- followed by the level tag and the text, giving
            // for example "...,042]-E ; disk full".
            message.Append(string.Format("[{0:yyyyMMddHHmmss},{1:d3}]-", date, date.Millisecond));
            var content = msg;

            // A level not matched below gets no tag, only the timestamp and the text.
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
            }else if (level == LogLevel.UserOperation)
            {
                message.Append(UserOperationTag);
            }

            message.Append(content);

            return message.ToString();
        }

        public override void Dispose()
        {
            DoDispose();
            // The writer is already released here, so the finalizer would have nothing left to do.
            GC.SuppressFinalize(this);
        }
    }
}
