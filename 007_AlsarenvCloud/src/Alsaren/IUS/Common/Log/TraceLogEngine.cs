/*
 * Writes timestamped, level-tagged log lines through System.Diagnostics.Trace into one text file
 * per day under a Logs folder beside the application. Write opens the day's listener on its first
 * call and again whenever the date changes. A background task flushes that listener every second,
 * and dispose stops the task, then flushes and releases the listener. One lock object serialises
 * Write, the flusher and disposal, because all three touch the shared listener field.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Alsaren.IUS.Common.Log
{
    public class TraceLogEngine : LogEngine
    {
        /// <summary>
        /// Each tag sits between the time prefix and the message, so a line reads like
        /// [10:15:30,007]-(12)-E ; text, with the exact time text depending on the current culture.
        /// </summary>
        private const string InfoTag = "I ; ";
        private const string DebguTag = "D ; ";
        private const string WarnTag = "W ; ";
        private const string ErrorTag = "E ; ";
        private const string VerboseTag = "V ; ";
        private TextWriterTraceListener _listener;
        private DateTime _date;
        private readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);

        private readonly object _mutex = new object();
        private bool _disposed;

        /// <summary>
        /// The background loop flushes the listener once a second so lines reach the file without
        /// flushing on every write; it ends when the stop event is set on dispose. It flushes under
        /// the write lock, and not once the engine is disposed.
        /// </summary>
        public TraceLogEngine()
        {
            //Flush Listener every second
            Task.Run(() =>
            {
                // WaitOne returns false on each one-second timeout and true once the stop event is
                // set, so the loop ends within a second of dispose.
                while (!_stopEvent.WaitOne(1000))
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
        ~TraceLogEngine()
        {
            this.DoDispose();
        }
        public override void Write(LogLevel level, string msg)
        {
            lock (_mutex)
            {
                //New Day Create Log File
                if (DateTime.Today != _date)
                {
                    // _date starts at DateTime.MinValue, so the first Write always opens a file;
                    // after midnight the next Write switches to the new day's file.
                    InitializeLogger();
                    _date = DateTime.Today;
                }
                try
                {
                    DateTime now = DateTime.Now;
                    StringBuilder msgBuilder = new StringBuilder();
                    // The millisecond part is padded to three digits, so 7 ms prints as 007, and
                    // the managed thread id tells concurrent callers apart.
                    msgBuilder.Append(string.Format("[{0},{1:d3}]-({2})-", now.ToLongTimeString(), now.Millisecond, Thread.CurrentThread.ManagedThreadId));
                    string text = msg;
                    if (level == LogLevel.Error)
                    {
                        msgBuilder.Append(ErrorTag);
                    }
                    else if (level == LogLevel.Warn)
                    {
                        msgBuilder.Append(WarnTag);
                    }
                    else if(level ==LogLevel.Info)
                    {
                        msgBuilder.Append(InfoTag);
                    }
                    else if (level == LogLevel.Verbose)
                    {
                        msgBuilder.Append(VerboseTag);
                    }
                    else if (level == LogLevel.Debug)
                    {
                        msgBuilder.Append(DebguTag);
                    }
                    msgBuilder.Append(text);
                    // Trace.WriteLine reaches every registered listener; a failure while
                    // formatting or writing is swallowed here so it does not reach the caller.
                    Trace.WriteLine(msgBuilder.ToString());
                }
                catch (Exception)
                {

                }
            }
         
        }
        private void InitializeLogger()
        {
            string eventPath =  Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            if (!Directory.Exists(eventPath))
            {
                Directory.CreateDirectory(eventPath);
            }
            // The yyyyMMdd stamp goes into both the file name and the listener name, tying each
            // listener to one day's file.
            var today = DateTime.Now.ToString("yyyyMMdd");
            var listenerName = "Listener-" + today;
            var eventFileName = "Log_" + today + ".txt";
            string filePath = Path.Combine(eventPath, eventFileName);
            if (!File.Exists(eventFileName))
            {
                AddListener(listenerName, filePath);
            }
            else
            {
                // A listener already registered under today's name means today's file is attached,
                // so no second writer is opened on it.
                if (!HasListener(listenerName))
                {
                    AddListener(listenerName, filePath);
                }
            }
        }

        private void AddListener(string listenerName, string logFilePath)
        {
            // Removing the previous listener from the global collection stops the old day's file
            // from receiving lines from this engine.
            if (_listener != null)
            {
                Trace.Listeners.Remove(_listener);
            }
            _listener = new TextWriterTraceListener(logFilePath, listenerName);
            Trace.Listeners.Add(_listener);
        }

        private static bool HasListener(string listenerName)
        {
            for (var i = 0; i < Trace.Listeners.Count; i++)
            {
                var listener = Trace.Listeners[i];
                if (listener.Name == listenerName)
                {
                    return true;
                }
            }
            return false;
        }

        private void DoDispose()
        {
            lock (_mutex)
            {
                if (!_disposed)
                {
                    // Setting the stop event first ends the flush loop, and the _disposed flag
                    // keeps a flush waiting on the lock from touching the released listener.
                    _stopEvent.Set();
                    _listener?.Flush();
                    // Clear removes every Trace listener in the process, not only the one this
                    // engine added.
                    Trace.Listeners.Clear();
                    _listener?.Dispose();
                    _disposed = true;
                }
            }
        }

        public override void Dispose()
        {
            DoDispose();
            // Repeat calls do nothing because of the _disposed check, and suppressing finalization
            // skips the finalizer's call.
            GC.SuppressFinalize(this);
        }

    }
}
