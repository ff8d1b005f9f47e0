/*
 * Keeps a client connection for a leaf and sends messages over pooled output channels. The
 * constructor opens an input and output channel for Dual mode, or only an output channel for
 * Single mode, on a thread-pool thread and waits up to five seconds for it. Every send method
 * stamps the message, wraps it in a TransferMessage with the caller's token and drops replies
 * whose token differs. A connection timeout on the main output channel in Dual mode replaces that
 * channel. The extension class adds token allocation, optional rewriting of DictionaryMessage and
 * limited retries on top of the token-taking sends.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Network.Transfer;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Leaf
{
    /// <summary>
    /// Client leaf class
    /// </summary>
    public class ClientLeaf : Leaf
    {
        #region Fields
        /// <summary>
        /// Set only when the five-second wait in the constructor expires; it makes IsLeafWorkable
        /// return false, and it makes the background setup close the leaf once that setup finishes.
        /// </summary>
        private readonly bool _creationTimeout;
        private readonly ITcpCreator _tcpCreator;
        /// <summary>
        /// Stays null if Dual mode fails to open its input channel or if setup throws first; every
        /// Send and SendAsync then throws NotConnectedException.
        /// </summary>
        private IChannelFactory _outputChannelFactory;
        #endregion

        #region Events
        /// <summary>
        /// Message arrived event
        /// </summary>
        public event EventHandler<Message> MessageArrived;

        #endregion

        #region Methods
        /// <summary>
        /// Initialize client leaf
        /// </summary>
        /// <param name="idContext"></param>
        /// <param name="tcpCreator"></param>
        /// <param name="mode"></param>
        /// <param name="mark"></param>
        public ClientLeaf(LeafIdContext idContext, LeafMode mode, ITcpCreator tcpCreator, string mark = null) : base(idContext.Id, mode)
        {
            _tcpCreator = tcpCreator;
            // Signalled by the background setup when it finishes, whether or not it succeeded, so
            // the constructor can stop waiting.
            var timeout = new ManualResetEvent(false);
            // If the thread pool is null, nothing runs and nothing signals the event, so the wait
            // below always times out and the leaf is marked as timed out.
            ThreadPoolHelper.Instance.ThreadPool?.Execute(() =>
            {
                try
                {
                    //start input channel for Dual leaf mode
                    if (Mode == LeafMode.Dual)
                    {
                        // In Dual mode the output side is built only after an input channel
                        // exists; if that channel comes back null, no factory is created and the
                        // leaf stays offline.
                        var inputChannel = CreateInputChannel();
                        if (inputChannel != null)
                        {
                            RegisterInputChannel(inputChannel, true);
                            
                            //Get dual output channel
                            var dualOutputChannel = CreateOutputChannel();
                            if (dualOutputChannel != null)
                            {
                                RegisterOutputChannel(dualOutputChannel, true);
                            }
                            // CreateOutputChannel is passed in as the creator, so the factory can
                            // open more connections than the main channel registered here.
                            _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel, 4, dualOutputChannel);
                        }
                    }

                    //start output channel for Single mode
                    if (Mode == LeafMode.Single)
                    {
                        var singleOutputChannel = CreateOutputChannel();
                        if (singleOutputChannel != null)
                        {
                            RegisterOutputChannel(singleOutputChannel, true);
                        }
                        // The factory is created even when the first output channel is null, so
                        // later sends can still ask it for a channel.
                        _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel, 4, singleOutputChannel);
                    }

                    //for none mode
                    if (Mode == LeafMode.None)
                    {
                        // None mode registers no main channels at all and relies only on the
                        // factory; the Online rule below never counts this mode as online.
                        _outputChannelFactory = new OutputChannelFactory(CreateOutputChannel, 4, null);                        
                    }                    
                }
                catch (Exception ex)
                {
                    // The exception is only logged; Online is still worked out and the wait event
                    // is still set, so the constructor never waits longer than its own timeout.
                    Logger.WriteLineError($"{mark}create clientLeaf ex:{ex}");
                }

                //Leaf status based on input/output status
                Online = Mode == LeafMode.Dual && MainInputChannel != null && MainOutputChannel != null || Mode == LeafMode.Single && MainOutputChannel != null;

                // The flag is true only if the constructor already gave up waiting, so a setup
                // that finishes late closes the leaf it built.
                if (_creationTimeout)
                {
                    Close();
                }
                timeout.Set();
            });
            // The constructor blocks its caller for at most five seconds; past that it returns
            // anyway, and the leaf counts as not workable.
            if (!timeout.WaitOne(TimeSpan.FromSeconds(5)))
            {
                Logger.WriteLineWarn($"{mark} create clientLeaf {mode} timeout");
                _creationTimeout = true;
            }
        }

        /// <summary>
        /// True unless creation timed out; a slow setup that finishes late does not clear this.
        /// </summary>
        protected override bool IsLeafWorkable()
        {
            return !_creationTimeout;
        }

        /// <summary>
        /// Handles every decoded inbound message. Echo requests from the peer are answered here and
        /// are not passed to MessageArrived subscribers.
        /// </summary>
        private void OnMessageArrived(Message message)
        {
            // Any inbound message, not just an echo reply, releases a pending echo wait.
            ReleaseEcho();
            var request = EchoRequest.Convert(message);
            // The reply reuses the request's token, so the peer can match it, but goes out under a
            // fresh transfer token.
            if (request != null)
            {
                //send echo result back
                Send(ApplyToken(), new EchoResult(request.Token));
                return;
            }

            MessageArrived?.Invoke(this, message);
        }

        /// <summary>
        /// Echo client leaf
        /// </summary>
        /// <returns></returns>
        public override bool Echo()
        {
            // Dual mode can receive on its own input channel, so it has its own check; Single and
            // None both use the single-channel check.
            if (Mode == LeafMode.Dual)
                return DualEcho();
            return SingleEcho();
        }

        /// <summary>
        /// Checks the link using only the output channel. Any exception makes it return false, and
        /// the finally block always releases the echo wait.
        /// </summary>
        private bool SingleEcho()
        {
            try
            {
                var token = BeginEcho();
                var transferToken = ApplyToken();
                var result = EchoResult.Convert(Send(transferToken, new EchoRequest(token), 10000));
                // The reply must decode as an EchoResult to release the echo wait before EndEcho
                // waits up to 15000 ms.
                if (result != null)
                    ReleaseEcho();
                return EndEcho(15000);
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
        /// In Dual mode any non-null reply counts, and EndEcho then waits up to 15000 ms;
        /// OnMessageArrived releases the echo when traffic comes in on the input channel.
        /// </summary>
        private bool DualEcho()
        {
            try
            {
                var token = BeginEcho();
                var transferToken = ApplyToken();
                var result = Send(transferToken, new EchoRequest(token), 10000);
                // A reply with a mismatched token also arrives here as null from Send.
                if (result == null)
                    return false;
                return EndEcho(15000);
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
        /// Returns null when the TCP connection or the channel context cannot be created;
        /// exceptions are swallowed without logging.
        /// </summary>
        private InputChannel CreateInputChannel()
        {
            InputChannel inputChannel = null;     
            ITcp tcp = null;
            try
            {
                tcp = _tcpCreator.CreateTcp();                
                inputChannel = ChannelContextCreator.CreateClientChannelContext<InputChannelContext>(this, tcp)?.InputChannel;
            }
            catch (Exception)
            {
                // Disconnects a TCP connection that was opened before the failure so it does not
                // linger.
                tcp?.Disconnect();
            }

            return inputChannel;
        }

        /// <summary>
        /// Same as CreateInputChannel but for the output side, and it logs a warning on failure. It
        /// is also the creator passed to OutputChannelFactory and is used again after a
        /// main-channel timeout.
        /// </summary>
        private OutputChannel CreateOutputChannel()
        {
            OutputChannel outputChannel = null;
            ITcp tcp = null;
            try
            {
                tcp = _tcpCreator.CreateTcp();               
                outputChannel = ChannelContextCreator.CreateClientChannelContext<OutputChannelContext>(this, tcp)?.OutputChannel;
            }
            catch (Exception ex)
            {
                Logger.WriteLineWarn($"CreateOutputChannel ex:{ex}");
                tcp?.Disconnect();
            }
            return outputChannel;
        }

        //Send message with transfer token
        /// <summary>
        /// Send message
        /// </summary>
        /// <param name="token"></param>
        /// <param name="message"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public Message Send(TransferToken token, Message message, int timeout = 10000)
        {
            // Checked before a channel is taken from the factory, so a closed leaf or one whose
            // setup failed throws without using a channel.
            if (IsClosed || _outputChannelFactory == null)
            {
                throw new NotConnectedException();
            }
            //Acquire output channel from factory
            var output = _outputChannelFactory.GetChannel();
            // Disposing the proxy with using gives the channel back; a null proxy inside using is
            // allowed, which is why the null check comes inside the block.
            var channelProxy = output as IOutputChannelProxy;
            using (channelProxy)
            {
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    // Messages that do not implement INoEncryptionMessage get version 1 and
                    // encrypted properties; the receiving side decrypts only when the version is
                    // above 0.
                    if (!(message is INoEncryptionMessage))
                    {
                        message.SetVersion(1);
                        TransferMessageHelper.SetMessageProperties(message, true);
                    }
                    else
                    {
                        TransferMessageHelper.SetMessageProperties(message, false);
                    }
                    var msg = new TransferMessage(token, message);
                    var result = TransferMessage.Convert(channelProxy.Send(msg.GetBuffer(), timeout));
                    // A reply for another token, or a buffer that is not a TransferMessage, gives
                    // null rather than an exception.
                    if (result == null || result.Token != token)
                    {
                        return null;
                    }
                    var response = result.Data;
                    if (response.GetVersion() > 0)
                        response.Decrypt();
                    return response;
                }
                catch (Exception ex)
                {
                    // Releases a pending echo wait so Echo does not keep waiting for a request
                    // that already failed.
                    if (message is EchoRequest)
                        ReleaseEcho();
                    var convertedException = NetworkException.Convert(ex);
                    // Runs before the rethrow, so a timed-out main channel in Dual mode is already
                    // replaced when the caller sees the exception.
                    PrepareCloseTimeoutOutputChannel(channelProxy, convertedException);
                    throw convertedException;
                }
            }
        }

        /// <summary>
        /// Replaces the main output channel after it times out in Dual mode. Timeouts on other
        /// pooled channels only get flagged through the proxy.
        /// </summary>
        private void PrepareCloseTimeoutOutputChannel(IOutputChannelProxy channelProxy, Exception convertedException)
        {
            if (convertedException is ConnectionTimeoutException && Mode == LeafMode.Dual)
            {
                int channelId = -1;
                // Flags the proxied channel and returns its id so it can be compared with the main
                // channel.
                channelProxy.SetTimeoutExceptionFlag(out channelId);
                if (MainOutputChannel != null && channelId == MainOutputChannel.Id)
                {
                    var output = CreateOutputChannel();
                    if (output != null)
                    {
                        Logger.WriteLineInfo(string.Format("Due to timeout, register new main output channel with id{0}", output.Id));
                        // The factory's sample channel is reset as well, so the factory uses the
                        // new main channel and not the one that timed out.
                        RegisterOutputChannel(output, true);
                        ((OutputChannelFactory)_outputChannelFactory).ResetSampleChannel(output);
                    }
                }
            }
        }

        /// <summary>
        /// Send message
        /// </summary>
        /// <param name="token"></param>
        /// <param name="message"></param>
        /// <param name="resultCallback"></param>
        /// <param name="timeout"></param>
        public void Send(TransferToken token, Message message, Action<SequenceSendResult> resultCallback, int timeout = 0)
        {
            // Sequence form: the reply comes back as several SequenceMessage parts, each passed to
            // resultCallback as it arrives.
            if (IsClosed || _outputChannelFactory == null) 
                throw new NotConnectedException();
            //Acquire sequence output channel
            var output = _outputChannelFactory.GetChannel();
            var channelProxy = output as IOutputChannelProxy;
            using (channelProxy)
            {
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    if (!(message is INoEncryptionMessage))
                    {
                        message.SetVersion(1);
                        TransferMessageHelper.SetMessageProperties(message, true);
                    }
                    else
                    {
                        TransferMessageHelper.SetMessageProperties(message, false);
                    }
                    var msg = new TransferMessage(token, message);
                    // The callback's return value tells the proxy whether the sequence is
                    // finished.
                    channelProxy.Send(msg.GetBuffer(),buffer =>
                    {
                        var result = TransferMessage.Convert(buffer);
                        if (result != null && result.Token == token)
                        {
                            var data = SequenceMessage.Convert(result.Data);
                            if (data != null)
                            {
                                // The last part has Index Count − 1; for example with Count 3,
                                // parts 0 and 1 return false and part 2 returns true.
                                var isEnd = data.Index >= data.Count - 1;
                                resultCallback(new SequenceSendResult(data.Data, data.Index, data.Count));
                                return isEnd;
                            }
                        }
                        // A buffer with the wrong token, or one that is not a sequence part,
                        // returns true, the same value as a final part.
                        return true;
                    }, timeout);
                }
                catch (Exception ex)
                {
                    if (message is EchoRequest)
                        ReleaseEcho();
                    var convertedException = NetworkException.Convert(ex);
                    PrepareCloseTimeoutOutputChannel(channelProxy, convertedException);
                    throw convertedException;
                }
            }
        }

        /// <summary>
        /// Send message Asynchronously
        /// </summary>
        /// <param name="token"></param>
        /// <param name="message"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public async Task<Message> SendAsync(TransferToken token, Message message, int timeout = 10000)
        {            
            if (IsClosed || _outputChannelFactory == null)
            {
                throw new NotConnectedException();
            }
            //Acquire output channel from factory
            var output = _outputChannelFactory.GetChannel();
            var channelProxy = output as IOutputChannelProxy;
            using (channelProxy)
            {
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    if (!(message is INoEncryptionMessage))
                    {
                        message.SetVersion(1);
                        TransferMessageHelper.SetMessageProperties(message, true);
                    }
                    else
                    {
                        TransferMessageHelper.SetMessageProperties(message, false);
                    }
                    var msg = new TransferMessage(token, message);
                    // ConfigureAwait(false) continues on any thread, so the decrypting and the
                    // catch handling below may not run on the caller's context.
                    var result = TransferMessage.Convert(await channelProxy.SendAsync(msg.GetBuffer(), timeout).ConfigureAwait(false));
                    if (result == null || result.Token != token)
                    {
                        return null;
                    }
                    var response = result.Data;
                    if (response.GetVersion() > 0)
                        response.Decrypt();
                    return response;
                }
                catch (Exception ex)
                {
                    if (message is EchoRequest)
                        ReleaseEcho();
                    var convertedException = NetworkException.Convert(ex);
                    PrepareCloseTimeoutOutputChannel(channelProxy, convertedException);
                    throw convertedException;
                }
            }
        }

        /// <summary>
        /// Send message Asynchronously
        /// </summary>
        /// <param name="token"></param>
        /// <param name="message"></param>
        /// <param name="resultCallback"></param>
        /// <param name="timeout"></param>
        public async Task SendAsync(TransferToken token, Message message, Action<SequenceSendResult> resultCallback, int timeout = 0)
        {
            if (IsClosed || _outputChannelFactory == null)
                throw new NotConnectedException();
            //Acquire sequence output channel
            var output = _outputChannelFactory.GetChannel();
            var channelProxy = output as IOutputChannelProxy;
            using (channelProxy)
            {
                if (channelProxy == null)
                {
                    throw new CanNotConnectException();
                }
                try
                {
                    if (!(message is INoEncryptionMessage))
                    {
                        message.SetVersion(1);
                        TransferMessageHelper.SetMessageProperties(message, true);
                    }
                    else
                    {
                        TransferMessageHelper.SetMessageProperties(message, false);
                    }
                    var msg = new TransferMessage(token, message);
                    await channelProxy.SendAsync(msg.GetBuffer(), buffer =>
                    {
                        var result = TransferMessage.Convert(buffer);
                        if (result != null && result.Token == token)
                        {
                            var data = SequenceMessage.Convert(result.Data);
                            if (data != null)
                            {
                                var isEnd = data.Index >= data.Count - 1;
                                resultCallback(new SequenceSendResult(data.Data, data.Index, data.Count));
                                return isEnd;
                            }
                        }
                        // Unlike the synchronous form, a buffer with the wrong token or one that
                        // is not a sequence part returns false here.
                        return false;
                    }, timeout).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    if (message is EchoRequest)
                        ReleaseEcho();
                    var convertedException = NetworkException.Convert(ex);
                    PrepareCloseTimeoutOutputChannel(channelProxy, convertedException);
                    throw convertedException;
                }
            }
        }

        /// <summary>
        /// Starts receiving only after the base class has registered the channel, so the channel is
        /// registered before data can arrive.
        /// </summary>
        protected override void RegisterInputChannel(IInputChannel inputChannel, bool main = false)
        {
            base.RegisterInputChannel(inputChannel, main);
            if (inputChannel is InputChannel channel)
            {
                channel.StartReceive();
            }
        }

        /// <summary>
        /// Async form of the registration; it completes only after StartReceiveAsync completes.
        /// </summary>
        protected async Task RegisterInputChannelAsync(IInputChannel inputChannel, bool main = false)
        {
            base.RegisterInputChannel(inputChannel, main);
            if (inputChannel is InputChannel channel)
            {
                await channel.StartReceiveAsync().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Buffers that do not convert to a TransferMessage are dropped with no notice; messages
        /// with a version above 0 are decrypted before they are handled.
        /// </summary>
        protected override void OnBufferReceived(object sender, IO.IBuffer buffer)
        {
            var msg = TransferMessage.Convert(buffer);
            if (msg != null)
            {
                var message = msg.Data;
                if (message.GetVersion() > 0)
                    message.Decrypt();
                OnMessageArrived(message);
            }
        }

        #endregion
    }

    /// <summary>
    /// Convenience sends that get their own transfer token; a pooled ClientLeafProxy forwards to
    /// these.
    /// </summary>
    public static class ClientLeafExtension
    {
        /// <summary>
        /// Static, so one registration applies to every ClientLeaf in the process, and a later
        /// registration replaces the earlier one.
        /// </summary>
        private static Func<Message, Message> _setAccountDataMessage;
        public static void RegisterSetAccountDataMessageFunc(this ClientLeaf clientLeaf, Func<Message, Message> _setAccountData)
        {
            _setAccountDataMessage = _setAccountData;
        }       
        /// <summary>
        /// Makes up to three attempts with the same token, waiting one second between them: a
        /// failure at attempts 1 and 2 waits, and a failure at attempt 3 throws.
        /// </summary>
        public static Message Send(this ClientLeaf clientLeaf, Message message, int timeout = 10000)
        {
            var evt = new ManualResetEvent(false);
            var sendTimes = 1;
            var token = clientLeaf.ApplyToken();
            // Only DictionaryMessage is rewritten; the rewritten message is used for every retry.
            if (message is DictionaryMessage  && _setAccountDataMessage != null)
                message = _setAccountDataMessage(message);
            while (true)
            {
                try
                {
                    return clientLeaf.Send(token, message, timeout);                   
                }
                catch (ConnectionTimeoutException)
                {

                    Logger.WriteLineInfo($"Clintleaf Extention: Current client leaf status: {clientLeaf.Online}");                    
                    Logger.WriteLineError($"Message {message.GetType()} ConnectionTimeoutException");
                    // A connection timeout is never retried; it is logged and rethrown at once.
                    throw;
                }
                catch (Exception)
                {
                    // sendTimes counts attempts; the event is never set, so WaitOne serves only as
                    // a one-second pause.
                    if (sendTimes >= 3)
                        throw;
                    evt.WaitOne(TimeSpan.FromSeconds(1));
                    sendTimes++;
                }
            }
        }

        /// <summary>
        /// No retries here; exceptions from the sequence send reach the caller directly.
        /// </summary>
        public static void Send(this ClientLeaf clientLeaf, Message message, Action<SequenceSendResult> resultCallback)
        {
            var token = clientLeaf.ApplyToken();
            if (message is DictionaryMessage && _setAccountDataMessage != null)
                message = _setAccountDataMessage(message);
            clientLeaf.Send(token, message, resultCallback);
        }

        /// <summary>
        /// Same retry rule as Send: three attempts with the same token, one-second delays, and
        /// connection timeouts rethrown without retry.
        /// </summary>
        public static async Task<Message> SendAsync(this ClientLeaf clientLeaf,Message message, int timeout = 10000)
        {
            var sendTimes = 1;
            var token = clientLeaf.ApplyToken();
            
            if (message is DictionaryMessage && _setAccountDataMessage != null)
                message = _setAccountDataMessage(message);
            while (true)
            {
                try
                {
                    return await clientLeaf.SendAsync(token, message, timeout);
                }
                catch (ConnectionTimeoutException)
                {
                    Logger.WriteLineError($"Message {message.GetType()} ConnectionTimeoutException");
                    throw;
                }
                catch (Exception)
                {
                    if (sendTimes >= 3)
                        throw;
                    // The await has no ConfigureAwait(false), so unlike the leaf's own SendAsync
                    // this continues on the captured context.
                    await Task.Delay(TimeSpan.FromSeconds(1));
                    sendTimes++;
                }
            }
        }

        /// <summary>
        /// Single attempt, with the same DictionaryMessage rewrite as the other extension sends.
        /// </summary>
        public static async Task SendAsync(this ClientLeaf clientLeaf, Message message, Action<SequenceSendResult> resultCallback)
        {          
            var token = clientLeaf.ApplyToken();            
            if (message is DictionaryMessage && _setAccountDataMessage != null)
                message = _setAccountDataMessage(message);
            await clientLeaf.SendAsync(token, message, resultCallback);
        }
    }
}
