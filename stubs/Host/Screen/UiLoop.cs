// Part of the Xamarin.Forms platform stand-in: the UI thread is the program's main loop. Work posted from any thread
// (Device.BeginInvokeOnMainThread, await continuations, timers, typed commands) runs here, one item at a time.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Stubs.Host
{
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Stopwatch sinceLastWork = Stopwatch.StartNew();
        int threadId;
        bool stopped;

        public bool IsUiThread => Environment.CurrentManagedThreadId == threadId;

        /// <summary>How long the loop has had nothing to do.</summary>
        public TimeSpan Idle => queue.Count > 0 ? TimeSpan.Zero : sinceLastWork.Elapsed;

        public void Post(Action action) => queue.Add(action);

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

        /// <summary>Runs the action on the loop and waits for it.</summary>
        public void Invoke(Action action)
        {
            if (IsUiThread)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw error;
        }

        public void Stop() => Post(() => stopped = true);

        /// <summary>Runs posted work on the calling thread until Stop; onIdle runs whenever the queue is empty a while.</summary>
        public void Run(Action onIdle)
        {
            threadId = Environment.CurrentManagedThreadId;
            SetSynchronizationContext(this);
            while (!stopped)
            {
                if (!queue.TryTake(out var action, 100))
                {
                    onIdle?.Invoke();
                    continue;
                }
                try { action(); }
                catch (Exception e) { Console.Error.WriteLine("(error in the app: " + e + ")"); }
                sinceLastWork.Restart();
            }
        }
    }
}
