/*
 * Wraps a leased channel and returns it to its factory through Put when disposed or finalized, at
 * most once per proxy.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class ChannelProxy<T> : IChannelProxy where T : Channel
    {
        private readonly ChannelFactory<T> _factory;

        private bool _disposed;

        public ChannelProxy(T channel, ChannelFactory<T> factory)
        {
            Channel = channel;
            _factory = factory;
        }

        protected readonly T Channel;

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
                    // Once the factory is disposed its Id queue rejects the return, so the channel
                    // is closed here instead.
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
