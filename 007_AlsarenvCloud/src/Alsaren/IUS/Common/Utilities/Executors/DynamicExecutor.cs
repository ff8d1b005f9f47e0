/*
 * An executor that keeps pending work in a list and runs it front to back. It can also move one
 * pending item to the front by its context Id. ExecutorBase drives it and calls the count, add,
 * take and clear overrides while holding WorkersLocker. ActivateWorker and ContainsWorker take
 * that same lock themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.IUS.Common.Utilities.Executors
{
    public class DynamicExecutor<T> : ExecutorBase<T> where T : class, IIdContext
    {
        private readonly List<ExecuteWorker<T>> _workers = new List<ExecuteWorker<T>>();

        public DynamicExecutor(string name)
            : base(name)
        {
        }

        protected DynamicExecutor(string name, TimeSpan executeDelayTime)
            : base(name, executeDelayTime)
        {

        }

        /// <summary>
        /// Only the first pending worker whose Parameter.Id matches is moved. An unknown Id, or a
        /// worker already taken out for running, leaves the list unchanged.
        /// </summary>
        public void ActivateWorker(string contextId)
        {
            lock (WorkersLocker)
            {
                var worker = _workers.FirstOrDefault(x => x.Parameter.Id == contextId);
                if (worker != null && _workers.IndexOf(worker) != 0)
                {
                    _workers.Remove(worker);
                    _workers.Insert(0, worker);
                } 
            }
        }

        /// <summary>
        /// Checks pending workers only, because a worker is removed from the list as soon as it is
        /// taken to run.
        /// </summary>
        public bool ContainsWorker(string contextId)
        {
            lock (WorkersLocker)
            {
                return _workers.Any(m => m.Parameter.Id == contextId);
            } 
        }

        protected override int GetWorkerCount()
        {
            return _workers.Count;
        }

        protected override void AddWorker(ExecuteWorker<T> worker)
        {
            _workers.Add(worker);
        }

        /// <summary>
        /// Returns null on an empty list instead of throwing, unlike the queue and stack variants.
        /// </summary>
        protected override ExecuteWorker<T> TakeWorker()
        {
            var firstWorker = this._workers.FirstOrDefault();
            if (firstWorker != null)
            {
                _workers.Remove(firstWorker);
            }
            return firstWorker;
        }

        protected override IEnumerable<ExecuteWorker<T>> GetWorkers()
        {
            return _workers.ToArray();
        }

        protected override void CancelWorkers()
        {
            _workers.Clear();
        }
    }
}
