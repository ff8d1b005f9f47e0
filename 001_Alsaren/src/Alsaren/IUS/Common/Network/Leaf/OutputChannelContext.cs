/*
 * Mirror of the input context for the output end. The handshake writes the leaf id, Output and the
 * mode, and the peer must answer with the same id and mode and the Input type.
 */
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Tcp.Extensions;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class OutputChannelContext : ChannelContext
    {
        public OutputChannel OutputChannel => (OutputChannel)Channel;

        internal OutputChannelContext(string leafId, LeafMode mode, OutputChannel outputChannel, ITcp tcp) : base(leafId, mode, outputChannel, tcp)
        {
        }

        /// <summary>
        /// Creates the OutputChannel only when the peer's reply matches; otherwise this constructor
        /// leaves Channel unassigned.
        /// </summary>
        internal OutputChannelContext(string leafId, LeafMode mode, int channelId, ITcp tcp) : base(leafId, mode, tcp)
        {
            Handshake();
            var remoteLeafId = tcp.ReadString();
            var channelType = (ChannelType)tcp.ReadInt();
            var remoteMode = (LeafMode)tcp.ReadInt();
            if (LeafId == remoteLeafId && channelType == ChannelType.Input && Mode == remoteMode)
            {
                Channel = new OutputChannel(channelId, tcp);
            }
        }
        internal sealed override void Handshake()
        {
            Tcp.WriteString(LeafId);
            Tcp.WriteInt((int)ChannelType.Output);
            Tcp.WriteInt((int)Mode);
        }

        /// <summary>
        /// Async form of Handshake, writing the same three fields in the same order.
        /// </summary>
        internal sealed override async Task HandshakeAsync()
        {
            await Tcp.WriteStringAsync(LeafId).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)ChannelType.Output).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)Mode).ConfigureAwait(false);
        }


    }
}
