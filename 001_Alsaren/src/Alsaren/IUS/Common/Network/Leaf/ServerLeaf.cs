/*
 * Server end of a leaf, built from the first channel context it accepts: an output context becomes
 * the main output, and an input context is registered as an input. Outgoing requests go through
 * Send on the main output channel, and each reply must come back with the same token. Pushes are
 * queued on a sequence executor and sent by DoPush, which reports each outcome through PushSuccess
 * or PushFailed. On a lost connection DoPush also fails the rest of the queue and closes the main
 * output. Echo requests from the peer are answered, then echoed back over the output channel.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Leaf;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities.Executors;
using EventArgs = System.EventArgs;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class ServerLeaf : Leaf
    {
        /// <summary>
        /// Send timeout for pushes and for echo requests.
        /// </summary>
        private const int PushTimeout = 10000;

        private readonly SequenceExecutor<PushData> _pushExecutor = new SequenceExecutor<PushData>("PushExecutor");

        /// <summary>
        /// An input context becomes the main input only in Input mode; in other modes it is
        /// registered as a plain input. Here the handshake reply is written after the channel is
        /// registered.
        /// </summary>
        public ServerLeaf(string id, LeafMode mode, ChannelContext channelContext) : base(new LeafIdContext(id), mode)
        {
            if (channelContext is OutputChannelContext outputContext)
            {
                var outputChannel = outputContext.OutputChannel;
                RegisterOutputChannel(outputChannel, true);
                outputContext.Handshake();
            }
            else if (channelContext is InputChannelContext inputContext)
            {
                var inputChannel = inputContext.InputChannel;
                if (Mode == LeafMode.Input)
                {
                    RegisterInputChannel(inputChannel, true);
                }
                else
                {
                    RegisterInputChannel(inputChannel);
                }

                inputContext.Handshake();
            }

            // Example: Dual mode started from an input context has no main output yet, so Online
            // starts false. Input mode started from an input context starts true.
            Online = Mode == LeafMode.Dual && MainOutputChannel != null
                     || (Mode == LeafMode.Input || Mode == LeafMode.None) && MainInputChannel != null;
        }

        public event EventHandler<PushDataEventArgs> PushSuccess;

        public event EventHandler<PushDataEventArgs> PushFailed;


        #region Event

        /// <summary>
        /// An echo request is acknowledged with Success first, then its token is sent back as an
        /// EchoResult. Other messages take the base path, where handlers run and a default reply
        /// follows.
        /// </summary>
        protected override void OnMessageArrived(MessageArrivedEventArgs e)
        {
            var echo = EchoRequest.Convert(e.Message);

            if (echo != null)
            {
                e.Reply(new ResultMessage(ErrorCode.Success));
                ResponseEcho(echo.Token);
            }
            else
            {
                base.OnMessageArrived(e);
            }
        }

        private void ResponseEcho(string echoToken)
        {
            var token = ApplyToken();
            var echoResult = new EchoResult(echoToken);
            // Goes out on the main output channel like any other Send.
            Send(token, echoResult);
        }

        #endregion

        /// <summary>
        /// The new channel is never made main, so MainInputChannel keeps its value.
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

        /// <summary>
        /// Validates the channel, handshakes and makes it the main output. A previous main output
        /// stays in the channel collection and is not closed here.
        /// </summary>
        public void UpdateOutputChannel(OutputChannelContext outputChannelContext)
        {
            var outputChannel = outputChannelContext.OutputChannel;

            if (outputChannel == null)
            {
                throw new ArgumentNullException("outputChannel");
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


        /// <summary>
        /// Returns whether the executor may go on. A closed leaf counts as a send failure.
        /// </summary>
        private bool DoPush(PushData pushData)
        {
            bool continuable = true;
            try
            {
                if (IsClosed)
                {
                    throw new NotConnectedException();
                }
                if (pushData != null)
                {
                    var token = ApplyToken();
                    Send(token, pushData.Message, PushTimeout);
                    OnPushSuccess(pushData);
                }
            }
            catch (Exception ex)
            {
                // The failing item is reported first, before the rest of the queue is dealt with.
                if (pushData != null)
                {
                    OnPushFailed(pushData);
                }
                var convertedEx = NetworkException.Convert(ex);

                // On a lost connection every item still waiting in the executor is reported as
                // failed and the executor is cancelled. If closing the main output raises its
                // Closed event, OnChannelClosed then closes the leaf, because a main channel
                // closed.
                if (convertedEx is ConnectionAbortException
                    || convertedEx is NotConnectedException
                    || convertedEx is CanNotConnectException)
                {
                    try
                    {
                        foreach (var worker in _pushExecutor.GetRestWorkers())
                        {
                            if (worker.Parameter != null)
                            {
                                OnPushFailed(worker.Parameter);
                            }
                        }
                        _pushExecutor.Cancel();
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Handle _pushExecutor and close MainOutputChannel ex:{e}");
                    }
                    MainOutputChannel?.Close();
                    continuable = false;
                }
            }

            return continuable;
        }

        /// <summary>
        /// Only queues the item; the send and its success or failure event happen later in DoPush.
        /// </summary>
        public void Push(PushData pushData)
        {
            _pushExecutor.Add(DoPush, pushData);
        }

        /// <summary>
        /// Any failure, including a reply that does not convert or carries another token, is thrown
        /// as a converted network exception.
        /// </summary>
        public Message Send(TransferToken token, Message message, int timeout = 0)
        {
            try
            {
                if (IsClosed)
                {
                    throw new NotConnectedException();
                }

                var buffer = new TransferMessage(token, message).GetBuffer();

                var transferMessage = TransferMessage.Convert(MainOutputChannel.Send(buffer, timeout));

                // A reply must carry the request's token; anything else is treated as bad data.
                if (transferMessage == null || transferMessage.Token != token)
                {
                    throw new ErrorDataException("");
                }

                return transferMessage.Data;
            }
            catch (Exception ex)
            {
                throw NetworkException.Convert(ex);
            }
        }

        /// <summary>
        /// Same checks as Send, awaiting the channel instead of blocking.
        /// </summary>
        public async Task<Message> SendAsync(TransferToken token, Message message,
            int timeout = 0)
        {
            try
            {
                if (IsClosed)
                {
                    throw new NotConnectedException();
                }

                var buffer = new TransferMessage(token, message).GetBuffer();

                var transferMessage = TransferMessage.Convert(
                    await MainOutputChannel.SendAsync(buffer, timeout).ConfigureAwait(false));

                if (transferMessage == null || transferMessage.Token != token)
                {
                    throw new ErrorDataException("");
                }

                return transferMessage.Data;
            }
            catch (Exception ex)
            {
                throw NetworkException.Convert(ex);
            }
        }

        /// <summary>
        /// Dual mode prefers the main output's endpoint and falls back to the main input; Input
        /// mode uses the main input; any other mode yields null.
        /// </summary>
        protected override HostInfo GetRemoteHostInfo()
        {
            if (Mode == LeafMode.Dual)
            {
                if (MainOutputChannel != null)
                {
                    return MainOutputChannel.Remote;
                }

                if (MainInputChannel != null)
                {
                    return MainInputChannel.Remote;
                }
            }

            if (Mode == LeafMode.Input)
            {
                return MainInputChannel?.Remote;
            }

            return null;
        }

        /// <summary>
        /// Picks the channel the same way as GetRemoteHostInfo.
        /// </summary>
        protected override HostInfo GetLocalHostInfo()
        {
            if (Mode == LeafMode.Dual)
            {
                if (MainOutputChannel != null)
                {
                    return MainOutputChannel.Local;
                }

                if (MainInputChannel != null)
                {
                    return MainInputChannel.Local;
                }
            }

            if (Mode == LeafMode.Input)
            {
                return MainInputChannel?.Local;
            }

            return null;
        }


        /// <summary>
        /// Sends an EchoRequest carrying a fresh echo token. When the reply converts to an
        /// EchoResult, its token is passed on, so EndEcho returns at once if it matches; otherwise
        /// EndEcho waits up to 10 seconds for the result event. Any exception makes the result
        /// false, and ReleaseEcho in finally frees the echo slot on every path.
        /// </summary>
        public override bool Echo()
        {
            try
            {
                var echoId = BeginEcho();
                var token = ApplyToken();
                var echoResult = EchoResult.Convert(Send(token, new EchoRequest(echoId), PushTimeout));
                if (echoResult != null)
                {
                    OnEchoResultReceived(echoResult.Token);
                }

                return EndEcho();
            }catch
            {
            }finally
            {
                ReleaseEcho();
            }

            return false;
        }

        /// <summary>
        /// Makes the protected base ReleaseEcho callable from outside.
        /// </summary>
        public void ReleaseEcho()
        {
            base.ReleaseEcho();
        }

        /// <summary>
        /// The executor is closed on a background task, so Close does not wait for it before
        /// closing the channels.
        /// </summary>
        public override void Close()
        {
            Task.Run(() => { _pushExecutor.Close(); });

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
