using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Tcp.Extensions;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class InputChannelContext : ChannelContext
    {
        /// <summary>
        /// Get input channel.
        /// </summary>
        public InputChannel InputChannel => (InputChannel)Channel;

        /// <summary>
        /// Commonly used in trunk so that it can use channel that is provided by Output(remote) through network.
        /// </summary>
        /// <param name="leafId">LeafId</param>
        /// <param name="mode">LeafMode</param>
        /// <param name="inputChannel">InputChannel</param>
        /// <param name="tcp">ITcp</param>
        internal InputChannelContext(FasterUId leafId, LeafMode mode, InputChannel inputChannel, ITcp tcp) : base(leafId, mode, inputChannel, tcp)
        {
        }

        /// <summary>
        /// Create input channel for Output(remote).
        /// </summary>
        /// <param name="leafId">Leaf Id</param>
        /// <param name="mode">Leaf Mode</param>
        /// <param name="channelId">Id of input channel</param>
        /// <param name="tcp">ITcp</param>
        internal InputChannelContext(FasterUId leafId, LeafMode mode , int channelId, ITcp tcp) : base(leafId, mode, tcp)
        {
            Handshake();
            // Check if remote support.
            var state = tcp.ReadInt();
            // The reply is read with the same layout Handshake writes: int, two longs, int, int.
            var remoteLeafId1 = tcp.ReadLong();
            var remoteLeafId2 = tcp.ReadLong();
            var remoteChannelType = (ChannelType)tcp.ReadInt();
            var remoteLeafMode = (LeafMode)tcp.ReadInt();
            // The channel is created only when the reply's leading -1, both id halves, an Output
            // channel type and our mode all match. Otherwise this constructor assigns no Channel.
            if (state == -1 && LeafId == new FasterUId(remoteLeafId1, remoteLeafId2) && remoteChannelType == ChannelType.Output && remoteLeafMode == Mode)
            {
                Channel = new InputChannel(channelId, tcp);
            }
        }
        internal sealed override void Handshake()
        {
            Tcp.WriteInt(-1);
            Tcp.WriteLong(LeafId.Part1);
            Tcp.WriteLong(LeafId.Part2);
            // This value fills the slot that the reply uses for the channel type.
            Tcp.WriteInt((int)ChannelType.Input);
            Tcp.WriteInt((int)Mode);
        }
        /// <summary>
        /// This must write the same fields in the same order as Handshake, or the remote side
        /// misreads the stream.
        /// </summary>
        internal sealed override async Task HandshakeAsync()
        {
            await Tcp.WriteIntAsync(-1).ConfigureAwait(false);
            await Tcp.WriteLongAsync(LeafId.Part1).ConfigureAwait(false);
            await Tcp.WriteLongAsync(LeafId.Part2).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)ChannelType.Input).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)Mode).ConfigureAwait(false);
        }
    }
}
