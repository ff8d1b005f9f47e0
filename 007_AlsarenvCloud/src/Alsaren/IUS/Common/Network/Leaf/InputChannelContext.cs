/*
 * Wraps a TCP connection as the input side of a leaf. The handshaking constructor writes the leaf
 * id, a channel-type value and the mode, then reads the peer's id, type and mode in that same
 * order. It keeps the connection as an InputChannel only when the peer echoes this leaf's id and
 * mode together with an Output type.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    using Channels;
    using Tcp;
    using Tcp.Extensions;
    using System.Threading.Tasks;

    public class InputChannelContext : ChannelContext
    {
        public InputChannel InputChannel => (InputChannel)Channel;

        internal InputChannelContext(string leafId, LeafMode mode, InputChannel inputChannel, ITcp tcp) : base(leafId, mode, inputChannel, tcp)
        {
        }

        internal InputChannelContext(string leafId, LeafMode mode, int channelId, ITcp tcp) : base(leafId, mode, tcp)
        {
            Handshake();
            string serverId = tcp.ReadString();
            ChannelType channelType = (ChannelType)tcp.ReadInt();
            LeafMode channelMode = (LeafMode)tcp.ReadInt();
            // On any mismatch no channel is built here.
            if (LeafId == serverId && channelType == ChannelType.Output && channelMode == Mode)
            {
                Channel = new InputChannel(channelId,tcp);
            }
        }

        internal sealed override void Handshake()
        {
            Tcp.WriteString(LeafId);
            Tcp.WriteInt(0);
            Tcp.WriteInt((int)Mode);
        }

        /// <summary>
        /// Writes the same three fields in the same order as Handshake.
        /// </summary>
        internal sealed override async Task HandshakeAsync()
        {
            await Tcp.WriteStringAsync(LeafId).ConfigureAwait(false);
            await Tcp.WriteIntAsync(0).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)Mode).ConfigureAwait(false);
        }
    }
}
