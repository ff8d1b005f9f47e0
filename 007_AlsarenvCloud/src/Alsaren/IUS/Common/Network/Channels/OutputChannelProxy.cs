/*
 * Exposes an OutputChannel's internal send operations through IOutputChannelProxy. Every method
 * forwards its arguments unchanged to the wrapped Channel, so locking, reply reading and callback
 * looping all happen in OutputChannel. OutputChannelFactory creates these proxies and passes
 * itself as the owning factory.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class OutputChannelProxy : ChannelProxy<OutputChannel>, IOutputChannelProxy
    {
        public OutputChannelProxy(OutputChannel channel, ChannelFactory<OutputChannel> factory)
            : base(channel, factory)
        {

        }

        #region Send

        /// <param name="timeout">超時時間</param>
        public IBuffer Send(IBuffer buffer, int timeout = 0)
        {
            return Channel.Send(buffer, timeout);
        }

        public async Task<IBuffer> SendAsync(IBuffer buffer, int timeout = 0)
        {
            return await this.Channel.SendAsync(buffer, timeout).ConfigureAwait(false);
        }

        #endregion

        #region Send With Callback

        /// <param name="timeout">超時時間</param>
        public void Send(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            // The callback loop runs inside OutputChannel.Send, so this call returns only after
            // the callback returns true.
            Channel.Send(buffer, resultCallback, timeout);
        }

        public async Task SendAsync(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            await this.Channel.SendAsync(buffer, resultCallback, timeout).ConfigureAwait(false);
        }
        #endregion
    }
}
