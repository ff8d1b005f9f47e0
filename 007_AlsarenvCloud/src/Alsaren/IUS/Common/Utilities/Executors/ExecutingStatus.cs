/*
 * Combines a flag with a ManualResetEvent to show whether an executor's run chain is active. Reset
 * marks it busy and blocks waiters, Set marks it idle and releases them, and Executing can be read
 * without blocking.
 */
using System;
using System.Threading;

namespace Alsaren.IUS.Common.Utilities.Executors
{
    public class ExecutingStatus
    {
        private readonly ManualResetEvent _executingEvent = new ManualResetEvent(true);
        private volatile bool _executing;

        public bool Executing
        {
            get => this._executing;
            private set => this._executing = value;
        }

        public ExecutingStatus()
        {
            this._executingEvent.Set();
            this.Executing = false;
        }

        public void Reset()
        {
            this._executingEvent.Reset();
            this.Executing = true;
        }

        public void Set()
        {
            this.Executing = false;
            this._executingEvent.Set();
        }

        public void Wait()
        {
            this._executingEvent.WaitOne();
        }

        /// <summary>
        /// The timeout result is discarded, so a caller cannot tell an elapsed timeout from a
        /// release.
        /// </summary>
        public void Wait(double secondsTimeout)
        {
            this._executingEvent.WaitOne(TimeSpan.FromSeconds(secondsTimeout));
        }
    }
}
