/*
 * Keeps display channels keyed by ChannelId in a concurrent dictionary, so calls from several
 * threads need no extra lock. Add replaces any channel with the same id, and Remove matches by id
 * only. GetChannels returns a copied list, and GetChannel returns null for an unknown id.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.vCloud.Common.Vid2
{
    public class DisplayChannelList
    {
        private readonly ConcurrentDictionary<string, DisplayChannel> _channels = new ConcurrentDictionary<string, DisplayChannel>();

        public void Add(DisplayChannel channel)
        {
            _channels.AddOrUpdate(channel.ChannelId, channel, (channelId, displayChannel) =>
            {
                return channel;
            });
        }

        public bool Remove(DisplayChannel channel)
        {
            return _channels.TryRemove(channel.ChannelId, out _);
        }

        public IList<DisplayChannel> GetChannels()
        {
            return _channels.Values.ToList();
        }

        public DisplayChannel GetChannel(string channelId)
        {
            if (_channels.TryGetValue(channelId, out var channel))
            {
                return channel;
            }

            return null;
        }
    }
}
