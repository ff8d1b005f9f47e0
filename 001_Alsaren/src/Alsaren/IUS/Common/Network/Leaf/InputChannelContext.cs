/*
 * Wraps the input end of a TCP channel together with the handshake that announces it to the peer.
 * The handshake writes the leaf id, the channel type Input and the leaf mode, in that order.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Tcp.Extensions;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Utilities.Executors;
using EventArgs = System.EventArgs;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class InputChannelContext : ChannelContext
    {
        public InputChannel InputChannel => (InputChannel)Channel;

        internal InputChannelContext(string leafId, LeafMode mode, InputChannel inputChannel, ITcp tcp) : base(leafId,
            mode, inputChannel, tcp)
        {
        }

        /// <summary>
        /// Handshake-first constructor. It sends this side's identity, then reads the peer's in the
        /// same order. It creates the InputChannel only if the peer names the same leaf id, the
        /// same mode and the Output type; on any mismatch this constructor assigns no Channel.
        /// </summary>
        internal InputChannelContext(string leafId, LeafMode mode, int channelId, ITcp tcp) : base(leafId, mode, tcp)
        {
            Handshake();
            var remoteLeafId = tcp.ReadString();
            var channelType = (ChannelType)tcp.ReadInt();
            var remoteMode = (LeafMode)tcp.ReadInt();
            if (LeafId == remoteLeafId && channelType == ChannelType.Output && Mode == remoteMode)
            {
                Channel = new InputChannel(channelId, tcp);
            }
        }

        /// <summary>
        /// The field order must match what the peer's constructor reads: a string, then two ints.
        /// </summary>
        internal sealed override void Handshake()
        {
            Tcp.WriteString(LeafId);
            Tcp.WriteInt((int)ChannelType.Input);
            Tcp.WriteInt((int)Mode);
        }

        /// <summary>
        /// Async form of Handshake, writing the same three fields in the same order.
        /// </summary>
        internal sealed override async Task HandshakeAsync()
        {
            await Tcp.WriteStringAsync(LeafId).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)ChannelType.Input).ConfigureAwait(false);
            await Tcp.WriteIntAsync((int)Mode).ConfigureAwait(false);
        }
    }
}
