/*
 * A LogEngine that writes each message as one timestamped line through System.Diagnostics.Trace
 * into a daily file Logs/Log_yyyyMMdd.txt under the application base folder. Write, the background
 * flush loop and disposal all take _mutex, so the listener is never flushed or replaced while a
 * line is being written. Write switches to a new listener when the date changes. Disposal stops
 * the flush loop, flushes and removes every Trace listener.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    /// <summary>
    /// Trace log engine
    /// </summary>
    public class TraceLogEngine : LogEngine
    {
        /// <summary>
        /// Each line carries its level tag after the timestamp and thread id.
        /// </summary>
        private const string InfoTag = "I ; ";
        private const string DebguTag = "D ; ";
        private const string WarnTag = "W ; ";
        private const string ErrorTag = "E ; ";
        private const string VerboseTag = "V ; ";

        private TextWriterTraceListener _listener;
        /// <summary>
        /// Day the current listener was opened for. It starts as default(DateTime), so the first
        /// Write always opens a listener.
        /// </summary>
        private DateTime _date;
        private bool _disposed;

        private readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);

        private readonly object _mutex = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceLogEngine"/> class.
        /// </summary>
        public TraceLogEngine()
        {
            // Background loop flushes the current listener once a second until the stop event is
            // set by dispose; it flushes under the write lock, and not once the engine is disposed.
            Task.Run(() =>
            {
                while (!_stopEvent.WaitOne(1000))   //write file every second
                {
                    lock (_mutex)
                    {
                        if (!_disposed)
                        {
                            _listener?.Flush();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="TraceLogEngine"/> class.
        /// </summary>
        ~TraceLogEngine()
        {
            DoDispose();
        }

        /// <summary>
        /// Write log
        /// </summary>
        /// <param name="level">Log level</param>
        /// <param name="msg">Log message</param>
        public override void Write(LogLevel level, string msg)
        {
            lock (_mutex)
            {
                // Checked on every write, so the first line after midnight moves output to the new
                // day's file.
                if (DateTime.Today != _date)
                {
                    InitializeLogger();
                    _date = DateTime.Today;
                }

                try
                {
                    int threadId = Thread.CurrentThread.ManagedThreadId;

                    DateTime nowTime = System.DateTime.Now;
                    StringBuilder formatLogWriteChange = new StringBuilder();
                    // Prefix of the form [<long time>,007]-(12)-, with milliseconds padded to
                    // three digits, then the managed thread id.
                    formatLogWriteChange.Append($"[{nowTime.ToLongTimeString()},{nowTime.Millisecond:d3}]-({threadId:d})-");
                    string logMessage = msg;

                    if (level == LogLevel.Error)
                    {
                        formatLogWriteChange.Append(ErrorTag);
                    }
                    else if (level == LogLevel.Warn)
                    {
                        formatLogWriteChange.Append(WarnTag);
                    }
                    else if (level == LogLevel.Info)
                    {
                        formatLogWriteChange.Append(InfoTag);
                    }
                    else if (level == LogLevel.Verbose)
                    {
                        formatLogWriteChange.Append(VerboseTag);
                    }
                    else if (level == LogLevel.Debug)
                    {
                        formatLogWriteChange.Append(DebguTag);
                    }

                    // A level other than these five gets no tag.
                    formatLogWriteChange.Append(logMessage);
                    // Trace.WriteLine goes to every registered Trace listener, not only the one
                    // this engine added.
                    Trace.WriteLine(formatLogWriteChange.ToString());
                }
                catch (Exception)
                {
                    // ignored
                }
            }
        }

        private void InitializeLogger()
        {
            string baseDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
            String logDirectory = Path.Combine(baseDirectory, "Logs");
            if (!Directory.Exists(logDirectory))
            {
                Directory.CreateDirectory(logDirectory);
            }

            // Both names carry the day as yyyyMMdd, so each day gets its own listener and file.
            String nowTime = System.DateTime.Now.ToString("yyyyMMdd");
            String listenerName = "Listener-" + nowTime;
            String fileName = "Log_" + nowTime + ".txt";
            String logFilePath = Path.Combine(logDirectory, fileName);

            // A listener is added when no file named fileName is found; otherwise it is added only
            // if none with this day's name is registered.
            if (!File.Exists(fileName))
            {
                AddListener(listenerName, logFilePath);
            }
            else
            {
                if (!HasListener(listenerName))
                {
                    AddListener(listenerName, logFilePath);
                }
            }
        }

        /// <summary>
        /// The engine's previous listener is taken out of Trace.Listeners before the new one goes
        /// in.
        /// </summary>
        private void AddListener(string listenerName, string logFilePath)
        {
            if (_listener != null)
            {
                Trace.Listeners.Remove(_listener);
            }

            _listener = new TextWriterTraceListener(logFilePath, listenerName);
            Trace.Listeners.Add(_listener);
        }

        /// <summary>
        /// Searches the process-wide Trace.Listeners by name, so a listener added elsewhere with
        /// this name also counts.
        /// </summary>
        private static bool HasListener(string listenerName)
        {
            for (int i = 0; i < Trace.Listeners.Count; i++)
            {
                if (Trace.Listeners[i].Name == listenerName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs once, from Dispose or the finalizer. It stops the flush loop, flushes, clears all
        /// Trace listeners including any not added here, then disposes the file listener.
        /// </summary>
        private void DoDispose()
        {
            lock (_mutex)
            {
                if (!_disposed)
                {
                    _stopEvent.Set();
                    _listener?.Flush();
                    System.Diagnostics.Trace.Listeners.Clear();
                    _listener?.Dispose();

                    _disposed = true;
                }
            }
        }

        /// <summary>
        /// Release resource
        /// </summary>
        public override void Dispose()
        {
            DoDispose();
            // The finalizer is suppressed since its work is already done.
            GC.SuppressFinalize(this);
        }
    }
}
