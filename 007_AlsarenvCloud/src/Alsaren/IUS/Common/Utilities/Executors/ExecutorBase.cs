/*
 * Runs queued callbacks one at a time on the thread pool, while subclasses choose the order
 * through the abstract count, add, take and clear members. Add stores a worker and starts a run
 * chain if none is active. Each step runs one worker on a Task, then schedules the next step while
 * work remains, the executor is open and the last worker succeeded. ExecutingStatus tracks the
 * active chain for the stop, close, cancel and dispose paths.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Alsaren.IUS.Common.Utilities.Executors
{
    public abstract class ExecutorBase<T> where T : class
    {
        /// <summary>
        /// Guards the subclass collection, and every abstract member this class calls is invoked
        /// while this lock is held.
        /// </summary>
        protected readonly object WorkersLocker = new object();
        private readonly ExecutingStatus _executingStatus = new ExecutingStatus();

        private readonly ManualResetEvent
            _delayManualResetEvent
                = new ManualResetEvent(false); // 传入false,表示开始时是计时的，传入true则可以 _manualEvent.Set(),那样会立刻完成这段，一般用不到    

        private readonly TimeSpan _executeDelayTime;

        /// <summary>
        /// StopExecuting and Dispose set this flag. While it is true, Add drops new work and the
        /// chain stops after its current item.
        /// </summary>
        private volatile bool _closed;

        protected ExecutorBase(string name)
        {
            this._executeDelayTime = TimeSpan.MinValue;

            Name = name;
        }
        protected ExecutorBase(string name, TimeSpan executeDelayTime)
            : this(name)
        {
            this._executeDelayTime = executeDelayTime;
        }

        protected abstract int GetWorkerCount();

        public int WorkerCount => this.GetWorkerCount();

        protected abstract void AddWorker(ExecuteWorker<T> worker);

        protected abstract ExecuteWorker<T> TakeWorker();

        protected abstract IEnumerable<ExecuteWorker<T>> GetWorkers();

        protected abstract void CancelWorkers();

        public void Add(Func<T, bool> executeMethod, T parameter)
        {
            lock (this.WorkersLocker)
            {
                if (this._closed)
                {
                    return;
                }
                var worker = new ExecuteWorker<T>(executeMethod, parameter);
                this.AddWorker(worker);

                // 如果没有在执行中，激活执行
                if (!this._executingStatus.Executing)
                {
                    // The chain is marked busy before its Task starts, so another Add arriving
                    // under the lock sees Executing and does not start a second chain.
                    this._executingStatus.Reset(); // 找好位置，关工作阀门 
                    this.DoExecute();
                }
            }
        }

        private void DoExecute()
        {
            Task.Run(() =>
            {
                ExecuteWorker<T> worker = null;
                // 取出一个，执行一个
                lock (this.WorkersLocker)
                {
                    if (this.WorkerCount > 0)
                    {
                        worker = this.TakeWorker();
                    }
                }
                bool success;
                try
                {
                    success = worker?.Run() ?? true;
                }
                catch (Exception)
                {
                    // An exception counts the same as a false return: the chain stops, but later
                    // workers stay queued. For example, if A, B and C are queued and A fails, B
                    // only runs once another Add starts a new chain.
                    success = false;
                }
                // The flag is read once so that both checks agree. When closed, the status is
                // released here, and the !closed guard below stops it from being released twice.
                bool closed = this._closed;
                if (closed)
                {
                    this._executingStatus.Set(); // 释放阀门 
                }

                bool doContinue;
                lock (WorkersLocker)
                {
                    doContinue = (this.WorkerCount > 0 && !closed) && (success);
                    if (!doContinue && !closed)
                    {
                        this._executingStatus.Set(); // 释放阀门 
                    }
                }
                if (doContinue)
                {
                    if (this._executeDelayTime != TimeSpan.MinValue)
                        this._delayManualResetEvent.WaitOne(this._executeDelayTime);
                    this.DoExecute();
                }
            });
        }

        public string Name { get; }

        public void Close()
        {
            // Waits for the current item first. The remaining workers then run inline on the
            // caller's thread under the lock, each taken from the queue as it runs.
            this.StopExecuting();

            lock (this.WorkersLocker)
            {
                while (this.WorkerCount > 0)
                {
                    this.TakeWorker()?.Run();
                }
            }
        }

        public void Dispose(int timeoutSeconds = 10)
        {
            // Unlike StopExecuting, nothing here sets _closed back to false, so Add ignores work
            // from now on.
            this._closed = true;

            lock (this.WorkersLocker)
            {
                this.CancelWorkers();
                this._executingStatus.Wait(timeoutSeconds);
            }
        }

        public void Cancel()
        {
            lock (this.WorkersLocker)
            {
                // Clearing first leaves StopExecuting an empty collection, so it reopens the
                // executor and returns at once.
                this.CancelWorkers();
            }
            this.StopExecuting();
        }

        protected void StopExecuting()
        {
            this._closed = true;

            lock (WorkersLocker)
            {
                if (this.WorkerCount == 0)
                {
                    this._closed = false;
                    return;
                }
            }

            this._executingStatus.Wait();

            this._closed = false;
        }
    }
}
