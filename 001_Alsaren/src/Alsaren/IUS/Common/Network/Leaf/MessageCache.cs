/*
 * Holds messages by transfer token in a list guarded by one lock, each stamped with its creation
 * time. Entries older than ten minutes are removed whenever CleanCaches runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    internal class MessageCache
    {

        private readonly IList<MessageCacheItem> _caches;
        /// <summary>
        /// Ten minutes in milliseconds: 1000*60*10 = 600000. Below it is compared as 600000 * 10000
        /// = 6,000,000,000 ticks.
        /// </summary>
        private const int Timeout = 1000*60*10;
        private readonly object _locker = new object();

        public MessageCache()
        {
            _caches = new List<MessageCacheItem>();
        }

        public bool CacheExists(TransferToken token)
        {
            lock (_locker)
            {
                // Token == compares ids, so a different token object with the same id matches.
                return _caches.Any(x => x.Token == token);
            }
        }

        public Message GetCachedMessage(TransferToken token)
        {

            lock (_locker)
            {
                var cache = _caches.FirstOrDefault(x => x.Token == token);
                return cache?.Message;
            }
        }

        /// <summary>
        /// A token already present keeps its first message; the new one is ignored.
        /// </summary>
        public void AddMessage(TransferToken token, Message message)
        {
            lock (_locker)
            {
                var result = _caches.FirstOrDefault(x => x.Token == token);
                if (result == null)
                {
                    var cache = new MessageCacheItem(token, message);
                    _caches.Add(cache);
                }
            }

        }

        public void RemoveCache(TransferToken token)
        {
            lock (_locker)
            {
                var resultCache = _caches.FirstOrDefault(x => x.Token == token);
                if (resultCache != null)
                {
                    _caches.Remove(resultCache);
                }
            }

        }

        public void CleanCaches()
        {
            lock (_locker)
            {
                // Iterates over a copy because entries are removed from the list inside the loop.
                var caches = _caches.ToArray();
                foreach (var cache in caches)
                {
                    var currentTicks = DateTime.Now.Ticks;

                    if (currentTicks - cache.CreateTicks > TimeSpan.TicksPerMillisecond * Timeout)
                    {
                        _caches.Remove(cache);
                    }
                }
            }

        }
    }

    internal class MessageCacheItem
    {
        public TransferToken Token { get; }

        public Message Message { get; }

        public long CreateTicks { get; }

        public MessageCacheItem(TransferToken token, Message message)
        {
            Token = token;
            Message = message;
            CreateTicks = DateTime.Now.Ticks;
        }
    }
}
