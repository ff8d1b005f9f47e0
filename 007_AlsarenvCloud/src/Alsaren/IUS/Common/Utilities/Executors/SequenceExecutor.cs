/*
 * Runs workers first in, first out through a Queue, so items execute in the order Add received
 * them. It also exposes the pending items, in that same order, without removing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.IUS.Common.Utilities.Executors
{
    public class SequenceExecutor<T> : ExecutorBase<T> where T : class
    {
        private readonly Queue<ExecuteWorker<T>> _workers = new Queue<ExecuteWorker<T>>();

        public SequenceExecutor(string name)
            : base(name)
        { }

        protected SequenceExecutor(string name, TimeSpan executeDelayTime)
            : base(name, executeDelayTime)
        {

        }

        protected override int GetWorkerCount()
        {
            return _workers.Count;
        }

        protected override void AddWorker(ExecuteWorker<T> worker)
        {
            _workers.Enqueue(worker);
        }

        protected override ExecuteWorker<T> TakeWorker()
        {
            // Dequeue throws on an empty queue, but ExecutorBase calls this only after a count
            // check made under the lock.
            return _workers.Dequeue();
        }

        protected override IEnumerable<ExecuteWorker<T>> GetWorkers()
        {
            return _workers.ToArray();
        }

        protected override void CancelWorkers()
        {
            _workers.Clear();
        }

        /// <summary>
        /// 顺序执行的场景下会用到，如果直接cancel的话就无法有效的继续未完成的工作了
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ExecuteWorker<T>> GetRestWorkers()
        {
            // Returns a copied array in dequeue order, so later changes to the queue do not alter
            // it.
            return GetWorkers();
        }
    }
}
