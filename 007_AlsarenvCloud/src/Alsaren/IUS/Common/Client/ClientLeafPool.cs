/*
 * Keeps idle ClientLeaf connections per URL so requests can reuse them instead of opening new
 * ones. GetLeafProxy takes an idle leaf for the URL or builds one through the creator delegate,
 * then wraps it in a proxy that forwards every send. Disposing the proxy hands the leaf back
 * through PutLeafProxy. PutLeafProxy either queues the leaf for the next caller or closes it once
 * the pool is full or disposed. Pool Dispose closes every queued leaf.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Client
{
    /// <summary>
    /// 直接管理了ClientLeaf连接，保证有足够个ClientLeaf用于发送请求。
    /// </summary>
    internal class ClientLeafPool
    {
        private readonly Func<string, ClientLeaf> _leafCreator;
        /// <summary>
        /// Caps idle leaves summed over all URLs, not per URL, and defaults to the processor count.
        /// Example: with 4 processors and 4 leaves already queued, a fifth returned leaf is closed.
        /// </summary>
        public int MaxCapacity { get; set; }
        /// <summary>
        /// Counts only idle leaves across all URLs; leaves currently held by proxies are not
        /// included.
        /// </summary>
        public int Count => _clientLeaves.Sum(x => x.Value.Count);
        private readonly ConcurrentDictionary<string, BlockingCollection<ClientLeaf>> _clientLeaves = new ConcurrentDictionary<string, BlockingCollection<ClientLeaf>>();
        private volatile bool _disposed;
        public ClientLeafPool(Func<string, ClientLeaf> leafCreator)
        {
            _leafCreator = leafCreator ?? throw new NullReferenceException(nameof(leafCreator));
            MaxCapacity = Environment.ProcessorCount;
        }

        #region GetLeafProxy

        public IClientLeafProxy GetLeafProxy(string url)
        {
            var leafQueue = _clientLeaves.GetOrAdd(url, u => new BlockingCollection<ClientLeaf>());
            // TryTake never blocks, so an empty queue falls through to creating a fresh leaf.
            if (!leafQueue.TryTake(out var clientLeaf))
            {
                clientLeaf = _leafCreator(url);
            }
            return new ClientLeafProxy(url, clientLeaf, this);
        }

        private void PutLeafProxy(ClientLeafProxy leafProxy)
        {
            // After Dispose the queues are disposed too, so a returned leaf is closed.
            if (_disposed || Count >= MaxCapacity)
            {
                leafProxy.ClientLeaf.Close();
                return;
            }
            var queue = _clientLeaves.GetOrAdd(leafProxy.Url, u => new BlockingCollection<ClientLeaf>());
            queue.Add(leafProxy.ClientLeaf);
        }
        #endregion

        public void Dispose()
        {
            _disposed = true;
            foreach (BlockingCollection<ClientLeaf> queue in _clientLeaves.Values)
            {
                while (queue.Count > 0)
                {
                    if (queue.TryTake(out ClientLeaf leaf))
                    {
                        leaf.Close();
                    }
                }

                queue.Dispose();
            }
        }

        /// <summary>
        /// Short-lived handle over one leaf; callers should dispose it once their sends finish so
        /// the leaf can be reused.
        /// </summary>
        private class ClientLeafProxy : IClientLeafProxy, IDisposable
        {
            private bool _disposed;
            private readonly ClientLeafPool _pool;
            public string Url { get; }
            public ClientLeaf ClientLeaf { get; }

            public ClientLeafProxy(string url, ClientLeaf clientLeaf,ClientLeafPool pool)
            {
                Url = url;
                ClientLeaf = clientLeaf;
                _pool = pool;
            }

            ~ClientLeafProxy()
            {
                // 终结器线程上不将连接归还到池中
                _disposed = true;
            }

            public Message Send(Message message, int timeout = 0)
            {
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
                if (!_disposed)
                {
                    // The leaf goes back to the pool only on an explicit Dispose; the flag stops a
                    // second Dispose from queueing the same leaf twice.
                    _pool.PutLeafProxy(this);
                    _disposed = true;
                }
            }

            public void Dispose()
            {
                DoDispose();
                GC.SuppressFinalize(this);
            }
        }
    }
}
