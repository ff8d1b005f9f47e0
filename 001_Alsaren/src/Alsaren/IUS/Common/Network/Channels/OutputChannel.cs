/*
 * Runs request/response exchanges over a TCP-backed channel. Each call writes a header and the
 * request buffer, then reads a header and a buffer for each reply frame. The synchronous sends
 * hold a per-channel lock for the whole exchange, so two threads cannot interleave frames; the
 * async sends take no lock. The callback forms keep reading replies until the callback reports the
 * last one.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Network.Tcp;

namespace Alsaren.IUS.Common.Network.Channels
{
    public sealed class OutputChannel : Channel
    {
        public OutputChannel(int channelId, ITcp tcp) : base(channelId, tcp)
        {
        }

        private readonly object _sendLocker = new object();

        internal IBuffer Send(IBuffer buffer, int timeout = 0)
        {
            // Held across both the write and the read, so the reply read here is the one that
            // matches this request.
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

        internal void Send(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            if (resultCallback == null)
            {
                throw new ArgumentNullException("resultCallback");
            }

            lock (_sendLocker)
            {
                WriteHeader(timeout);

                WriteBuffer(buffer, timeout);

                var isOver = false;

                // Each pass reads one whole reply frame. The loop ends only when the callback
                // returns true or a read throws.
                while (!isOver)
                {
                    ReadHeader(timeout);

                    var resultBuffer = ReadBuffer(timeout);

                    isOver = resultCallback(resultBuffer);
                }
            }
        }

        internal async Task SendAsync(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            if (resultCallback == null)
            {
                throw new ArgumentNullException("resultCallback");
            }

            // Unlike the synchronous overloads, this sequence is not guarded by _sendLocker, so
            // overlapping calls on one channel are not serialized here.
            await WriteHeaderAsync(timeout).ConfigureAwait(false);

            await WriteBufferAsync(buffer, timeout).ConfigureAwait(false);

            var isOver = false;

            while (!isOver)
            {
                await ReadHeaderAsync(timeout).ConfigureAwait(false);

                var resultBuffer = await ReadBufferAsync(timeout).ConfigureAwait(false);

                isOver = resultCallback(resultBuffer);
            }
        }

        public override string ToString()
        {
            return string.Format("({0})OutputChannel-{1}", Id, base.ToString());
        }
    }
}
