/*
 * Runs workers last in, first out through a Stack, so the item added most recently runs next.
 * During a burst of Adds, older items wait until the newer ones finish.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.Utilities.Executors
{
    internal class StackExecutor<T> : ExecutorBase<T> where T : class
    {
        private readonly Stack<ExecuteWorker<T>> _workers = new Stack<ExecuteWorker<T>>();

        public StackExecutor(string name)
            : base(name)
        { }

        protected StackExecutor(string name, TimeSpan executeDelayTime)
            : base(name, executeDelayTime)
        {
        }

        protected override int GetWorkerCount()
        {
            return this._workers.Count;
        }

        protected override void AddWorker(ExecuteWorker<T> worker)
        {
            this._workers.Push(worker);
        }

        protected override ExecuteWorker<T> TakeWorker()
        {
            // Pop throws when the stack is empty, but the base class guards every call with a
            // count check under the lock.
            return this._workers.Pop();
        }

        protected override IEnumerable<ExecuteWorker<T>> GetWorkers()
        {
            return this._workers.ToArray();
        }

        protected override void CancelWorkers()
        {
            this._workers.Clear();
        }
    }
}
