/*
 * Watches a ClientLeaf connection by polling Echo on the thread pool. Start bumps a generation
 * counter and, after five seconds, begins a loop where each check waits on a shared event before
 * scheduling the next. A failed echo closes the leaf if it is online and raises Offlined. Stop, or
 * a later Start, ends a running loop because each step compares its captured generation with the
 * current one.
 */
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    class ConnectionKeeper
    {
        /// <summary>
        /// Seconds waited between checks. Start sets 5 and a failed echo sets 1, and nothing else
        /// changes it, so the warning is written only on the first failure after each Start.
        /// </summary>
        private int _chechInterminal = 5;
        private readonly ManualResetEvent _waitEvent = new ManualResetEvent(false);
        private ClientLeaf _clientLeaf;
        public event EventHandler Offlined;
        private volatile bool _stopped;
        private int _generation;
        public ConnectionKeeper(ClientLeaf clientLeaf)
        {
            _clientLeaf = clientLeaf;
        }
        public void Start()
        {
            _stopped = false;
            // A loop left from an earlier Start holds an older value and exits at its next
            // generation check.
            var generation = Interlocked.Increment(ref _generation);
            _chechInterminal = 5;
            _waitEvent.Reset();
            Task.Run(async () =>
            {
                await Task.Delay(5000);
                if (!_stopped && generation == Volatile.Read(ref _generation))
                    DoCheck(generation);
            });
        }
        public void Stop()
        {
            _stopped = true;
            _waitEvent.Set();
        }
        private void ExecuteDoCheck(int generation)
        {
            try
            {
                var echo = _clientLeaf.Echo();
                if (!echo)
                {
                    if (_clientLeaf.Online)
                        _clientLeaf.Close();
                    if (!_stopped && generation == Volatile.Read(ref _generation))
                    {
                        if (_chechInterminal != 1)
                            Logger.WriteLineWarn("Connect to server fail,do Offline");
                        _chechInterminal = 1;
                        OnOfflined();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Connect to server error:{ex}");
            }
            if (!_stopped && generation == Volatile.Read(ref _generation))
            {
                // Stop sets this event, so the wait ends early instead of running the full
                // interval.
                _waitEvent.WaitOne(TimeSpan.FromSeconds(_chechInterminal));
                if (!_stopped && generation == Volatile.Read(ref _generation))
                {
                    DoCheck(generation);
                }
            }
        }

        private void DoCheck(int generation)
        {
            // Each check runs as a new task instead of nesting calls on the same stack.
            Task.Run(() => ExecuteDoCheck(generation));
        }
        private void OnOfflined()
        {
            Offlined?.Invoke(this, EventArgs.Empty);
        }
    }
}
