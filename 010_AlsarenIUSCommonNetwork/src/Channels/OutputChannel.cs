/*
 * Runs request and reply exchanges over one client channel: each send writes a header and the
 * request buffer, then reads a header and a reply buffer, passing the caller's timeout to every
 * step. The blocking sends hold a private lock for the whole exchange, so two blocking callers on
 * one channel run their exchanges one after the other; the async sends take no such lock. The
 * callback variants keep reading replies until the callback returns true.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;

namespace Alsaren.IUS.Common.Network.Channels
{
    public sealed class OutputChannel : ClientChannel, IOutputChannel
    {
        /// <summary>
        /// Taken only by the blocking sends, for the full write-then-read sequence.
        /// </summary>
        private readonly object _sendLocker = new object();

        public OutputChannel(int channelId, ITcp tcp)
            : base(channelId, tcp)
        {
        }

        internal IBuffer Send(IBuffer buffer, int timeout = 0)
        {
            lock (_sendLocker)
            {
                WriteHeader(timeout);
                WriteBuffer(buffer, timeout);
                ReadHeader(timeout);
                return ReadBuffer(timeout);
            }
        }
        
        internal async Task<IBuffer> SendAsync(IBuffer buffer, int timeout = 0)
        {
            await WriteHeaderAsync(timeout).ConfigureAwait(false);
            await WriteBufferAsync(buffer, timeout).ConfigureAwait(false);
            await ReadHeaderAsync(timeout).ConfigureAwait(false);
            return await ReadBufferAsync(timeout).ConfigureAwait(false);
        }

        internal void Send(IBuffer buffer
            , Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            if (resultCallback == null)
            {
                throw new ArgumentNullException("resultCallback");
            }

            lock (_sendLocker)
            {
                WriteHeader(timeout);
                WriteBuffer(buffer, timeout);
                bool result = false;
                // Reads one header and buffer pair per pass until the callback accepts one; a
                // callback returning false, false, true consumes three replies.
                while (result == false)
                {
                    ReadHeader(timeout);
                    var resultBuffer = ReadBuffer(timeout);
                    result = resultCallback(resultBuffer);
                }
            }
        }

        internal async Task SendAsync(IBuffer buffer
            , Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            if (resultCallback == null)
            {
                throw new ArgumentNullException("resultCallback");
            }

            await WriteHeaderAsync(timeout).ConfigureAwait(false);
            await WriteBufferAsync(buffer, timeout).ConfigureAwait(false);
            bool result = false;
            while (result == false)
            {
                await ReadHeaderAsync(timeout).ConfigureAwait(false);
                var resultBuffer = await ReadBufferAsync(timeout).ConfigureAwait(false);
                result = resultCallback(resultBuffer);
            }
        }

        public override string ToString()
        {
            // Puts the channel id in parentheses before the base description.
            return string.Format("({0})OutputChannel-{1}", Id, base.ToString());
        }
    }
}
