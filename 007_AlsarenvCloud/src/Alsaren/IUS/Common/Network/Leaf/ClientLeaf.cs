/*
 * Client end of a leaf connection. The constructor opens TCP-backed channels on a background task
 * according to the mode, waits at most five seconds, and then sets Online from which main channels
 * came up. Outgoing requests go through an output channel factory seeded with the main output
 * channel. Each Send wraps the message in a TransferMessage under a token and accepts only a reply
 * that carries that same token. Incoming server messages pass through OnMessageArrived, which
 * answers echo requests itself and counts any arrival as a sign of life. Echo probes the link
 * through the base class's one-probe-at-a-time echo gate.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    using Channels;
    using Log;
    using Tcp;
    using Transfer;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public class ClientLeaf : Leaf
    {
        /// <summary>
        /// Set by the constructor when channel setup outlives its five-second wait. It makes
        /// IsLeafWorkable false, so Online reads false, and it tells the still-running setup task
        /// to close the leaf when it finishes. It is never cleared afterwards.
        /// </summary>
        private readonly bool _creationTimeout;
        private readonly ITcpCreator _tcpCreator;
        /// <summary>
        /// Null until the setup task reaches the branch for the mode. In Dual mode it stays null
        /// when the input channel cannot be opened.
        /// </summary>
        private IChannelFactory _outputChannelFactory;

        /// <summary>
        /// Each message the server sends in (echo requests excepted). Hides Leaf.MessageArrived, whose
        /// MessageArrivedEventArgs can also reply; a handler here leaves the default reply to the leaf.
        /// </summary>
        public new event EventHandler<Message> MessageArrived;

        /// <param name="mark">Names the leaf in log lines.</param>
        public ClientLeaf(LeafIdContext idContext, LeafMode mode, ITcpCreator tcpCreator, string mark = null)
            : base(idContext, mode)
        {
            _tcpCreator = tcpCreator;
            // Signalled by the setup task when it ends, whether setup succeeded, threw or finished
            // late.
            ManualResetEvent timeout = new ManualResetEvent(false);
#pragma warning disable 4014
            // The task is not awaited. The constructor blocks on the event below instead, so it
            // returns after setup ends or after five seconds, whichever comes first.
            Task.Run(() =>
            {
                try
                {
                    // Dual mode needs both directions. The input channel is opened first, and the
                    // output channel and the factory are set up only if that succeeded.
                    if (Mode == LeafMode.Dual)
                    {
                        InputChannel inputChannel = CreateInputChannel();
                        if (inputChannel != null)
                        {
                            RegisterInputChannel(inputChannel, true);
                            // The output connection is opened only after the input channel is
                            // registered and already receiving.
                            OutputChannel outputChannel = CreateOutputChannel();
                            if (outputChannel != null)
                            {
                                RegisterOutputChannel(outputChannel, true);
                            }
                            // The factory receives CreateOutputChannel as its way to open output
                            // connections, together with the main output channel, which is null
                            // here if that connection failed.
                            _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel,
                                4,
                                outputChannel);
                        }
                    }
                    // Single mode needs only the output direction; the factory is created even
                    // when the main output channel is null.
                    if (Mode == LeafMode.Single)
                    {
                        OutputChannel outputChannel = CreateOutputChannel();
                        if (outputChannel != null)
                        {
                            RegisterOutputChannel(outputChannel, true);
                        }
                        _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel,
                            4,
                            outputChannel);
                    }
                    // None mode registers no main channel, so Online stays false, but the factory
                    // still receives CreateOutputChannel.
                    if (Mode == LeafMode.None)
                    {
                        _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel,
                            4,
                            null);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"{mark}Create clientLeaf ex:{ex}");
                }
                // Also runs after the catch, so a failed setup leaves Online false. Example: Dual
                // with both main channels gives true; Dual whose output connection failed gives
                // false; None always gives false. The setter ignores the value once the leaf is
                // not workable.
                Online = (Mode == LeafMode.Dual && MainInputChannel != null &&
                          MainOutputChannel != null) ||
                         (Mode == LeafMode.Single && MainOutputChannel != null);
                // Late completion: if the constructor has already given up waiting, the
                // connections just opened are closed along with the leaf rather than left running
                // behind a leaf that reports itself unworkable.
                if (_creationTimeout)
                {
                    Close();
                }
                timeout.Set();
            });
            // Example: if connecting takes 8 s, this wait returns false at 5 s and the constructor
            // returns a leaf whose Online is false. At 8 s the task sees the flag and closes it.
            if (!timeout.WaitOne(TimeSpan.FromSeconds(5)))
            {
                Logger.WriteLineWarn($"{mark}ClientLeaf {mode} timeout");
                _creationTimeout = true;
            }
#pragma warning restore 4014
        }

        /// <summary>
        /// Same setup as the constructor above, except that the task first sleeps creationTime
        /// milliseconds, no timeout warning is logged, and the error log has no mark prefix.
        /// </summary>
        public ClientLeaf(LeafIdContext idContext, LeafMode mode, ITcpCreator tcpCreator,int creationTime)
            : base(idContext, mode)
        {
            _tcpCreator = tcpCreator;
            ManualResetEvent timeout = new ManualResetEvent(false);
#pragma warning disable 4014
            Task.Run(() =>
            {
                // The sleep counts against the five-second wait. With creationTime 6000 the
                // constructor always times out, and the leaf is closed once setup ends.
                Thread.Sleep(creationTime);
                try
                {
                    if (Mode == LeafMode.Dual)
                    {
                        InputChannel inputChannel = CreateInputChannel();
                        if (inputChannel != null)
                        {
                            RegisterInputChannel(inputChannel, true);
                            OutputChannel outputChannel = CreateOutputChannel();
                            if (outputChannel != null)
                            {
                                RegisterOutputChannel(outputChannel, true);
                            }
                            _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel,
                                4,
                                outputChannel);
                        }
                    }
                    if (Mode == LeafMode.Single)
                    {
                        OutputChannel outputChannel = CreateOutputChannel();
                        if (outputChannel != null)
                        {
                            RegisterOutputChannel(outputChannel, true);
                        }
                        _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel,
                            4,
                            outputChannel);
                    }
                    if (Mode == LeafMode.None)
                    {
                        _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel,
                            4,
                            null);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Create clientLeaf ex:{ex}");
                }
                Online = (Mode == LeafMode.Dual && MainInputChannel != null &&
                          MainOutputChannel != null) ||
                         (Mode == LeafMode.Single && MainOutputChannel != null);
                if (_creationTimeout)
                {
                    Close();
                }
                timeout.Set();
            });
            if (!timeout.WaitOne(TimeSpan.FromSeconds(5)))
            {
                _creationTimeout = true;
            }
#pragma warning restore 4014
        }

        /// <summary>
        /// The base Online getter and setter both consult this, so a leaf whose creation timed out
        /// never reports itself online.
        /// </summary>
        protected override bool IsLeafWorkable()
        {
            return !_creationTimeout;
        }

        protected override void OnMessageArrived(MessageArrivedEventArgs e)
        {
            // Any message from the server counts as proof that the link is alive. This releases a
            // pending echo, so an EndEcho waiting in SingleEcho or DualEcho returns true. It runs
            // for echo requests as well.
            OnEchoResultReceived(string.Empty);
            // An echo request from the server is answered here with an EchoResult carrying the
            // same token and never reaches any handler.
            EchoRequest echoRequest = EchoRequest.Convert(e.Message);
            if (echoRequest != null)
            {
                e.Reply(new EchoResult(echoRequest.Token));
            }
            else
            {
                // Handlers of the hiding event run first. base.OnMessageArrived then raises
                // Leaf.MessageArrived and sends a Failed ResultMessage if nobody replied.
                MessageArrived?.Invoke(this, e.Message);
                base.OnMessageArrived(e);
            }
        }

        protected override void OnEchoResultReceived(string echoToken)
        {
            // The token is ignored. Any call, including the empty-token call from
            // OnMessageArrived, ends the current echo wait, clears the stored token and reopens
            // the echo gate.
            ReleaseEcho();
        }

        /// <summary>
        /// A client leaf reports no host details, so its Remote and Local properties are null.
        /// </summary>
        protected override HostInfo GetRemoteHostInfo()
        {
            return null;
        }

        protected override HostInfo GetLocalHostInfo()
        {
            return null;
        }

        /// <summary>
        /// Dual mode takes its echo evidence from traffic on the input channel; Single and None
        /// modes take it from the reply to the request itself.
        /// </summary>
        public override bool Echo()
        {
            if (Mode == LeafMode.Dual)
            {
                return DualEcho();
            }
            return SingleEcho();
        }

        private bool SingleEcho()
        {
            try
            {
                // Blocks until no other echo is in progress. The finally block reopens the gate
                // even when Send throws.
                string echoToken = BeginEcho();
                TransferToken transferToken = ApplyToken();
                Message message = Send(transferToken, new EchoRequest(echoToken));
                // A reply that is an EchoResult releases the wait at once. Otherwise EndEcho waits
                // up to 10 s for some message from the server to arrive through OnMessageArrived.
                EchoResult echoResult = EchoResult.Convert(message);
                if (echoResult != null)
                {
                    OnEchoResultReceived(echoResult.Token);
                }
                if (EndEcho())
                {
                    return true;
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                // Without this the echo gate could stay closed, and the next BeginEcho would block
                // indefinitely. Exceptions from the try block are swallowed, and the method
                // reports false.
                ReleaseEcho();
            }
            return false;
        }

        private bool DualEcho()
        {
            try
            {
                string echoToken = BeginEcho();
                TransferToken transferToken = ApplyToken();
                Message message = Send(transferToken, new EchoRequest(echoToken));
                // A null reply means either nothing came back or the token did not match, and the
                // probe fails without waiting.
                if (message == null)
                {
                    return false;
                }
                // The reply alone is not enough here. Success also needs a message to arrive on
                // the input channel within 10 s, because only OnMessageArrived calls
                // OnEchoResultReceived on this path.
                if (EndEcho())
                {
                    return true;
                }
            }
            catch
            {
                // ignored
            }
            finally
            {
                ReleaseEcho();
            }
            return false;
        }

        /// <summary>
        /// Opens a fresh TCP connection and lets ChannelContextCreator run the handshake. Returns
        /// null when the context carries no channel or anything throws. On an exception the new
        /// connection is disconnected and nothing is logged.
        /// </summary>
        private InputChannel CreateInputChannel()
        {
            InputChannel inputChannel = null;
            ITcp tcp = null;
            try
            {
                tcp = _tcpCreator.CreateTcp();
                InputChannelContext inputChannelContext =
                    ChannelContextCreator.CreateClientChannelContext<InputChannelContext>(this, tcp);
                inputChannel = inputChannelContext?.InputChannel;
            }
            catch (Exception)
            {
                tcp?.Disconnect();
            }
            return inputChannel;
        }

        /// <summary>
        /// Same as CreateInputChannel but for an output connection, and exceptions are logged as
        /// warnings.
        /// </summary>
        private OutputChannel CreateOutputChannel()
        {
            OutputChannel outputChannel = null;
            ITcp tcp = null;
            try
            {
                tcp = _tcpCreator.CreateTcp();
                OutputChannelContext outputChannelContext =
                    ChannelContextCreator.CreateClientChannelContext<OutputChannelContext>(this, tcp);
                outputChannel = outputChannelContext?.OutputChannel;
            }
            catch (Exception ex)
            {
                Logger.WriteLineWarn($"CreateOutputChannel ex:{ex}");
                tcp?.Disconnect();
            }
            return outputChannel;
        }

        /// <summary>
        /// Blocking request and reply: wraps the message with the token, sends it on a channel from
        /// the factory and passes timeout (default 10000) straight to the channel proxy.
        /// </summary>
        public Message Send(TransferToken token, Message message, int timeout = 10000)
        {
            // No factory: the channels the mode needs could not be opened (e.g. Dual without its input channel).
            if (IsClosed || _outputChannelFactory == null)
            {
                throw new NotConnectedException();
            }
            // The proxy is disposed when the send ends, whatever the outcome.
            using (var channelProxy =(IOutputChannelProxy)_outputChannelFactory.GetChannel())
            {
                // The factory yielded no channel. This is reported as CanNotConnectException,
                // distinct from the NotConnectedException above, which is for a closed leaf or
                // missing factory.
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    Common.IO.IBuffer sendBuffer = new TransferMessage(token, message).GetBuffer();
                    Common.IO.IBuffer buffer = channelProxy.Send(sendBuffer, timeout);
                    TransferMessage transferMessage = TransferMessage.Convert(buffer);
                    // A reply that is not a TransferMessage, or whose token differs from the
                    // request's, is dropped, and the method returns null instead of throwing.
                    if (transferMessage != null && transferMessage.Token == token)
                    {
                        return transferMessage.Data;
                    }
                }
                catch (Exception ex)
                {
                    // Channel errors are mapped to the library's network exception types.
                    // ClientLeafExtension.Send relies on this to tell ConnectionTimeoutException
                    // apart from failures it retries.
                    Exception convertedException = NetworkException.Convert(ex);
                    throw convertedException;
                }
            }
            return null;
        }

        /// <summary>
        /// Streaming variant: the callback runs for each SequenceMessage part that comes back under
        /// this token.
        /// </summary>
        public void Send(TransferToken token, Message message, Action<SequenceSendResult> resultCallback, int timeout = 0)
        {
            if (IsClosed || _outputChannelFactory == null)
            {
                throw new NotConnectedException();
            }
            using (var channelProxy = (IOutputChannelProxy)_outputChannelFactory.GetChannel())
            {
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    Common.IO.IBuffer sendBuffer = new TransferMessage(token, message).GetBuffer();
                    channelProxy.Send(sendBuffer,
                        delegate (Common.IO.IBuffer buffer)
                        {
                            TransferMessage transferMessage = TransferMessage.Convert(buffer);
                            if (transferMessage != null && transferMessage.Token == token)
                            {
                                Message data = transferMessage.Data;
                                SequenceMessage sequenceMessage = SequenceMessage.Convert(data);
                                if (sequenceMessage != null)
                                {
                                    // Example: with Count 3, end is false for parts 0 and 1 and
                                    // true for part 2. That flag is what the delegate hands back
                                    // to the proxy.
                                    bool end = sequenceMessage.Index >= sequenceMessage.Count - 1;
                                    resultCallback(new SequenceSendResult(sequenceMessage.Data,
                                        sequenceMessage.Index,
                                        sequenceMessage.Count));
                                    return end;
                                }
                            }
                            // A buffer that is not a sequence part under this token also returns
                            // true.
                            return true;
                        },
                        timeout);
                }
                catch (Exception ex)
                {
                    Exception convertedException = NetworkException.Convert(ex);
                    throw convertedException;
                }
            }
        }

        /// <summary>
        /// Awaitable form of the request-and-reply Send, with the same checks, token matching and
        /// exception mapping. ConfigureAwait(false) keeps the continuation off the caller's
        /// synchronization context.
        /// </summary>
        public async Task<Message> SendAsync(TransferToken token, Message message, int timeout = 10000)
        {
            if (IsClosed || _outputChannelFactory == null)
            {
                throw new NotConnectedException();
            }
            using (var channelProxy = (IOutputChannelProxy)_outputChannelFactory.GetChannel())
            {
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    Common.IO.IBuffer sendBuffer = new TransferMessage(token, message).GetBuffer();
                    Common.IO.IBuffer buffer = await channelProxy.SendAsync(sendBuffer, timeout).ConfigureAwait(false);
                    TransferMessage transferMessage = TransferMessage.Convert(buffer);
                    if (transferMessage != null && transferMessage.Token == token)
                    {
                        return transferMessage.Data;
                    }
                }
                catch (Exception ex)
                {
                    Exception convertedException = NetworkException.Convert(ex);
                    throw convertedException;
                }
            }
            return null;
        }

        /// <summary>
        /// Awaitable form of the streaming Send. The per-part callback and the end-of-sequence flag
        /// are computed the same way.
        /// </summary>
        public async Task SendAsync(TransferToken token, Message message, Action<SequenceSendResult> resultCallback, int timeout = 0)
        {
            if (IsClosed || _outputChannelFactory == null)
            {
                throw new NotConnectedException();
            }
            using (var channelProxy = (IOutputChannelProxy)_outputChannelFactory.GetChannel())
            {
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    Common.IO.IBuffer sendBuffer = new TransferMessage(token, message).GetBuffer();
                    await channelProxy.SendAsync(sendBuffer,
                        delegate (Common.IO.IBuffer buffer)
                        {
                            TransferMessage transferMessage = TransferMessage.Convert(buffer);
                            if (transferMessage != null && transferMessage.Token == token)
                            {
                                Message data = transferMessage.Data;
                                SequenceMessage sequenceMessage = SequenceMessage.Convert(data);
                                if (sequenceMessage != null)
                                {
                                    bool end = sequenceMessage.Index >= sequenceMessage.Count - 1;
                                    resultCallback(new SequenceSendResult(sequenceMessage.Data,
                                        sequenceMessage.Index,
                                        sequenceMessage.Count));
                                    return end;
                                }
                            }
                            // Here a buffer that is not a sequence part under this token returns
                            // false.
                            return false;
                        },
                        timeout).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Exception convertedException = NetworkException.Convert(ex);
                    throw convertedException;
                }
            }
        }



    }
}
