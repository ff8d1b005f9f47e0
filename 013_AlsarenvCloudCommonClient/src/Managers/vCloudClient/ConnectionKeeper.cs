/*
 * Polls the server through ClientLeaf.Echo on a background chain of tasks and raises Offlined when
 * an echo fails. Start bumps a generation counter, waits five seconds, then runs checks that each
 * reschedule after waiting _chechInterminal seconds on a shared event. Stop sets that event and a
 * flag, and a chain whose generation is no longer current stops rescheduling.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    ///     check connection
    /// </summary>
    public class ConnectionKeeper
    {
        private ClientLeaf _clientLeaf;
        /// <summary>
        /// Seconds between checks. Start sets it to 5, and the first failed echo drops it to 1,
        /// where it stays until the next Start.
        /// </summary>
        private int _chechInterminal = 5;
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        private volatile bool _stopped;
        /// <summary>
        /// Each Start increments this, and a chain keeps the value it began with, so only the
        /// latest chain keeps running.
        /// </summary>
        private int _generation;
        public event EventHandler Offlined;

        public ConnectionKeeper(ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
        }

        /// <summary>
        ///     start keep connection
        /// </summary>
        public void Start()
        {
            _stopped = false;
            var generation = Interlocked.Increment(ref _generation);
            _chechInterminal = 5;
            // Clears a Set left by an earlier Stop; otherwise every wait would return at once.
            _waitEvent.Reset();
            Task.Run(async () =>
            {
                await Task.Delay(5000);
                if (!_stopped && generation == Volatile.Read(ref _generation))
                    DoCheck(generation);
            });
        }

        /// <summary>
        ///     Stop the heartbeat check thread
        /// </summary>
        public void Stop()
        {
            _stopped = true;
            _waitEvent.Set();
        }

        private void ExecuteDoCheck(int generation)
        {
            try
            {
                if (!_clientLeaf.Echo())
                {
                    if (_clientLeaf.Online)
                    {
                        _clientLeaf.Close();
                    }
                    if (!_stopped && generation == Volatile.Read(ref _generation))
                    {
                        // Warns only on the first failure since Start; later failures still raise
                        // Offlined but log nothing.
                        if (_chechInterminal != 1)
                        {
                            Logger.WriteLineWarn("Connect to server fail,do Offline");
                        }

                        _chechInterminal = 1;
                        OnOfflined();
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the chain still reschedules below.
                Logger.WriteLineError(string.Format("Connect to server error:{0}",ex));
            }
            if (!_stopped && generation == Volatile.Read(ref _generation))
            {
                // Sleeps the interval in seconds, but Stop sets the event so the wait ends at once
                // and no further check is scheduled. A chain from an earlier Start also ends here.
                _waitEvent.WaitOne(TimeSpan.FromSeconds(_chechInterminal));
                if (!_stopped && generation == Volatile.Read(ref _generation))
                {
                    DoCheck(generation);
                }
            }
        }

        private void DoCheck(int generation)
        {
            // Each check runs on a fresh pool task, so the chain never deepens the stack.
            Task.Run(() => ExecuteDoCheck(generation));
        }

        private void OnOfflined()
        {
            Offlined?.Invoke(this, EventArgs.Empty);
        }
    }
}
