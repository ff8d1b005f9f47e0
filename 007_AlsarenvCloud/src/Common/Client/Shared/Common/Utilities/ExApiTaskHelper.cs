/*
 * Process-wide relay for API execution events. Any code can raise an event through the single
 * shared instance, and every subscriber receives the original sender and arguments. ExecuteLocked
 * is a plain settable flag with no logic in this class.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class ExApiTaskHelper
    {
        private static readonly object Locker = new object();

        private static ExApiTaskHelper _singleton;

        public event EventHandler<ExecuteApiEventArgs> ExecuteApiEventHappened;

        public bool ExecuteLocked { get; set; }

        private ExApiTaskHelper()
        {
        }

        public static ExApiTaskHelper GetInstance()
        {
            // Double-checked locking: the lock is taken only while no instance exists, and the
            // second check stops two racing threads from each creating one.
            if (_singleton == null)
            {
                lock (Locker)
                {
                    if (_singleton == null)
                    {
                        _singleton = new ExApiTaskHelper();
                    }
                }
            }
            return _singleton;
        }

        private void OnExecuteApiEventHappened(object sender, ExecuteApiEventArgs args)
        {
            // Copying the delegate to a local first keeps a subscriber that unsubscribes after the
            // null check from making the invoke hit null.
            EventHandler<ExecuteApiEventArgs> handler = ExecuteApiEventHappened;
            handler?.Invoke(sender, args);
        }

        public void RaiseExecuteApiEvent(object sender, ExecuteApiEventArgs args)
        {
            OnExecuteApiEventHappened(sender, args);
        }
    }
}
