/*
 * Specializes the generic channel factory for output channels, wrapping each channel in an
 * OutputChannelProxy that refers back to this factory; the sample channel given at construction
 * can be replaced later.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class OutputChannelFactory : ChannelFactory<OutputChannel>
    {
        public OutputChannelFactory(Func<OutputChannel> channelCreator
            , int maxInventory = 4, OutputChannel sampleChannel = null)
            : base(channelCreator, maxInventory, sampleChannel)
        {
        }

        protected override IChannelProxy MakeChannelProxy(OutputChannel channel)
        {
            return new OutputChannelProxy(channel, this);
        }

        public void ResetSampleChannel(OutputChannel sampleChannel)
        {
            SampleChannel = sampleChannel;
        }
    }
}
