/*
 * Specializes the channel pool for output channels, so GetChannel yields OutputChannelProxy
 * instances that expose the send operations.
 */
using System;
using Alsaren.IUS.Common.IO;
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
