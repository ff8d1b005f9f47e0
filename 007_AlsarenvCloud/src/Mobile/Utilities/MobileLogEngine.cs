/*
 * Log engine that formats each message on the calling thread and queues the actual write on a
 * SequenceExecutor; an engine built without write permission drops every message. The date of the
 * last write decides when the logger is initialized again.
 */
#region

using System;

using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities.Executors;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities
{
    internal class MobileLogEngine : DefaultLogEngine
    {
        private readonly SequenceExecutor<string> _logSequenceExecutor = new SequenceExecutor<string>("LogSequenceExecutor");
        private readonly bool _hasWritePermission;
        private DateTime _today;

        public MobileLogEngine(bool hasWritePermission = true)
        {
            _hasWritePermission = hasWritePermission;
        }

        public override void Write(LogLevel level, string msg)
        {
            if (!_hasWritePermission)
            {
                // 客户端没有写权限，不允许写入log
                return;
            }

            var message = RecombinateMessage(level, msg);
            _logSequenceExecutor.Add(ExecuteWrite, message);
        }

        private bool ExecuteWrite(string message)
        {
            try
            {
                // _today starts as the default DateTime, so the first write always calls
                // InitializeLogger, and later writes call it again when the date changes.
                if (DateTime.Today != _today)
                {
                    InitializeLogger();
                    _today = DateTime.Today;
                }
                WriteMessage(message);
            }
            catch
            {
                // Do nothing
            }

            // Write errors are swallowed above and true is returned regardless, so a failed write
            // never throws into the executor.
            return true;
        }

        public override void Dispose()
        {
            _logSequenceExecutor.Dispose(10);

            base.Dispose();
        }
    }
}
