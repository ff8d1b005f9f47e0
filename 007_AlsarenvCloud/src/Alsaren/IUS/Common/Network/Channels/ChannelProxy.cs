/*
 * Wraps a channel checked out from a ChannelFactory and, on Dispose or finalization, returns it to
 * that factory once; if the factory is already disposed, the channel is closed instead.
 */
using System;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Channels
{
    /// <summary>
    /// 频道顶级接口的代理类型
    /// </summary>
    internal class ChannelProxy<T> : IChannelProxy where T : Channel
    {
        /// <summary>
        /// Exposed to subclasses; the proxy never replaces it, so Put always receives the channel
        /// the proxy was created with.
        /// </summary>
        protected readonly T Channel;
        private readonly ChannelFactory<T> _factory;
        private bool _disposed;
        public ChannelProxy(T channel, ChannelFactory<T> factory)
        {
            Channel = channel;
            _factory = factory;
        }
        ~ChannelProxy()
        {
            DoDispose();
        }
        private void DoDispose()
        {
            if (!_disposed)
            {
                try
                {
                    _factory.Put(Channel);
                }
                catch (ObjectDisposedException)
                {
                    Channel.Close();
                }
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
