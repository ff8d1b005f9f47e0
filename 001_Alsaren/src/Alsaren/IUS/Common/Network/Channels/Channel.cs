/*
 * Frames each block on one TCP link as a fixed int mark followed by a BufferWriter buffer, in both
 * blocking and async forms. Subclasses call WriteHeader before WriteBuffer, and ReadHeader before
 * ReadBuffer. A read that does not start with the mark fails with ErrorDataException. Blocking
 * calls hand the timeout to the link's stream timeouts, while async calls race the operation
 * against a delay. Close runs the disconnect and the Closed event once, for whichever thread calls
 * it first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Tcp.Extensions;

namespace Alsaren.IUS.Common.Network.Channels
{
    /// <summary>
    /// One TCP connection of a leaf. Every block on the wire is a header (one int mark) followed by a buffer
    /// written by BufferWriter. A timeout of 0 waits without limit.
    /// </summary>
    public abstract class Channel
    {
        /// <summary>
        /// Sent before every buffer and checked on every read, so both ends must use the same
        /// value.
        /// </summary>
        private const int HeaderMark = 0x4C454146;

        protected readonly ITcp Tcp;
        private readonly object _closeLocker = new object();

        public int Id { get; private set; }

        public bool IsClosed { get; private set; }

        public HostInfo Remote => Tcp.Remote;

        public HostInfo Local => Tcp.Local;

        public event EventHandler Closed;

        protected Channel(int id, ITcp tcp)
        {
            Id = id;
            Tcp = tcp;
        }

        internal void UpdateChannelId(int id)
        {
            Id = id;
        }

        public void Close()
        {
            // The flag is set under the lock so only the first caller goes on. Disconnecting and
            // raising Closed happen outside the lock, so handlers never run while it is held.
            lock (_closeLocker)
            {
                if (IsClosed) return;
                IsClosed = true;
            }
            Tcp.Disconnect();
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private void SetTimeout(int timeout)
        {
            // Sets both directions at once. A timeout of 0 or less becomes Timeout.Infinite: 0
            // gives -1, while 3000 stays 3000 ms.
            Tcp.ReadTimeout = Tcp.SendTimeout = timeout > 0 ? timeout : Timeout.Infinite;
        }

        /// <summary>
        /// Async reads ignore the stream timeouts, so the timeout is kept by racing a delay.
        /// </summary>
        private static async Task WithTimeout(Task task, int timeout)
        {
            // When the delay finishes first, ConnectionTimeoutException is thrown. Otherwise,
            // awaiting the finished task rethrows its own exception, if it has one.
            if (timeout > 0 && await Task.WhenAny(task, Task.Delay(timeout)).ConfigureAwait(false) != task)
                throw new ConnectionTimeoutException();
            await task.ConfigureAwait(false);
        }

        private static async Task<T> WithTimeout<T>(Task<T> task, int timeout)
        {
            await WithTimeout((Task)task, timeout).ConfigureAwait(false);
            // The task has already completed in the call above, so Result does not block here.
            return task.Result;
        }

        protected void WriteHeader(int timeout)
        {
            SetTimeout(timeout);
            Tcp.WriteInt(HeaderMark);
        }

        protected void ReadHeader(int timeout)
        {
            SetTimeout(timeout);
            if (Tcp.ReadInt() != HeaderMark) throw new ErrorDataException("Header error");
        }

        protected void WriteBuffer(IBuffer buffer, int timeout)
        {
            SetTimeout(timeout);
            new BufferWriter(Tcp.WriteStream).WriteBuffer(buffer);
        }

        protected IBuffer ReadBuffer(int timeout)
        {
            SetTimeout(timeout);
            return new BufferReader(Tcp.ReadStream).ReadBuffer();
        }

        protected async Task WriteHeaderAsync(int timeout)
        {
            await WithTimeout(Tcp.WriteIntAsync(HeaderMark), timeout).ConfigureAwait(false);
        }

        protected async Task ReadHeaderAsync(int timeout)
        {
            if (await WithTimeout(Tcp.ReadIntAsync(), timeout).ConfigureAwait(false) != HeaderMark)
                throw new ErrorDataException("Header error");
        }

        protected async Task WriteBufferAsync(IBuffer buffer, int timeout)
        {
            await WithTimeout(new AsyncBufferWriter(Tcp.WriteStream).WriteBufferAsync(buffer), timeout).ConfigureAwait(false);
        }

        protected async Task<IBuffer> ReadBufferAsync(int timeout)
        {
            return await WithTimeout(new AsyncBufferReader(Tcp.ReadStream).ReadBufferAsync(), timeout).ConfigureAwait(false);
        }

        public override string ToString()
        {
            return $"{Local}->{Remote}";
        }
    }
}
