/*
 * Runs up to ten background loops, each calling an action again and again with a fixed pause
 * between runs, in one shared pool keyed by TaskToken. RunLongLivingTask starts a loop and hands
 * back its token. Cancel, given that same token, signals the loop to stop and removes it from the
 * pool. Exceptions thrown by the action are logged, and the loop carries on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Common.Utilities
{
    public class LongLivingTaskPool
    {
        private const int MaxCount = 10;
        /// <summary>
        /// Entries leave only through Cancel, so a loop counts against MaxCount until it is
        /// cancelled.
        /// </summary>
        private readonly Dictionary<TaskToken, LongLivingTask> _items;

        private static LongLivingTaskPool _instance;
        private LongLivingTaskPool()
        {
            _items = new Dictionary<TaskToken, LongLivingTask>();
        }
        
        public static LongLivingTaskPool Instance => _instance ?? (_instance = new LongLivingTaskPool());

        public TaskToken RunLongLivingTask(Action actionToExecute,TimeSpan eachTaskSpan,string description)
        {
            // With ten tasks registered, the next call throws; only Cancel frees a slot.
            if (_items.Count >= MaxCount)
            {
                throw new ArgumentException($"Long living task count can't bigger than {MaxCount}, please close some before start new.");
            }
            
            var task = new LongLivingTask(actionToExecute,eachTaskSpan,description);
            _items.Add(task.Token,task);
            return task.Token;
        }

        public void Cancel(TaskToken token)
        {
            // TaskToken does not override equality, so this lookup matches by reference. Pass the
            // exact instance returned by RunLongLivingTask; any other token is ignored.
            if (_items.ContainsKey(token))
            {
                _items[token].Cancel(token);
                _items.Remove(token);
            }
        }
        
        private class LongLivingTask
        {
            private readonly CancellationTokenSource _tokenSource;

            public TaskToken Token { get; }

            public bool IsRunning { get; private set; }
            
            public LongLivingTask(Action actionToExecute,TimeSpan eachTaskTimeSpan, string description)
            {
                _tokenSource = new CancellationTokenSource();
                // The loop is queued on the thread pool at once. Passing the token to Task.Run
                // also keeps the loop from starting if cancellation is signalled first.
                var task = Task.Run(async () =>
                {
                    // Cancellation is checked only here. After Cancel, the current action and its
                    // pause finish before the loop exits; the action itself is never interrupted.
                    while (!_tokenSource.Token.IsCancellationRequested)
                    {
                        IsRunning = true;
                        
                        try
                        {
                            actionToExecute();
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($"execute task {description} error : {e}");
                        }
                        finally
                        {
                            // The pause follows every run, whether it failed or not, and holds the
                            // pool thread for the whole interval.
                            Thread.Sleep(eachTaskTimeSpan);
                        }
                    }

                    IsRunning = false;
                }, _tokenSource.Token);

                // The token is made after the task has started and carries its description and
                // Task id.
                Token = new TaskToken(description,task.Id);
            }

            public void Cancel(TaskToken token)
            {
                // Reference comparison, so a token from another task does nothing.
                if (token == Token)
                {
                    try
                    {
                        _tokenSource.Cancel();
                    }
                    catch (ObjectDisposedException e)
                    {
                        Logger.WriteLineWarn($"executing task {token.Description} already disposed : {e}");
                    }
                    catch (AggregateException ae)
                    {
                        foreach (var e in ae.InnerExceptions)
                        {
                            Logger.WriteLineWarn($"executing task {token.Description} exception : {e}");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plain holder of a description and a task id with no equality override, so two tokens with
    /// the same values are still different keys.
    /// </summary>
    public class TaskToken
    {
        public string Description { get; }

        public int TaskId { get; }
        
        public TaskToken(string description,int taskId)
        {
            Description = description;
            TaskId = taskId;
        }
    }

}
