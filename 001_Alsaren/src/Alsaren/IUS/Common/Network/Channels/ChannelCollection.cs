/*
 * Keeps live channels keyed by their Id in a concurrent dictionary, so several threads can add,
 * remove and close them together.
 */
using System.Collections.Concurrent;
using System.Linq;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class ChannelCollection
    {
        private readonly ConcurrentDictionary<int, Channel> _channels = new ConcurrentDictionary<int, Channel>();

        public int Count => _channels.Count;

        public void AddChannel(Channel channel)
        {
            // Adding a channel whose Id is already present replaces the stored channel without
            // closing it.
            _channels.AddOrUpdate(channel.Id,
                id => { return channel; }, (id, existChannel) => { return channel; });
        }

        public void RemoveChannel(Channel channel)
        {
            _channels.TryRemove(channel.Id, out var removedChannel);

            if (removedChannel == null)
                Logger.WriteLineWarn(string.Format("Channel:{0} not found in collection", channel.Id));
        }

        public void Close()
        {
            // Closes from a snapshot, so the dictionary can change while channels are closing.
            foreach (var channel in _channels.Values.ToArray())
                channel.Close();
        }
    }
}
