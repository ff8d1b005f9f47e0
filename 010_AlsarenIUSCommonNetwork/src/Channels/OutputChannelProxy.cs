/*
 * Forwards every send overload straight to the wrapped output channel and decides, on disposal,
 * what happens to that channel. Normally disposal is left to the base proxy; once a timeout has
 * been flagged, the channel is closed instead, because a timed-out exchange can leave its reply
 * partly unread on the stream.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal class OutputChannelProxy : ChannelProxy<OutputChannel>, IOutputChannelProxy
    {
        /// <summary>
        /// Set only by SetTimeoutExceptionFlag and never cleared here; it changes only what
        /// DoDispose does.
        /// </summary>
        private bool _timeoutHappened;

        public OutputChannelProxy(OutputChannel channel
            , ChannelFactory<OutputChannel> factory)
            : base(channel, factory)
        {
        }

        public IBuffer Send(IBuffer buffer, int timeout = 0)
        {
            return Channel.Send(buffer, timeout);
        }

        public void Send(IBuffer buffer
            , Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            Channel.Send(buffer, resultCallback, timeout);
        }

        public async Task<IBuffer> SendAsync(IBuffer buffer, int timeout = 0)
        {
            return await Channel.SendAsync(buffer, timeout).ConfigureAwait(false);
        }

        public async Task SendAsync(IBuffer buffer
            , Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            await Channel.SendAsync(buffer, resultCallback, timeout)
                .ConfigureAwait(false);
        }

        protected override void DoDispose()
        {
            if (_timeoutHappened)
            {
                Channel.Close();
            }
            else
            {
                base.DoDispose();
            }
        }

        /// <summary>
        /// Hands back the channel id while setting the flag, so that disposing this proxy
        /// afterwards closes the channel.
        /// </summary>
        public void SetTimeoutExceptionFlag(out int channelId)
        {
            channelId = Channel.Id;
            _timeoutHappened = true;
        }
    }
}
