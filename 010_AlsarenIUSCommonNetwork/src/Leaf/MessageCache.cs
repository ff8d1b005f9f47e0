/*
 * Keeps messages keyed by TransferToken together with their creation time, guarded by one lock so
 * every method may be called from several threads. Lookups are linear scans that compare tokens
 * with ==. Entries expire only when CleanCaches is called; nothing removes them automatically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Network.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class MessageCache
    {
        private readonly IList<MessageCacheItem> _caches;

        /// <summary>
        /// 10 minutes
        /// </summary>
        private const int Timeout = 60 * 1000 * 10;

        private readonly object _locker = new object();

        public MessageCache()
        {
            _caches = new List<MessageCacheItem>();
        }

        public bool CacheExists(TransferToken token)
        {
            lock (_locker)
            {
                return _caches.Any(x => x.Token == token);
            }
        }

        public Message GetCachedMessage(TransferToken token)
        {
            lock (_locker)
            {
                return _caches.FirstOrDefault(x => x.Token == token)?.Message;
            }
        }

        public void AddMessage(TransferToken token, Message message)
        {
            lock (_locker)
            {
                // If the token is already present, the first message is kept and the new one is
                // dropped.
                var cache = _caches.FirstOrDefault(x => x.Token == token);
                if (cache == null)
                {
                    _caches.Add(new MessageCacheItem(token, message));
                }
            }
        }

        public void RemoveCache(TransferToken token)
        {
            lock (_locker)
            {
                var cache = _caches.FirstOrDefault(x => x.Token == token);
                if (cache != null)
                    _caches.Remove(cache);
            }
        }

        public void CleanCaches()
        {
            lock (_locker)
            {
                // Iterates over a copy so entries can be removed from the list during the loop.
                var toRemove = _caches.ToArray();
                foreach (MessageCacheItem t in toRemove)
                {
                    // Age is measured in milliseconds from DateTime.Now ticks. An entry created
                    // 600,001 ms ago exceeds Timeout (600,000) and is removed.
                    if ((DateTime.Now.Ticks - t.CreateTicks) / TimeSpan.TicksPerMillisecond > Timeout)
                    {
                        _caches.Remove(t);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records its creation time so CleanCaches can age the entry out.
    /// </summary>
    class MessageCacheItem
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
