/*
 * Pools channels of one type for reuse and hands them out wrapped in proxies. GetChannel takes a
 * queued Id when one is available and otherwise builds a fresh channel with the creator delegate.
 * Disposing the proxy calls Put, which either keeps the channel or closes it when the pool is
 * full. A pooled channel that closes while idle is dropped from the dictionary by OnChannelClosed,
 * but its Id stays queued, so GetChannel later finds no entry and creates a replacement. An
 * optional sample channel is pooled at construction and is never closed by the factory.
 */
using System;
using System.Collections.Concurrent;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Channels
{
    /// <summary>
    /// 工厂基类
    /// </summary>
    internal class ChannelFactory<T> : IChannelFactory where T : Channel
    {
        private readonly ConcurrentDictionary<long, T> _channels;
        private readonly BlockingCollection<long> _channelIds;
        private readonly int _maxInventory;
        private readonly T _sampleChannel;
        private readonly Func<T> _channelCreator;
        private bool _disposed;
        public ChannelFactory(Func<T> channelCreator, int maxInventory = 4, T sampleChannel = null)
        {
            _channels = new ConcurrentDictionary<long, T>();
            _channelIds = new BlockingCollection<long>();
            _channelCreator = channelCreator;
            _maxInventory = maxInventory;
            _sampleChannel = sampleChannel;
            if (_sampleChannel != null)
            {
                Put(_sampleChannel);
            }
        }

        ~ChannelFactory()
        {
            DoDispose();
        }
        /// <summary>
        /// 创建子类型代理的实例
        /// </summary>
        protected virtual IChannelProxy MakeChannelProxy(T channel)
        {
            return new ChannelProxy<T>(channel, this);
        }

        /// <summary>
        /// 从工厂中获取频道的顶级接口代理
        /// </summary>
        public IChannelProxy GetChannel()
        {
            if (_channelIds.TryTake(out var channelId))
            {
                if (!_channels.TryRemove(channelId, out var channel))
                {
                    channel = _channelCreator();
                    if (channel == null)
                    {
                        throw new NullReferenceException($"Channel can not be created2.");
                    }
                }
                // The idle-close handler is unhooked while the channel is checked out, so closing
                // it no longer touches the pool; Put hooks it again when the channel returns.
                channel.Closed -= OnChannelClosed;
                return MakeChannelProxy(channel);
            }
            else
            {
                var channel = _channelCreator();
                if (channel == null)
                {
                    throw new NullReferenceException($"Channel can not be created1.");
                }
                channel.Closed -= OnChannelClosed;
                return MakeChannelProxy(channel);
            }
        }

        /// <summary>
        /// 将频道回收到工厂中
        /// </summary>
        internal void Put(T channel)
        {
            // The sample takes one slot. With maxInventory 4 and a sample, total is 3, so a
            // returned non-sample channel is closed once three channels are already held, counting
            // the sample if it is pooled.
            var total = _sampleChannel != null ? _maxInventory - 1 : _maxInventory;
            if (channel != _sampleChannel && _channels.Count >= total)
            {
                channel.Close();
            }
            else
            {
                // TryAdd fails for an Id that is already pooled, and then the Id is not queued a
                // second time. After DoDispose, the queue Add throws ObjectDisposedException,
                // which ChannelProxy catches.
                if (_channels.TryAdd(channel.Id, channel))
                {
                    _channelIds.Add(channel.Id);
                    channel.Closed += OnChannelClosed;
                }
            }
        }

        private void OnChannelClosed(object sender, EventArgs eventArgs)
        {
            var channel = (T)sender;
            // ReSharper disable once DelegateSubtraction
            channel.Closed -= OnChannelClosed;
            var channelId = channel.Id;
            // Throws if the pool no longer holds this exact instance under its Id, so the failure
            // reaches whoever raised Closed.
            if (!_channels.TryRemove(channelId, out var theChannel) || theChannel != channel)
            {
                throw new InvalidOperationException("Can not find the channel from the factory.");
            }
        }

        private void DoDispose()
        {
            if (!_disposed)
            {
                // Drains every queued Id and closes each pooled channel except the sample. It then
                // disposes the queue, so later Put calls that reach it throw
                // ObjectDisposedException.
                while (_channelIds.Count > 0)
                {
                    if (_channelIds.TryTake(out var channelId))
                    {
                        if (_channels.TryRemove(channelId, out var channel))
                        {
                            // ReSharper disable once DelegateSubtraction
                            channel.Closed -= OnChannelClosed;
                            if (channel != _sampleChannel)
                            {
                                channel.Close();
                            }
                        }
                    }
                }
                _channelIds.Dispose();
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
