/*
 * Sets up the sending side of a leaf connection. It either wraps an existing OutputChannel or
 * handshakes on a raw TCP link, creating the channel only when the peer answers as a matching
 * input channel.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Tcp.Extensions;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class OutputChannelContext : ChannelContext
    {
        internal OutputChannelContext(string leafId, LeafMode mode, OutputChannel outputChannel, ITcp tcp)
            : base(leafId, mode, outputChannel, tcp)
        {
        }

        internal OutputChannelContext(string leafId, LeafMode mode, int channelId, ITcp tcp)
            : base(leafId, mode, tcp)
        {
            // Our identity goes out first, then the peer's leaf id, channel type and mode are read
            // back in that order. An OutputChannel is created only if the ids and modes match and
            // the peer reports InputChannel.
            Handshake();
            var peerLeafId = tcp.ReadString();
            var type = (ChannelType)tcp.ReadInt();
            var peerMode = (LeafMode)tcp.ReadInt();
            if (LeafId == peerLeafId && type == ChannelType.InputChannel && peerMode == Mode)
            {
                Channel = new OutputChannel(channelId, tcp);
            }
        }

        internal sealed override void Handshake()
        {
            Tcp.WriteString(LeafId);
            Tcp.WriteInt((int)ChannelType.OutputChannel);
            Tcp.WriteInt((int)Mode);
        }

        internal sealed override async Task HandshakeAsync()
        {
            await Tcp.WriteStringAsync(LeafId).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)ChannelType.OutputChannel).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)Mode).ConfigureAwait(false);
        }

        public OutputChannel OutputChannel => (OutputChannel) Channel;
    }
}
