/*
 * Wraps one leased channel and returns it to the ChannelFactory that issued it when the proxy is
 * disposed or finalized. If the factory is already disposed, Put throws ObjectDisposedException
 * and the channel is closed instead; _disposed makes either path run at most once.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    /// <summary>
    /// 一个Channel的代理，用在Factory里面
    /// </summary>
    // ReSharper disable once RedundantExtendsListEntry
    internal class ChannelProxy<T> : IChannelProxy, IDisposable
        where T : Channel
    {
        protected readonly T Channel;
        /// <summary>
        /// Must be the factory that issued Channel, because Put adds the channel to that factory's
        /// pool.
        /// </summary>
        protected readonly ChannelFactory<T> _factory;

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

        protected virtual void DoDispose()
        {
            //自析构实现不用丢出异常
            if (!_disposed)
            {
                try
                {
                    //Channel归还给工厂
                    _factory.Put(Channel);
                }
                catch (ObjectDisposedException)
                {
                    //当工厂已经释放之后，外部才释放（无故障）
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
