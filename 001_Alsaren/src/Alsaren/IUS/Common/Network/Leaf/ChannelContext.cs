using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Tcp;

namespace Alsaren.IUS.Common.Network.Leaf
{
    /// <summary>
    /// One connection during its handshake: the leaf it belongs to, the leaf's mode, the TCP link and the channel
    /// made on it. Handshake writes this side's part (leaf id, channel type, mode).
    /// </summary>
    public abstract class ChannelContext
    {
        public string LeafId { get; }

        public LeafMode Mode { get; }

        public Channel Channel { get; protected set; }

        public ITcp Tcp { get; }

        protected ChannelContext(string leafId, LeafMode mode, ITcp tcp)
        {
            LeafId = leafId;
            Mode = mode;
            Tcp = tcp;
        }

        protected ChannelContext(string leafId, LeafMode mode, Channel channel, ITcp tcp) : this(leafId, mode, tcp)
        {
            Channel = channel;
        }

        internal abstract void Handshake();

        internal abstract Task HandshakeAsync();
    }
}
