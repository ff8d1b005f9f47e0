/*
 * Remembers the message stored for each transfer token, under one lock, until it is removed or
 * aged out. AddMessage keeps the first message per token and ignores later ones. The lookups
 * search the list linearly by token equality, and CleanCaches drops items older than ten minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    /// <summary>
    /// 信息缓存
    /// </summary>
    internal class MessageCache
    {
        private readonly IList<MessageCacheItem> _caches;
        /// <summary>
        /// Age limit in milliseconds: 600000 times TimeSpan.TicksPerMillisecond (10000) gives
        /// 6,000,000,000 ticks. This fits because the long factor widens the int product to long.
        /// </summary>
        private const int Timeout = 600000;
        private readonly object _locker = new object();

        public MessageCache()
        {
            _caches = new List<MessageCacheItem>();
        }

        public bool CacheExists(TransferToken token)
        {
            lock (_locker)
            {
                // Reads do not look at an item's age, so an expired entry stays visible until
                // CleanCaches runs.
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

        public void AddMessage(TransferToken token, Message message)
        {
            lock (_locker)
            {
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
                {
                    _caches.Remove(cache);
                }
            }
        }

        /// <summary>
        /// 按超时时间清理信息缓存
        /// </summary>
        public void CleanCaches()
        {
            lock (_locker)
            {
                // Iterates over a copy, because removing from a List while enumerating it would
                // throw.
                var caches = _caches.ToArray();
                foreach (var messageCacheItem in caches)
                {
                    if ((DateTime.Now.Ticks - messageCacheItem.CreateTicks) > Timeout * TimeSpan.TicksPerMillisecond)
                    {
                        _caches.Remove(messageCacheItem);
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
            // Creation time is taken in local-clock ticks, the same clock that CleanCaches
            // compares against.
            CreateTicks = DateTime.Now.Ticks;
        }
    }

}
