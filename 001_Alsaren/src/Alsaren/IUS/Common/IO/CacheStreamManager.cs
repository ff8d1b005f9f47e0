/*
 * Keeps registered cache streams in a static list until their reference count falls to zero, then
 * removes and disposes them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Alsaren.IUS.Common.IO
{
    internal class CacheStreamManager
    {
        private static readonly IList<CacheStream> CacheStreams = new List<CacheStream>();

        public static void Register(CacheStream cacheStream)
        {
            if (!CacheStreams.Contains(cacheStream))
            {
                cacheStream.ReferenceCountChanged += OnCacheStreamReferenceCountChanged;
                CacheStreams.Add(cacheStream);
                // The count is checked right away, so a stream registered with no references left
                // is disposed, and its file deleted, at once.
                OnCacheStreamReferenceCountChanged(cacheStream, EventArgs.Empty);
            }
        }

        private static void OnCacheStreamReferenceCountChanged(object sender, EventArgs eventArgs)
        {
            var cacheStream = (CacheStream) sender;
            if (cacheStream.ReferenceCount <= 0)
            {
                CacheStreams.Remove(cacheStream);
                cacheStream.Dispose();
            }
        }
    }
}
