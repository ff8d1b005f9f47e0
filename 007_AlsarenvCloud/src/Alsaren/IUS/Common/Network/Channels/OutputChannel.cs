/*
 * Runs request/response exchanges over a channel's TCP connection. Each send writes a header and
 * the payload buffer, then reads a header and a reply buffer, using Read/Write helpers inherited
 * from Channel. The synchronous overloads hold _sendLocker for the whole exchange, so a concurrent
 * caller on the same channel cannot read this caller's reply. The callback overloads keep reading
 * header-plus-buffer replies after a single request until the callback returns true.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Network.Tcp;

namespace Alsaren.IUS.Common.Network.Channels
{
    public sealed class OutputChannel : Channel
    {
        /// <summary>
        /// Held from the header write through the last reply read in both synchronous Send
        /// overloads.
        /// </summary>
        private readonly object _sendLocker = new object();

        public OutputChannel(int channelId, ITcp tcp)
            : base(channelId, tcp)
        {

        }

        #region Send

        /// <param name="timeout">超時時間</param>
        internal IBuffer Send(IBuffer buffer, int timeout = 0)
        {
            // The reply is read only after the request header and body are written; the lock keeps
            // another Send from writing between this caller's write and its read.
            lock (_sendLocker)
            {
                WriteHeader(timeout);
                WriteBuffer(buffer, timeout);

                ReadHeader(timeout);
                return ReadBuffer(timeout);
            }
        }

        /// <summary>
        /// Runs the same four steps as the synchronous Send, each awaited in turn.
        /// </summary>
        internal async Task<IBuffer> SendAsync(IBuffer buffer, int timeout = 0)
        {
            await WriteHeaderAsync(timeout).ConfigureAwait(false);
            await WriteBufferAsync(buffer, timeout).ConfigureAwait(false);

            await ReadHeaderAsync(timeout).ConfigureAwait(false);
            return await ReadBufferAsync(timeout).ConfigureAwait(false);
        }

        #endregion

        #region Send With Callback

        /// <param name="timeout">超時時間</param>
        internal void Send(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            // Checked before any write, so a null callback sends nothing over the connection.
            if (resultCallback == null)
            {
                throw new ArgumentNullException("resultCallback");
            }
            lock (_sendLocker)
            {
                WriteHeader(timeout);
                WriteBuffer(buffer, timeout);

                var keepReceive = false;
                // Despite its name, keepReceive ends the loop: a callback returning false asks for
                // another reply, and returning true stops reading.
                while (!keepReceive)
                {
                    ReadHeader(timeout);
                    var result = ReadBuffer(timeout);

                    keepReceive = resultCallback(result);
                }
            }
        }

        internal async Task SendAsync(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0)
        {
            if (resultCallback == null)
            {
                throw new ArgumentNullException("resultCallback");
            }
            await WriteHeaderAsync(timeout).ConfigureAwait(false);
            await WriteBufferAsync(buffer, timeout).ConfigureAwait(false);

            var keepReceive = false;
            while (!keepReceive)
            {
                await ReadHeaderAsync(timeout).ConfigureAwait(false);
                var result = await ReadBufferAsync(timeout).ConfigureAwait(false);

                keepReceive = resultCallback(result);
            }
        }

        #endregion

        /// <summary>
        /// 重写ToString
        /// </summary>
        public override string ToString()
        {
            // Example: a channel with Id 3 yields "(3)OutputChannel-" followed by the base
            // ToString text.
            return string.Format("({0})OutputChannel-{1}", Id, base.ToString());
        }
    }
}
