using System;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Tcp.Extensions;

namespace Alsaren.IUS.Common.Network.Leaf
{
    /// <summary>
    /// Makes the context of a new connection. The client writes its handshake first and reads the peer's; the
    /// server reads the client's handshake first and answers with its own when the leaf takes the channel.
    /// </summary>
    public static class ChannelContextCreator
    {
        /// <summary>
        /// Returns null when the peer's handshake does not match (the context's channel stays null).
        /// </summary>
        public static T CreateClientChannelContext<T>(Leaf leaf, ITcp tcp) where T : ChannelContext
        {
            ChannelContext context;
            if (typeof(T) == typeof(InputChannelContext))
                context = new InputChannelContext(leaf.Id, leaf.Mode, leaf.ApplyChannelId(), tcp);
            else if (typeof(T) == typeof(OutputChannelContext))
                context = new OutputChannelContext(leaf.Id, leaf.Mode, leaf.ApplyChannelId(), tcp);
            else
                throw new NotSupportedException(typeof(T).Name);
            return context.Channel == null ? null : (T)context;
        }

        /// <summary>
        /// Server side: reads the client's leaf id, channel type and mode. The client's input channel is an output
        /// channel here and the other way round.
        /// </summary>
        public static ChannelContext CreateServerChannelContext(ITcp tcp)
        {
            var leafId = tcp.ReadString();
            var channelType = (ChannelType)tcp.ReadInt();
            var mode = (LeafMode)tcp.ReadInt();
            if (channelType == ChannelType.Input)
                return new OutputChannelContext(leafId, mode, new OutputChannel(Leaf.UnAssignedChannelId, tcp), tcp);
            if (channelType == ChannelType.Output)
                return new InputChannelContext(leafId, mode, new InputChannel(Leaf.UnAssignedChannelId, tcp), tcp);
            throw new ErrorDataException("Unknown channel type");
        }
    }
}
