/*
 * Server-side leaf that takes its first channel from a handshake context, answers the peer's echo
 * requests, and sends messages and pushes over the main output channel. Send and SendAsync wrap a
 * message with its token, wait for the reply and reject a reply whose token differs. Push queues
 * work on a sequence executor. DoPush reports each item through PushSuccess or PushFailed; on a
 * connection-level failure it fails all queued items, cancels the executor and closes the main
 * output channel.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Leaf;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities.Executors;

namespace Alsaren.IUS.Common.Network.Leaf
{
    /// <summary>
    /// 服务端的<see cref="Leaf"/>
    /// </summary>
    public class ServerLeaf : Leaf
    {

        public event EventHandler<PushDataEventArgs> PushSuccess;

        public event EventHandler<PushDataEventArgs> PushFailed;

        /// <summary>
        /// Timeout passed to Send for pushes and for Echo.
        /// </summary>
        private const int PushTimeout = 10000;

        private readonly SequenceExecutor<PushData> _pushExecutor = new SequenceExecutor<PushData>("PushExecutor");

        public ServerLeaf(string id, LeafMode mode, ChannelContext channelContext) : base(new LeafIdContext(id), mode)
        {
            // An output context is registered with the true flag; an input context gets that flag
            // only in Single mode. Here the channel is registered before its handshake is written,
            // while AddInputChannel handshakes first.
            if (channelContext is OutputChannelContext outputChannelContext)
            {
                var outputChannel = outputChannelContext.OutputChannel;
                RegisterOutputChannel(outputChannel, true);
                outputChannelContext.Handshake();
            }
            else if (channelContext is InputChannelContext inputChannelContext)
            {
                var inputChannel = inputChannelContext.InputChannel;
                if (Mode == LeafMode.Single)
                {
                    RegisterInputChannel(inputChannel, true);
                }
                else
                {
                    RegisterInputChannel(inputChannel);
                }
                inputChannelContext.Handshake();
            }
            // Dual mode is online only with a main output channel, and Single and None only with a
            // main input channel; any other mode is offline. For example, a Dual leaf built from
            // an input context starts offline unless MainOutputChannel is already set.
            Online = (Mode == LeafMode.Dual && MainOutputChannel != null) ||
                     ((Mode == LeafMode.Single || Mode == LeafMode.None) && MainInputChannel != null);
        }

        protected override void OnMessageArrived(MessageArrivedEventArgs e)
        {
            // Echo requests are acknowledged with Success on the incoming exchange, then answered
            // separately through Send with an EchoResult carrying the request's token. Everything
            // else goes to the base handler. If the leaf is closed, Send throws and the exception
            // leaves this method.
            var echoRequest = EchoRequest.Convert(e.Message);
            if (echoRequest != null)
            {
                e.Reply(new ResultMessage(ResultType.Success));
                ResponseEcho(echoRequest.Token);
            }
            else
            {
                base.OnMessageArrived(e);
            }
        }

        private void ResponseEcho(string echoToken)
        {
            var token = ApplyToken();
            Send(token, new EchoResult(echoToken));
        }

        /// <summary>
        /// The handshake is written before registering, so a handshake that throws leaves the
        /// channel unregistered.
        /// </summary>
        public void AddInputChannel(InputChannelContext inputChannelContext)
        {
            inputChannelContext.Handshake();
            RegisterInputChannel(inputChannelContext.InputChannel);
        }

        public async Task AddInputChannelAsync(InputChannelContext inputChannelContext)
        {
            await inputChannelContext.HandshakeAsync().ConfigureAwait(false);
            await RegisterInputChannelAsync(inputChannelContext.InputChannel).ConfigureAwait(false);
        }

        public void UpdateOutputChannel(OutputChannelContext outputChannelContext)
        {
            var outputChannel = outputChannelContext.OutputChannel;
            // Both checks run before any handshake bytes are written.
            if (outputChannel == null)
            {
                throw new ArgumentNullException(nameof(outputChannel));
            }
            if (outputChannel.IsClosed)
            {
                throw new ArgumentException("outputChannel can not be closed.");
            }
            outputChannelContext.Handshake();
            RegisterOutputChannel(outputChannel, true);
        }

        public async Task UpdateOutputChannelAsync(OutputChannelContext outputChannelContext)
        {
            var outputChannel = outputChannelContext.OutputChannel;
            if (outputChannel == null)
            {
                throw new ArgumentNullException(nameof(outputChannel));
            }
            if (outputChannel.IsClosed)
            {
                throw new ArgumentException("outputChannel can not be closed.");
            }
            await outputChannelContext.HandshakeAsync();
            RegisterOutputChannel(outputChannel, true);
        }

        private bool DoPush(PushData pushData)
        {
            var result = true;
            try
            {
                // Throwing here sends a closed leaf into the catch below instead of attempting the
                // send.
                if (IsClosed)
                {
                    throw new NotConnectedException();
                }
                // A null item does nothing and yields true.
                if (pushData != null)
                {
                    var token = ApplyToken();
                    Send(token, pushData.Message, PushTimeout);
                    // An exception from a PushSuccess handler also lands in the catch, so that
                    // item is then reported through PushFailed as well.
                    OnPushSuccess(pushData);
                }
            }
            catch (Exception exception)
            {
                if (pushData != null)
                {
                    OnPushFailed(pushData);
                }
                var convertedException = NetworkException.Convert(exception);
                // Only these three connection errors stop the queue: every remaining queued item
                // is reported as failed, the executor is cancelled, the main output channel is
                // closed and false is returned. Any other error fails just this item and returns
                // true.
                if (convertedException is ConnectionAbortException ||
                    convertedException is NotConnectedException ||
                    convertedException is CanNotConnectException)
                {
                    try
                    {
                        var restWorkers = _pushExecutor.GetRestWorkers();
                        foreach (var restWorker in restWorkers)
                        {
                            if (restWorker.Parameter != null)
                            {
                                OnPushFailed(restWorker.Parameter);
                            }
                        }
                        _pushExecutor.Cancel();
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Handle {nameof(_pushExecutor)} and close {nameof(MainOutputChannel)} ex:{ex}");
                    }
                    MainOutputChannel?.Close();
                    result = false;
                }
            }
            return result;
        }

        public void Push(PushData pushData)
        {
            // The outcome reaches the caller only through PushSuccess or PushFailed; nothing is
            // returned.
            _pushExecutor.Add(DoPush, pushData);
        }

        public Message Send(TransferToken token, Message message, int timeout = 0)
        {
            try
            {
                if (IsClosed)
                {
                    throw new NotConnectedException();
                }
                // The reply must carry the same token Id as the request; a null or mismatched
                // reply becomes ErrorDataException.
                var messageToSend = new TransferMessage(token, message);
                var buffer = messageToSend.GetBuffer();
                var resultBuffer = MainOutputChannel.Send(buffer, timeout);
                var resultMessage = TransferMessage.Convert(resultBuffer);
                if (resultMessage == null || resultMessage.Token != token)
                {
                    throw new ErrorDataException();
                }
                return resultMessage.Data;
            }
            catch (Exception ex)
            {
                // Every failure, including the ones thrown above, goes through
                // NetworkException.Convert and is rethrown as the converted exception.
                var convertedException = NetworkException.Convert(ex);
                throw convertedException;
            }
        }

        public async Task<Message> SendAsync(TransferToken token, Message message, int timeout = 0)
        {
            try
            {
                if (IsClosed)
                {
                    throw new NotConnectedException();
                }
                var messageToSend = new TransferMessage(token, message);
                var sendBuffer = messageToSend.GetBuffer();
                var buffer = await MainOutputChannel.SendAsync(sendBuffer, timeout).ConfigureAwait(false);
                var resultMessage = TransferMessage.Convert(buffer);
                if (resultMessage == null || resultMessage.Token != token)
                {
                    throw new ErrorDataException();
                }
                return resultMessage.Data;
            }
            catch (Exception ex)
            {
                var convertedException = NetworkException.Convert(ex);
                throw convertedException;
            }
        }

        protected override HostInfo GetRemoteHostInfo()
        {
            // Dual mode prefers the output channel's endpoint and falls back to the input channel;
            // Single uses only the input channel; other modes give null.
            if (Mode == LeafMode.Dual)
            {
                if (MainOutputChannel != null)
                    return MainOutputChannel.Remote;
                if (MainInputChannel != null)
                    return MainInputChannel.Remote;
                return null;
            }
            if (Mode == LeafMode.Single)
            {
                return MainInputChannel?.Remote;
            }
            return null;
        }

        protected override HostInfo GetLocalHostInfo()
        {
            // Mirrors GetRemoteHostInfo for the local endpoint.
            if (Mode == LeafMode.Dual)
            {
                if (MainOutputChannel != null)
                    return MainOutputChannel.Local;
                if (MainInputChannel != null)
                    return MainInputChannel.Local;
                return null;
            }
            if (Mode == LeafMode.Single)
            {
                return MainInputChannel?.Local;
            }
            return null;
        }

        /// <summary>
        /// 发送回应请求  
        /// </summary>
        public override bool Echo()
        {
            try
            {
                // ReleaseEcho runs in finally on every path, even if BeginEcho throws. Any
                // exception, including a failed send, makes Echo return false.
                var echoToken = BeginEcho();
                var token = ApplyToken();
                var message = Send(token, new EchoRequest(echoToken), PushTimeout);
                // The peer's EchoResult token is reported only when the reply converts to one;
                // EndEcho then decides the result.
                var echoResult = EchoResult.Convert(message);
                if (echoResult != null)
                {
                    OnEchoResultReceived(echoResult.Token);
                }
                return EndEcho();
            }
            catch
            {
                return false;
            }
            finally
            {
                ReleaseEcho();
            }
        }

        /// <summary>
        /// Hides the inherited ReleaseEcho with a public method that only calls it, so code holding
        /// a ServerLeaf can call it directly.
        /// </summary>
        public new void ReleaseEcho()
        {
            base.ReleaseEcho();
        }

        public override void Close()
        {
            // The executor is closed on a thread-pool task that is not awaited, so base.Close runs
            // without waiting for it.
            Task.Run(() =>
            {
                _pushExecutor.Close();
            });
            base.Close();
        }

        private void OnPushFailed(PushData e)
        {
            PushFailed?.Invoke(this, new PushDataEventArgs(e));
        }

        private void OnPushSuccess(PushData e)
        {
            PushSuccess?.Invoke(this, new PushDataEventArgs(e));
        }

        public override string ToString()
        {
            return $"Id:{Id},Remote:{Remote}";
        }
    }

}
