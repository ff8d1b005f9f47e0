/*
 * Keeps every registered CacheStream in a static list and disposes it, which deletes its file, as
 * soon as its reference count drops to zero or below. The list also keeps each stream alive in the
 * meantime.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.IUS.Common.IO
{
    //管理所使用的CacheStream，看是否引用计数为0，若是则丢弃该CachStream
    internal class CacheStreamManager
    {
        /// <summary>
        /// Holds strong references, so a registered stream is not garbage-collected before its
        /// count reaches zero.
        /// </summary>
        private static readonly IList<CacheStream> CacheStreams = new List<CacheStream>();

        public static void Register(CacheStream cacheStream)
        {
            // Registering the same stream twice is ignored, so its handler is attached only once.
            if (!CacheStreams.Contains(cacheStream))
            {
                cacheStream.ReferenceCountChanged += OnCacheStreamReferenceCountChanged;
                CacheStreams.Add(cacheStream);
                // Checks the count right away, so a stream registered with no references is
                // disposed on the spot.
                OnCacheStreamReferenceCountChanged(cacheStream, EventArgs.Empty);
            }
        }

        private static void OnCacheStreamReferenceCountChanged(object sender, EventArgs eventArgs)
        {
            var cacheStream = (CacheStream)sender;
            // Removing before disposing means a stream is disposed through this path at most once,
            // even if the count keeps falling.
            if (cacheStream.ReferenceCount <= 0)
            {
                CacheStreams.Remove(cacheStream);
                cacheStream.Dispose();
            }
        }
    }
}
