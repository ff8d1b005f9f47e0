/*
 * Pools idle channels for reuse. GetChannel hands out a pooled channel, or builds one through the
 * creator delegate, wrapped in a proxy. Disposing that proxy calls Put to return the channel. Idle
 * channels live in a dictionary keyed by Id, and a blocking queue holds their Ids in order. While
 * a channel is idle the factory listens for its Closed event and drops it; while it is leased that
 * handler is detached. Disposing the factory closes every idle channel except the optional sample.
 */
using System;
using System.Collections.Concurrent;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class ChannelFactory<T> : IChannelFactory, IDisposable where T : Channel
    {
        private readonly ConcurrentDictionary<long, T> _channels = new ConcurrentDictionary<long, T>();
        private readonly BlockingCollection<long> _channelIds = new BlockingCollection<long>();
        private readonly int _maxInventory;
        private readonly T _sampleChannel;
        private readonly Func<T> _channelCreator;
        private bool _disposed;

        public ChannelFactory(Func<T> channelCreator, int maxInventory = 4, T sampleChannel = null)
        {
            _channelCreator = channelCreator;
            _maxInventory = maxInventory;
            _sampleChannel = sampleChannel;
            if (_sampleChannel != null)
                Put(_sampleChannel);
        }

        ~ChannelFactory()
        {
            DoDispose();
        }

        protected virtual IChannelProxy MakeChannelProxy(T channel)
        {
            return new ChannelProxy<T>(channel, this);
        }

        public IChannelProxy GetChannel()
        {
            T channel;
            if (_channelIds.TryTake(out var channelId))
            {
                // If an idle channel closed, OnChannelClosed removed its entry but its Id stayed
                // in the queue, so a fresh channel is created instead.
                if (!_channels.TryRemove(channelId, out channel))
                {
                    channel = _channelCreator();
                    if (channel == null)
                        throw new NullReferenceException("Channel can not be created2.");
                }
            }
            else
            {
                channel = _channelCreator();
                if (channel == null)
                    throw new NullReferenceException("Channel can not be created1.");
            }

            // Detached so that closing a leased channel does not reach OnChannelClosed, which
            // would throw because the channel is no longer in the dictionary.
            channel.Closed -= OnChannelClosed;

            return MakeChannelProxy(channel);
        }

        internal void Put(T channel)
        {
            // With maxInventory 4 and a sample channel, maxCount is 3. A returned non-sample
            // channel is then closed once the dictionary already holds 3 entries, the sample
            // counted among them.
            var maxCount = _sampleChannel != null ? _maxInventory - 1 : _maxInventory;
            if (channel != _sampleChannel && _channels.Count >= maxCount)
            {
                channel.Close();
                return;
            }

            if (_channels.TryAdd(channel.Id, channel))
            {
                _channelIds.Add(channel.Id);
                channel.Closed += OnChannelClosed;
            }
        }

        private void OnChannelClosed(object sender, EventArgs eventArgs)
        {
            var channel = (T) sender;
            channel.Closed -= OnChannelClosed;
            var channelId = channel.Id;
            if (!_channels.TryRemove(channelId, out var ch) || ch != channel)
                throw new InvalidOperationException("Can not find the channel from the factory.");
        }

        private void DoDispose()
        {
            if (!_disposed)
            {
                while (_channelIds.Count > 0)
                    if (_channelIds.TryTake(out var channelId))
                    {
                        if (_channels.TryRemove(channelId, out var channel))
                        {
                            channel.Closed -= OnChannelClosed;
                            if (channel != _sampleChannel)
                                channel.Close();
                        }
                    }

                // After this, Put's queue Add throws ObjectDisposedException, which ChannelProxy
                // catches.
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
