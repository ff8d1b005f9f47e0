/*
 * Tracks live channels by Id in a thread-safe dictionary so a leaf can count, drop and bulk-close
 * them; AddChannel silently ignores a channel whose Id is already present.
 */
using System.Collections.Concurrent;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class ChannelCollection
    {
        private readonly ConcurrentDictionary<int, IChannel> _channels = new ConcurrentDictionary<int, IChannel>();
        public int Count => _channels.Count;

        public void AddChannel(IChannel channel)
        {
            _channels.TryAdd(channel.Id, channel);
        }

        public void RemoveChannel(IChannel channel)
        {
            _channels.TryRemove(channel.Id, out var removedChannel);
            // A null out value means no entry had this Id, and that case only logs a warning.
            if (removedChannel == null)
            {
                Logger.WriteLineWarn($"Channel:{channel.Id} not found in collection");
            }
        }

        public void Close()
        {
            foreach (var channel in _channels.Values)
            {
                channel.Close();
            }
            _channels.Clear();
        }
    }
}
