/*
 * Tracks live channels by Id in a thread-safe dictionary so they can be closed together; adding an
 * Id that is already present replaces the stored channel, and removing an absent one only logs a
 * warning.
 */
using System.Collections.Concurrent;
using System.Linq;
using Alsaren.IUS.Common.Log;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class ChannelCollection
    {
        public int Count => _channels.Count;

        private readonly ConcurrentDictionary<int, Channel> _channels =
            new ConcurrentDictionary<int, Channel>();

        public void AddChannel(Channel channel)
        {
            _channels.AddOrUpdate(channel.Id, id => channel, (id, existChannel) => channel);
        }

        public void RemoveChannel(Channel channel)
        {
            _channels.TryRemove(channel.Id, out var removedChannel);
            if (removedChannel == null)
            {
                Logger.WriteLineWarn($"Channel:{channel.Id} not found in collection");
            }
        }

        public void Close()
        {
            // Closing works on a snapshot, so channels added or removed during the loop do not
            // change which ones get closed.
            var channels = _channels.Values.ToArray();
            foreach (var channel in channels)
            {
                channel.Close();
            }
        }
    }
}
