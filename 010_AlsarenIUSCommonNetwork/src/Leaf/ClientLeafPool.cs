/*
 * Keeps idle ClientLeaf objects per URL and hands them out wrapped in proxies that return the leaf
 * when disposed or finalized. GetLeafProxy reuses an idle leaf or creates one through the supplied
 * function. Giving a leaf back keeps it unless the pool is disposed or already holds MaxCapacity
 * idle leaves across all URLs, in which case the leaf is closed.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    internal class ClientLeafPool
    {
        /// <summary>
        /// Limit on the total number of idle leaves across all URLs, not per URL; it starts at the
        /// processor count.
        /// </summary>
        public int MaxCapacity { get; set; }
        private readonly Func<string, ClientLeaf> _leafCreator;
        private readonly ConcurrentDictionary<string, BlockingCollection<ClientLeaf>> _clientLeaves = new ConcurrentDictionary<string, BlockingCollection<ClientLeaf>>();
        private volatile bool _disposed;
        
        public int Count
        {
            // Counts only idle leaves in the pool; leaves currently lent out through proxies are
            // not included.
            get { return _clientLeaves.Sum(x => x.Value.Count); }
        }
        public ClientLeafPool(Func<string, ClientLeaf> leafCreator)
        {            
            // A null creator is rejected with NullReferenceException, not ArgumentNullException.
            _leafCreator = leafCreator ?? throw new NullReferenceException(nameof(leafCreator));
            MaxCapacity = Environment.ProcessorCount;
        }

        public IClientLeafProxy GetLeafProxy(string url)
        {
            ClientLeaf leaf;
            var clientLeaves = _clientLeaves.GetOrAdd(url, u => new BlockingCollection<ClientLeaf>());
            // A leaf taken from the pool is removed from the idle count until its proxy is
            // disposed.
            if (!clientLeaves.TryTake(out leaf))
            {
                leaf = _leafCreator(url);
            }
            return new ClientLeafProxy(url, leaf, this);
        }

        private void PutLeafProxy(ClientLeafProxy leafProxy)
        {
            // When the pool is disposed or already holds MaxCapacity idle leaves, the returned
            // leaf is closed instead of kept.
            if (_disposed || Count >= MaxCapacity)
            {
                leafProxy.ClientLeaf.Close();
                return;
            }
            var clientLeaves = _clientLeaves.GetOrAdd(leafProxy.Url, u => new BlockingCollection<ClientLeaf>());
            // Leaves from the same URL are only ever reused for that URL.
            clientLeaves.Add(leafProxy.ClientLeaf);            
        }

        public void Dispose()
        {
            // Set before the queues are emptied, so leaves returned from now on are closed, not
            // queued.
            _disposed = true;
            foreach (var queue in _clientLeaves.Values)
            {
                while (queue.Count > 0)
                {
                    ClientLeaf leaf;
                    if(queue.TryTake(out leaf))
                        leaf.Close();
                }
                queue.Dispose();
            }
        }

        private class ClientLeafProxy : IClientLeafProxy, IDisposable
        {
            public string Url { get; }
            public ClientLeaf ClientLeaf { get; }
            private readonly ClientLeafPool _pool;
            private bool _disposed;
            public ClientLeafProxy(string url, ClientLeaf clientLeaf, ClientLeafPool pool)
            {
                Url = url;
                ClientLeaf = clientLeaf;
                _pool = pool;
            }

            /// <summary>
            /// If a proxy is never disposed, the finalizer still returns its leaf to the pool, or
            /// closes it.
            /// </summary>
            ~ClientLeafProxy()
            {
                DoDispose();
            }

            public Message Send(Message message, int timeout = 0)
            {
                // Calls the ClientLeafExtension.Send overload, so retries and the account-data
                // rewrite apply; the default timeout here is 0, not 10000.
                return ClientLeaf.Send(message, timeout);
            }

            public void Send(Message message, Action<SequenceSendResult> resultCallback)
            {
                ClientLeaf.Send(message, resultCallback);
            }
            public async Task<Message> SendAsync(Message message, int timeout = 0)
            {
                return await ClientLeaf.SendAsync(message, timeout);
            }
            public async Task SendAsync(Message message, Action<SequenceSendResult> resultCallback)
            {
                await ClientLeaf.SendAsync(message, resultCallback);
            }

            private void DoDispose()
            {
                // Guards against returning the same leaf twice when Dispose runs and the finalizer
                // would otherwise run too.
                if (_disposed) return;
                _pool.PutLeafProxy(this);
                _disposed = true;
            }

            public void Dispose()
            {
                DoDispose();
                GC.SuppressFinalize(this);
            }
        }
    }
}
