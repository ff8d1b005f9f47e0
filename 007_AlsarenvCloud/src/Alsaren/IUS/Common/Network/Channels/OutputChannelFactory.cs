/*
 * Specializes the generic channel factory for OutputChannel. It passes the creator, inventory
 * limit and sample channel straight to the base, and wraps each channel it hands out in an
 * OutputChannelProxy bound to this factory.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class OutputChannelFactory : ChannelFactory<OutputChannel>
    {
        public OutputChannelFactory(Func<OutputChannel> channelCreator, int maxInventory = 4, OutputChannel sampleChannel = null)
            : base(channelCreator, maxInventory, sampleChannel)
        {
        }

        protected override IChannelProxy MakeChannelProxy(OutputChannel channel)
        {
            return new OutputChannelProxy(channel, this);
        }
    }
}
