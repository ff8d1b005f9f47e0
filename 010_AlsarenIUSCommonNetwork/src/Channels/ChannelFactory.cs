/*
 * Pools idle channels for reuse. GetChannel hands out a pooled or newly created channel wrapped in
 * a proxy, and disposing that proxy gives the channel back through Put. Idle channels sit in a
 * dictionary keyed by Id and in a queue of Ids. If an idle channel closes on its own,
 * OnChannelClosed drops it from the dictionary, and GetChannel later meets its stale Id by
 * creating a new channel. An optional sample channel is stored first and is never closed by the
 * factory.
 */
using System;
using System.Collections.Concurrent;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class ChannelFactory<T> : IChannelFactory, IDisposable
    where T : Channel
    {
        private readonly ConcurrentDictionary<long, T> _channels;
        /// <summary>
        /// Sets the order in which idle Ids are handed out; it may still hold Ids whose channels
        /// have already left _channels.
        /// </summary>
        private readonly BlockingCollection<long> _channelIds;

        private readonly int _maxInventory;
        protected T SampleChannel;

        private readonly Func<T> _channelCreator;

        private bool _disposed;

        public ChannelFactory(Func<T> channelCreator, int maxInventory = 4, T sampleChannel = null)
        {
            _channels = new ConcurrentDictionary<long, T>();
            _channelIds = new BlockingCollection<long>();
            _channelCreator = channelCreator;

            _maxInventory = maxInventory;
            SampleChannel = sampleChannel;
            if (SampleChannel != null)
            {
                Put(SampleChannel);
            }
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
            // TryTake does not block: when no Id is queued, a new channel is created instead.
            if (_channelIds.TryTake(out var id))
            {
                //从字典中获取时，如果不存在，就再创建，如果通道创建时返回null，就抛异常
                if (!_channels.TryRemove(id, out channel))
                {
                    channel = _channelCreator();
                    if (channel == null)
                    {
                        throw new NullReferenceException("Channel can not be created2.");
                    }
                }
            }
            else
            {
                channel = _channelCreator();
                if (channel == null)
                {
                    throw new NullReferenceException("Channel can not be created1.");
                }
            }

            //必须移除自己，不能再关闭自己
            channel.Closed -= OnChannelClosed;

            // The proxy carries this factory so that disposing it can call Put.
            return MakeChannelProxy(channel);
        }

        internal void Put(T channel)
        {
            //如果字典的连接数已经超越了最大值，就不加进去，直接关闭
            //如果字典中存在这个这个连接,也表示不加进去，直接关闭
            int maxCount = SampleChannel != null ? _maxInventory - 1 : _maxInventory;
            // The sample channel bypasses the limit. With maxInventory 4 and a sample, maxCount is
            // 3, so the sample plus two other channels are kept and any further channel is closed
            // instead of pooled.
            if (channel != SampleChannel && _channels.Count >= maxCount)
            {
                channel.Close();
                return;
            }

            // A channel whose Id is already stored is neither queued nor subscribed a second time.
            if (_channels.TryAdd(channel.Id, channel))
            {
                _channelIds.Add(channel.Id);
                channel.Closed += OnChannelClosed;
            }
        }

        //如果连接被意外关闭（一般是发生在网络异常），则Factory移除之
        private void OnChannelClosed(object sender, EventArgs eventArgs)
        {
            var channel = (T)sender;
            channel.Closed -= OnChannelClosed;
            int id = channel.Id;
            // An error is logged if the Id is gone or maps to a different channel instance.
            if (!_channels.TryRemove(id, out T value) || value != channel)
            {
                Logger.WriteLineError("Can not find the channel from the factory.");
            }
        }

        private void DoDispose()
        {
            if (!_disposed)
            {
                // Drains both collections, detaching the handler and closing every pooled channel
                // except the sample. Once the Id queue is disposed, a later Put that reaches it
                // throws ObjectDisposedException.
                while (_channelIds.Count > 0)
                {
                    if (_channelIds.TryTake(out var id) && _channels.TryRemove(id, out T channel))
                    {
                        channel.Closed -= OnChannelClosed;
                        if (channel != SampleChannel)
                        {
                            channel.Close();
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
            // DoDispose has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
    }
}
