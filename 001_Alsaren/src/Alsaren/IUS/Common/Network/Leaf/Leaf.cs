/*
 * Base for one end of a leaf connection. It owns a set of input and output channels, gives each an
 * id, and turns buffers arriving on input channels into MessageArrived events whose handlers
 * answer through Reply. A reply is cached by transfer token until it is sent, so a request that
 * arrives again with a cached token gets the stored reply instead of being dispatched again. The
 * echo members allow one liveness check at a time. Closing a main channel, or the last channel,
 * closes the leaf.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public abstract class Leaf
    {
        public const int UnAssignedChannelId = -1;

        /// <summary>
        /// Holds replies whose sending failed, keyed by token; see Reply and OnBufferReceived.
        /// </summary>
        private readonly MessageCache _messageCache = new MessageCache();

        /// <summary>
        /// Starts at 0 and is only incremented, so assigned ids run 1, 2, 3 and so on.
        /// </summary>
        private int _currentChannelId;

        /// <summary>
        /// Set while no echo is running; BeginEcho resets it to claim the slot and ReleaseEcho sets
        /// it again.
        /// </summary>
        private readonly ManualResetEvent _echoEvent = new ManualResetEvent(true);

        /// <summary>
        /// Signalled when the result for the current echo token arrives, or by ReleaseEcho.
        /// </summary>
        private readonly ManualResetEvent _echoResultEvent = new ManualResetEvent(false);

        /// <summary>
        /// Makes the wait and the reset in BeginEcho one step, so two callers cannot both pass the
        /// wait before either resets.
        /// </summary>
        private readonly object _echoLock = new object();

        private readonly ChannelCollection _channelCollection = new ChannelCollection();

        private bool _isClosed;

        private bool _online;
        private string _echoToken;

        public string Id { get; }

        protected Leaf(LeafIdContext idContext, LeafMode mode)
        {
            SystemInitializer.Initialize();

            Mode = mode;
            Id = idContext.Id;
        }

        #region Common

        protected abstract HostInfo GetRemoteHostInfo();

        protected abstract HostInfo GetLocalHostInfo();

        public abstract bool Echo();

        #endregion


        #region Event

        /// <summary>
        /// A subclass can return false to make Online read false and to ignore changes to it.
        /// </summary>
        protected virtual bool IsLeafWorkable()
        {
            return true;
        }

        public event EventHandler OnlineChanged;

        public event EventHandler Closed;

        public event EventHandler<MessageArrivedEventArgs> MessageArrived;

        public InputChannel MainInputChannel { get; private set; }

        public OutputChannel MainOutputChannel { get; private set; }

        public LeafMode Mode { get; }

        #endregion

        #region Channel

        public HostInfo Remote => GetRemoteHostInfo();

        public HostInfo Local => GetLocalHostInfo();

        /// <summary>
        /// Reads false whenever the leaf is not workable, whatever the stored flag says. Setting it
        /// is ignored in that state, and OnlineChanged is raised only when the stored value
        /// actually changes.
        /// </summary>
        public bool Online
        {
            get => IsLeafWorkable() && _online;
            protected set
            {
                if (IsLeafWorkable() == false) return;
                if (_online == value) return;
                _online = value;
                OnOnlineChanged();
            }
        }

        /// <summary>
        /// Raises Closed once, on the change to true; going back to false raises nothing.
        /// </summary>
        public bool IsClosed
        {
            get => _isClosed;
            protected set
            {
                if (_isClosed == value) return;
                _isClosed = value;

                if (_isClosed)
                {
                    OnClosed();
                }
            }
        }

        /// <summary>
        /// Gives the channel an id if it has none, optionally makes it the main input, tracks it
        /// and hooks its events. The handlers are attached before StartReceive, so buffers received
        /// from the start already reach OnBufferReceived.
        /// </summary>
        protected void RegisterInputChannel(InputChannel inputChannel, bool main = false)
        {
            if (inputChannel.Id == UnAssignedChannelId)
            {
                var inputChannelId = ApplyChannelId();
                inputChannel.UpdateChannelId(inputChannelId);
            }

            if (main)
            {
                MainInputChannel = inputChannel;
            }

            _channelCollection.AddChannel(inputChannel);

            inputChannel.Closed += OnChannelClosed;

            inputChannel.BufferReceived += OnBufferReceived;

            inputChannel.StartReceive();
        }

        /// <summary>
        /// Same steps as RegisterInputChannel, but it awaits the start of receiving.
        /// </summary>
        protected async Task RegisterInputChannelAsync(InputChannel inputChannel, bool main = false)
        {
            if (inputChannel.Id == UnAssignedChannelId)
            {
                var inputChannelId = ApplyChannelId();
                inputChannel.UpdateChannelId(inputChannelId);
            }

            if (main)
            {
                MainInputChannel = inputChannel;
            }

            _channelCollection.AddChannel(inputChannel);

            inputChannel.Closed += OnChannelClosed;

            inputChannel.BufferReceived += OnBufferReceived;

            await inputChannel.StartReceiveAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Atomic increment shared by input and output channels, so both kinds draw ids from one
        /// sequence.
        /// </summary>
        public int ApplyChannelId()
        {
            return Interlocked.Increment(ref _currentChannelId);
        }

        /// <summary>
        /// Output channels get no BufferReceived handler; only their closing is watched.
        /// </summary>
        protected void RegisterOutputChannel(OutputChannel outputChannel, bool main = false)
        {
            if (outputChannel.Id == UnAssignedChannelId)
            {
                var outputChannelId = ApplyChannelId();
                outputChannel.UpdateChannelId(outputChannelId);
            }

            if (main)
            {
                MainOutputChannel = outputChannel;
            }

            _channelCollection.AddChannel(outputChannel);

            outputChannel.Closed += OnChannelClosed;
        }

        /// <summary>
        /// Detaches from the closed channel and decides whether the whole leaf must close.
        /// </summary>
        private void OnChannelClosed(object sender, EventArgs e)
        {
            var channel = (Channel)sender;

            if (channel is InputChannel inputChannel)
            {
                inputChannel.BufferReceived -= OnBufferReceived;
            }

            _channelCollection.RemoveChannel(channel);

            channel.Closed -= OnChannelClosed;

            // Example: closing a non-main input while a main output and another channel remain
            // leaves needClose false here.
            var needClose = channel == MainInputChannel || channel == MainOutputChannel ||
                            _channelCollection.Count == 0;

            // In Dual mode with fewer than two channels left, the peer is probed with Echo, which
            // blocks until it finishes. Echo is called only when the earlier conditions hold, and
            // a failed echo closes the leaf.
            if (Mode == LeafMode.Dual && MainOutputChannel != null && _channelCollection.Count < 2 && !Echo())
            {
                needClose = true;
            }

            if (needClose)
            {
                Close();
            }
        }

        #endregion

        #region Message

        /// <summary>
        /// Bound into MessageArrivedEventArgs as the reply function. The message is cached under
        /// its token before sending and dropped once the send succeeds. A failed reply therefore
        /// stays cached for a repeated request with the same token. Returns false on any failure.
        /// </summary>
        private bool Reply(InputChannel inputChannel, TransferToken token, Message message)
        {
            if (!_messageCache.CacheExists(token))
            {
                _messageCache.AddMessage(token, message);
            }

            try
            {
                inputChannel.Reply(new TransferMessage(token, message).GetBuffer());

                if (_messageCache.CacheExists(token))
                {
                    _messageCache.RemoveCache(token);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Connection-loss errors also close the input channel; other errors only make
                // Reply return false.
                var convertedEx = NetworkException.Convert(ex);

                if (convertedEx is ConnectionAbortException
                    || convertedEx is NotConnectedException
                    || convertedEx is CanNotConnectException)
                {
                    inputChannel.Close();
                }
            }
            finally
            {
                // Runs after every attempt, dropping entries older than the cache timeout.
                _messageCache.CleanCaches();
            }

            return false;
        }

        /// <summary>
        /// Blocks until any running echo is released, then claims the slot, clears the old result
        /// and returns a fresh token that the peer must echo back.
        /// </summary>
        protected string BeginEcho()
        {
            lock (_echoLock)
            {
                _echoEvent.WaitOne();
                _echoEvent.Reset();
            }

            _echoResultEvent.Reset();
            
            _echoToken = IdHelper.Generate<string>();

            return _echoToken;
        }

        /// <summary>
        /// True only if the result event is set within 10 seconds.
        /// </summary>
        protected bool EndEcho()
        {
            return _echoResultEvent.WaitOne(10000);
        }

        protected void ReleaseEcho()
        {
            // Clears the token so late results no longer match, releases a waiting EndEcho, then
            // frees the slot for the next BeginEcho.
            _echoToken = string.Empty;
            _echoResultEvent.Set();
            _echoEvent.Set();
        }
        
        /// <summary>
        /// Results for any other token, including late ones from an earlier echo, are ignored.
        /// </summary>
        protected virtual void OnEchoResultReceived(string echoToken)
        {
            if (echoToken == _echoToken)
            {
                _echoResultEvent.Set();
            }
        }

        /// <summary>
        /// Compares against the token of the echo in progress.
        /// </summary>
        protected  virtual bool TokenValidity(string echoToken)
        {
            if (echoToken == _echoToken)
            {
                return true;
            }

            return false;
        }
        
        

        /// <summary>
        /// Buffers that do not convert to a TransferMessage are dropped without a reply.
        /// </summary>
        protected void OnBufferReceived(object sender, BufferEventArgs args)
        {
            var inputChannel = (InputChannel)sender;

            var transferMessage = TransferMessage.Convert(args.Buffer);

            if (transferMessage != null)
            {
                var token = transferMessage.Token;

                var message = transferMessage.Data;
                // A cached token means an earlier reply for it was not sent. The stored reply is
                // sent again, and handlers are not raised a second time.
                if (_messageCache.CacheExists(token))
                {
                    var cachedMessage = _messageCache.GetCachedMessage(token);
                    Reply(inputChannel, token, cachedMessage);
                }
                else
                {
                    OnMessageArrived(new MessageArrivedEventArgs(Reply, inputChannel, token, message));
                }
            }
        }

        /// <summary>
        /// The body runs only once. Closed is raised first, then OnlineChanged if the leaf was
        /// online, and only then are the channels closed. If channel closing re-enters through
        /// OnChannelClosed, the IsClosed check makes the nested Close do nothing.
        /// </summary>
        public virtual void Close()
        {
            if (IsClosed == false)
            {
                IsClosed = true;
                Online = false;
                MainInputChannel = null;
                MainOutputChannel = null;
                _channelCollection.Close();
            }
        }

        #endregion

        #region Token

        /// <summary>
        /// Each call returns a token with a newly generated id; calling it on a closed leaf throws.
        /// </summary>
        public TransferToken ApplyToken()
        {
            if (IsClosed)
            {
                throw new InvalidOperationException("Can not apply token when Leaf is closed.");
            }

            var id = IdHelper.Generate<string>();

            return new TransferToken(id);
        }

        #endregion

        #region Event

        /// <summary>
        /// Every message gets a reply: when no handler replied, a Success ResultMessage is sent.
        /// </summary>
        protected virtual void OnMessageArrived(MessageArrivedEventArgs e)
        {
            MessageArrived?.Invoke(this, e);

            if (!e.Replied)
            {
                e.Reply(new ResultMessage(ErrorCode.Success));
            }
        }

        protected virtual void OnClosed()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnOnlineChanged()
        {
            OnlineChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
