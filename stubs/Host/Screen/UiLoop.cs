// Part of the Xamarin.Forms platform stand-in: the UI thread is the program's main loop. Work posted from any thread
// (Device.BeginInvokeOnMainThread, await continuations, timers, typed commands) runs here, one item at a time.
// The loop is not idle while work is queued or an HTTP request of the program is unanswered.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Stubs.Host
{
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        long lastWork = Stopwatch.GetTimestamp();
        int requests;
        int threadId;
        bool stopped;

        public UiLoop()
        {
            DiagnosticListener.AllListeners.Subscribe(new RequestWatch(this));
        }

        public bool IsUiThread => Environment.CurrentManagedThreadId == threadId;

        /// <summary>How long the loop has had nothing to do.</summary>
        public TimeSpan Idle => queue.Count > 0 || Volatile.Read(ref requests) > 0 ? TimeSpan.Zero
            : Stopwatch.GetElapsedTime(Interlocked.Read(ref lastWork));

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
                Interlocked.Exchange(ref lastWork, Stopwatch.GetTimestamp());
            }
        }

        // HttpClient tells of each request's start and end through its DiagnosticListener.
        sealed class RequestWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            readonly UiLoop loop;

            public RequestWatch(UiLoop loop) => this.loop = loop;

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this);
            }

            // The requests whose start this loop saw: one already running when the loop was made ends uncounted.
            readonly ConcurrentDictionary<object, bool> started = new ConcurrentDictionary<object, bool>();

            public void OnNext(KeyValuePair<string, object> e)
            {
                var request = e.Value?.GetType().GetProperty("Request")?.GetValue(e.Value);
                if (request == null)
                    return;
                if (e.Key == "System.Net.Http.HttpRequestOut.Start" && started.TryAdd(request, true))
                    Interlocked.Increment(ref loop.requests);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop" && started.TryRemove(request, out _))
                {
                    Interlocked.Exchange(ref loop.lastWork, Stopwatch.GetTimestamp());
                    Interlocked.Decrement(ref loop.requests);
                }
            }

            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
