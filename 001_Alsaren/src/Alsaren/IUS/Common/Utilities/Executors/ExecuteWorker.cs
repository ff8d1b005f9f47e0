/*
 * Runs queued jobs one at a time on thread-pool tasks, in an order set by the subclass: a FIFO
 * queue, a LIFO stack, or a list whose entries can be moved to the front. Add wraps a callback and
 * its parameter in an ExecuteWorker and starts a chain if none is running. DoExecute takes one
 * worker under WorkersLocker, runs it, and schedules itself again while work remains and the last
 * job returned true. ExecutingStatus holds the shared running flag and an event that StopExecuting
 * and Dispose wait on. The base calls the abstract storage methods only while holding
 * WorkersLocker; the public WorkerCount reads without it.
 */
using System;
using System.Linq;

namespace Alsaren.IUS.Common.Utilities.Executors
{
    /// <summary>
    /// Stores workers in a List and takes them from index 0, so jobs run in the order added unless
    /// ActivateWorker moves one to the front. T must provide an Id through IIdContext, which both
    /// lookups compare against.
    /// </summary>
    public class DynamicExecutor<T> : ExecutorBase<T> where T : class, IIdContext
    {
        private readonly System.Collections.Generic.List<ExecuteWorker<T>> _workers =
            new System.Collections.Generic.List<ExecuteWorker<T>>();

        public DynamicExecutor(string name) : base(name)
        {
        }

        protected DynamicExecutor(string name, TimeSpan executeDelayTime) : base(name, executeDelayTime)
        {
        }

        /// <summary>
        /// Moves the first worker whose parameter Id equals contextId to index 0, so the next take
        /// runs it; later workers with the same Id stay where they are. An unknown Id, or one
        /// already at the front, changes nothing. Example: ids [a, b, c] with ActivateWorker("c")
        /// become [c, a, b].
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
        /// Returns null on an empty list instead of throwing, unlike the Queue and Stack versions;
        /// DoExecute only calls it after checking that WorkerCount is positive.
        /// </summary>
        protected override ExecuteWorker<T> TakeWorker()
        {
            var worker = _workers.FirstOrDefault();
            if (worker == null)
            {
                return null;
            }

            _workers.Remove(worker);
            return worker;
        }

        /// <summary>
        /// Returns a snapshot array, so adding or clearing workers later does not affect a caller
        /// that is iterating it.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<ExecuteWorker<T>> GetWorkers()
        {
            return _workers.ToArray();
        }

        protected override void CancelWorkers()
        {
            _workers.Clear();
        }
    }

    /// <summary>
    /// Pairs a callback with its argument. Run returns true when there is no callback and otherwise
    /// returns the callback's result; DoExecute treats false as a signal to end the chain.
    /// </summary>
    public class ExecuteWorker<T> where T : class
    {
        private readonly Func<T, bool> _executeMethod;

        public T Parameter { get; }

        public bool Run()
        {
            return _executeMethod == null || _executeMethod.Invoke(Parameter);
        }

        public ExecuteWorker(Func<T, bool> executeMethod, T parameter)
        {
            Parameter = parameter;
            _executeMethod = executeMethod;
        }
    }
    /// <summary>
    /// Pairs a volatile running flag with a ManualResetEvent that is signalled whenever no chain is
    /// running. Wait returns at once when the executor is idle and blocks while a chain runs.
    /// </summary>
    public class ExecutingStatus
    {
        private volatile bool _executing;

        public bool Executing
        {
            get => _executing;
            private set => _executing = value;
        }
        private readonly System.Threading.ManualResetEvent _executingEvent =
            new System.Threading.ManualResetEvent(true);

        public ExecutingStatus()
        {
            _executingEvent.Set();
            Executing = false;
        }

        public void Reset()
        {
            _executingEvent.Reset();
            Executing = true;
        }

        public void Set()
        {
            // The flag is cleared before the event is signalled, so a thread released by Wait
            // already sees Executing as false.
            Executing = false;
            _executingEvent.Set();
        }

        public void Wait()
        {
            _executingEvent.WaitOne();
        }

        /// <summary>
        /// Waits up to secondsTimeout seconds. The WaitOne result is discarded, so the caller
        /// cannot tell a timeout from a finished chain.
        /// </summary>
        public void Wait(double secondsTimeout)
        {
            _executingEvent.WaitOne(TimeSpan.FromSeconds(secondsTimeout));
        }
    }

    public abstract class ExecutorBase<T> where T : class
    {
        private readonly TimeSpan _executeDelayTime;

        /// <summary>
        /// Set by StopExecuting and Dispose. While it is true, Add drops new jobs and DoExecute
        /// stops rescheduling.
        /// </summary>
        private volatile bool _closed;
        public string Name { get; }

        public int WorkerCount => GetWorkerCount();

        /// <summary>
        /// True while a job chain is running.
        /// </summary>
        public bool GetExecutingStatus() => _executingStatus.Executing;

        protected readonly object WorkersLocker = new object();

        private readonly ExecutingStatus _executingStatus = new ExecutingStatus();
        private readonly System.Threading.ManualResetEvent _delayManualResetEvent =
            new System.Threading.ManualResetEvent(false);

        protected ExecutorBase(string name)
        {
            // TimeSpan.MinValue marks "no delay between jobs"; the two-argument constructor
            // replaces it.
            _executeDelayTime = TimeSpan.MinValue;
            Name = name;
        }

        protected ExecutorBase(string name, TimeSpan executeDelayTime) : this(name)
        {
            _executeDelayTime = executeDelayTime;
        }

        /// <summary>
        /// A job added while the executor is closed is silently dropped. The flag check and the
        /// Reset happen together inside the lock, so two concurrent Adds cannot both start a chain.
        /// </summary>
        public void Add(Func<T, bool> executeMethod, T parameter)
        {
            lock (WorkersLocker)
            {
                if (_closed)
                {
                    return;
                }

                var worker = new ExecuteWorker<T>(executeMethod, parameter);
                AddWorker(worker);

                if (!_executingStatus.Executing)
                {
                    _executingStatus.Reset();
                    DoExecute();
                }
            }
        }

        /// <summary>
        /// Each call handles one job on a new thread-pool task and, if work continues, calls itself
        /// from inside that task, so at most one job per executor runs at a time. Example: with
        /// three queued jobs that all return true, three tasks run in turn, and the third finds
        /// WorkerCount at 0 and signals idle.
        /// </summary>
        private void DoExecute()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                ExecuteWorker<T> worker = null;
                lock (WorkersLocker)
                {
                    if (WorkerCount > 0)
                    {
                        worker = TakeWorker();
                    }
                }

                // The job runs outside the lock so that Add and ActivateWorker are not blocked by
                // it. An empty take counts as success, a job that throws as failure.
                bool success;
                try
                {
                    success = worker?.Run() ?? true;
                }
                catch (Exception)
                {
                    success = false;
                }


                // Dispose waits while holding WorkersLocker, so this chain could not reach the
                // lock below. Signalling here lets it and StopExecuting continue.
                var closed = _closed;
                if (closed)
                {
                    _executingStatus.Set();
                }

                lock (WorkersLocker)
                {
                    // The chain continues only if work remains, the executor was not closed before
                    // or after the job, and the job succeeded. A job that returns false or throws
                    // ends the chain while later jobs stay pending; the next Add restarts it.
                    if (WorkerCount > 0 && !closed && !_closed && success)
                    {
                        if (_executeDelayTime != TimeSpan.MinValue)
                        {
                            // The pause happens while WorkersLocker is held, so Add,
                            // ActivateWorker and ContainsWorker wait until it ends.
                            // _delayManualResetEvent is never set in this class, so the wait
                            // always lasts the full delay.
                            _delayManualResetEvent.WaitOne(_executeDelayTime);
                        }
                        DoExecute();
                    }
                    else if (!closed)
                    {
                        // When closed was already seen before the lock, the idle signal was sent
                        // earlier, so it is not sent again here.
                        _executingStatus.Set();
                    }
                }
            });
        }

        /// <summary>
        /// Waits for the running job, then runs every pending job inline on the caller's thread,
        /// ignoring results, then removes them from the collection.
        /// </summary>
        public void Close()
        {
            StopExecuting();
            lock (WorkersLocker)
            {
                var cancelWorkers = GetWorkers();
                foreach (var worker in cancelWorkers)
                {
                    // Results are ignored, and exceptions are not caught: a throwing job leaves
                    // Close before CancelWorkers runs.
                    worker?.Run();
                }
                CancelWorkers();
            }
        }

        /// <summary>
        /// Sets _closed so that Add ignores new jobs, drops the pending ones, then waits up to
        /// timeoutSeconds for a running job while holding the lock. This works because the chain
        /// signals before it needs the lock again.
        /// </summary>
        public void Dispose(int timeoutSeconds = 10)
        {
            _closed = true;
            lock (WorkersLocker)
            {
                CancelWorkers();
                _executingStatus.Wait(timeoutSeconds);
            }
        }

        /// <summary>
        /// Pending jobs are dropped first, so StopExecuting finds WorkerCount at 0 and returns at
        /// once. A job that is already running keeps going, and Cancel does not wait for it.
        /// </summary>
        public void Cancel()
        {
            lock (WorkersLocker)
            {
                CancelWorkers();
            }
            StopExecuting();
        }

        /// <summary>
        /// _closed makes the chain stop after its current job. Only pending jobs are counted, and
        /// with none it returns at once. Otherwise it waits without timeout, outside WorkersLocker
        /// so the chain can take it, then reopens the executor.
        /// </summary>
        protected void StopExecuting()
        {
            _closed = true;
            lock (WorkersLocker)
            {
                if (WorkerCount == 0)
                {
                    _closed = false;
                    return;
                }
            }
            _executingStatus.Wait();
            _closed = false;
        }

        protected abstract int GetWorkerCount();

        protected abstract void AddWorker(ExecuteWorker<T> worker);

        protected abstract ExecuteWorker<T> TakeWorker();

        protected abstract System.Collections.Generic.IEnumerable<ExecuteWorker<T>> GetWorkers();

        protected abstract void CancelWorkers();
    }

    /// <summary>
    /// FIFO storage, so jobs run in the order they were added. Dequeue throws on an empty queue,
    /// but the base only takes a worker after seeing a positive count.
    /// </summary>
    public class SequenceExecutor<T> : ExecutorBase<T> where T : class
    {
        private readonly System.Collections.Generic.Queue<ExecuteWorker<T>> _workers =
            new System.Collections.Generic.Queue<ExecuteWorker<T>>();

        public SequenceExecutor(string name) : base(name)
        {
        }

        protected SequenceExecutor(string name, TimeSpan executeDelayTime) : base(name, executeDelayTime)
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
            return _workers.Dequeue();
        }

        protected override System.Collections.Generic.IEnumerable<ExecuteWorker<T>> GetWorkers()
        {
            return _workers.ToArray();
        }

        protected override void CancelWorkers()
        {
            _workers.Clear();
        }

        /// <summary>
        /// Snapshot of the jobs still waiting, oldest first; the job currently running is not
        /// included.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ExecuteWorker<T>> GetRestWorkers()
        {
            return GetWorkers();
        }
    }

    /// <summary>
    /// LIFO storage: the most recently added job runs next, so an early job keeps waiting while
    /// newer ones continue to arrive.
    /// </summary>
    class StackExecutor<T> : ExecutorBase<T> where T : class
    {
        private readonly System.Collections.Generic.Stack<ExecuteWorker<T>> _workers =
            new System.Collections.Generic.Stack<ExecuteWorker<T>>();

        public StackExecutor(string name) : base(name)
        {
        }

        protected StackExecutor(string name, TimeSpan executeDelayTime) : base(name, executeDelayTime)
        {
        }

        protected override int GetWorkerCount()
        {
            return _workers.Count;
        }

        protected override void AddWorker(ExecuteWorker<T> worker)
        {
            _workers.Push(worker);
        }

        protected override ExecuteWorker<T> TakeWorker()
        {
            return _workers.Pop();
        }

        protected override System.Collections.Generic.IEnumerable<ExecuteWorker<T>> GetWorkers()
        {
            // Stack.ToArray lists the newest job first, so Close runs pending jobs in the same
            // LIFO order as the chain does.
            return _workers.ToArray();
        }

        protected override void CancelWorkers()
        {
            _workers.Clear();
        }
    }
}
