using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;

namespace Alsaren.IUS.Common.Network.Channels
{
    /// <summary>
    /// Receiving end of a channel: the receive loop reads header + buffer, raises BufferReceived on a thread of its own
    /// (its handlers answer through Reply) and reads the next one, until the connection ends.
    /// </summary>
    public sealed class InputChannel : Channel
    {
        private readonly object _replyLocker = new object();

        public event EventHandler<BufferEventArgs> BufferReceived;

        public InputChannel(int channelId, ITcp tcp) : base(channelId, tcp)
        {
        }

        public void StartReceive()
        {
            new Thread(() => Receive(() => { ReadHeader(0); return Task.FromResult(ReadBuffer(0)); }).Wait())
                { IsBackground = true, Name = ToString() }.Start();
        }

        public Task StartReceiveAsync()
        {
            Task.Run(() => Receive(async () =>
            {
                await ReadHeaderAsync(0).ConfigureAwait(false);
                return await ReadBufferAsync(0).ConfigureAwait(false);
            }));
            return Task.CompletedTask;
        }

        private async Task Receive(Func<Task<IBuffer>> read)
        {
            try
            {
                while (!IsClosed)
                {
                    var buffer = await read().ConfigureAwait(false);
                    // A handler may go on after its reply (a server leaf pushes an echo's result and waits for the
                    // client): the peer's next request on this channel is read and handled meanwhile. Handlers block
                    // on other exchanges, so each gets a thread of its own, not one of the pool's.
                    new Thread(() => Handle(buffer)) { IsBackground = true, Name = ToString() }.Start();
                }
            }
            catch (Exception ex)
            {
                // A lost connection ends the loop quietly; anything else is logged.
                if (NetworkException.Convert(ex) is NetworkException || ex is ObjectDisposedException)
                    Logger.WriteLineInfo($"{this} receive ended");
                else if (!IsClosed)
                    Logger.WriteLineError($"{this} receive failed: {ex}");
            }
            finally
            {
                Close();
            }
        }

        private void Handle(IBuffer buffer)
        {
            try
            {
                BufferReceived?.Invoke(this, new BufferEventArgs(buffer));
            }
            catch (Exception ex)
            {
                // A failing message handler ends the channel, as a failing read does.
                if (!IsClosed)
                    Logger.WriteLineError($"{this} receive failed: {ex}");
                Close();
            }
        }

        public void Reply(IBuffer buffer)
        {
            lock (_replyLocker)
            {
                WriteHeader(0);
                WriteBuffer(buffer, 0);
            }
        }

        public override string ToString()
        {
            return string.Format("({0})InputChannel-{1}", Id, base.ToString());
        }
    }
}
