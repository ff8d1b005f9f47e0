/*
 * Exposes the send operations of a leased output channel by forwarding each call unchanged. The
 * base proxy returns the channel to its factory on disposal.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class OutputChannelProxy : ChannelProxy<OutputChannel>, IOutputChannelProxy
    {
        public OutputChannelProxy(OutputChannel channel, ChannelFactory<OutputChannel> factory) : base(channel, factory)
        {
        }

        /// <summary>
        /// Calls still forward after disposal, when the channel may already be leased to another
        /// proxy.
        /// </summary>
        public IBuffer Send(IBuffer buffer, int timeout = 0)
        {
            return Channel.Send(buffer, timeout);
        }

        public void Send(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            Channel.Send(buffer, resultCallback, timeout);
        }

        public async Task<IBuffer> SendAsync(IBuffer buffer, int timeout = 0)
        {
            return await Channel.SendAsync(buffer, timeout).ConfigureAwait(false);
        }

        public async Task SendAsync(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            await Channel.SendAsync(buffer, resultCallback, timeout).ConfigureAwait(false);
        }
    }
}
