/*
 * Base for both ends of a leaf connection. It tracks the leaf's channels, assigns channel ids,
 * dispatches incoming TransferMessages to OnMessageArrived and sends replies. Subclasses open the
 * channels and register them. The leaf closes itself when a main channel closes or none remain,
 * and in Dual mode it may probe the link with Echo first. Replies are cached by token until
 * delivered. BeginEcho, EndEcho and ReleaseEcho share one echo state and run in that order around
 * a single probe at a time.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    using Channels;
    using Tcp;
    using Tcp.Extensions;
    using Transfer;
    using Utilities;
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    public abstract class Leaf
    {
        public const int UnAssignedChannelId = -1;

        /// <summary>
        /// Starts at 0 and is only incremented, so the first id handed out is 1 and no id equals
        /// UnAssignedChannelId.
        /// </summary>
        private int _currentChannelId;
        private bool _isClosed;
        private bool _online;
        private string _echoToken;

        private readonly MessageCache _messageCache = new MessageCache();
        /// <summary>
        /// Echo gate. It starts open so the first BeginEcho passes, and stays closed for the
        /// duration of one probe.
        /// </summary>
        private readonly ManualResetEvent _echoEvent = new ManualResetEvent(true);
        /// <summary>
        /// Set when the current probe gets its answer; EndEcho waits on it.
        /// </summary>
        private readonly ManualResetEvent _echoResultEvent = new ManualResetEvent(false);
        private readonly object _echoLock = new object();
        private readonly ChannelCollection _channelCollection = new ChannelCollection();

        public event EventHandler OnlineChanged;
        public event EventHandler Closed;
        public event EventHandler<MessageArrivedEventArgs> MessageArrived;

        public InputChannel MainInputChannel
        {
            get;
            private set;
        }

        public OutputChannel MainOutputChannel
        {
            get;
            private set;
        }

        public LeafMode Mode
        {
            get;
        }

        public HostInfo Remote => GetRemoteHostInfo();

        public HostInfo Local => GetLocalHostInfo();

        public bool Online
        {
            // Reads false whenever the leaf is not workable, whatever value was last stored.
            get => IsLeafWorkable() && _online;
            protected set
            {
                // Writes are ignored while the leaf is not workable, and OnlineChanged fires only
                // on a real change.
                if (IsLeafWorkable())
                {
                    if (_online != value)
                    {
                        _online = value;
                        OnOnlineChanged();
                    }
                }
            }
        }

        public bool IsClosed
        {
            get => _isClosed;
            protected set
            {
                // Closed fires only on the change from false to true; setting it back to false
                // raises nothing.
                if (_isClosed != value)
                {
                    _isClosed = value;
                    if (_isClosed)
                    {
                        OnClosed();
                    }
                }
            }
        }

        public string Id
        {
            get;
        }

        protected Leaf(LeafIdContext idContext, LeafMode mode)
        {
            SystemInitializer.Initialize();
            Mode = mode;
            Id = idContext.Id;
        }

        protected virtual bool IsLeafWorkable()
        {
            return true;
        }

        protected void RegisterInputChannel(InputChannel inputChannel, bool main = false)
        {
            if (inputChannel.Id == UnAssignedChannelId)
            {
                int applyId = ApplyChannelId();
                inputChannel.UpdateChannelId(applyId);
            }
            if (main)
            {
                MainInputChannel = inputChannel;
            }
            _channelCollection.AddChannel(inputChannel);
            inputChannel.Closed += OnChannelClosed;
            inputChannel.BufferReceived += OnBufferReceived;
            // Handlers are attached before receiving starts, so no buffer arrives without a
            // listener.
            inputChannel.StartReceive();
        }

        protected async Task RegisterInputChannelAsync(InputChannel inputChannel, bool main = false)
        {
            if (inputChannel.Id == UnAssignedChannelId)
            {
                int applyId = ApplyChannelId();
                inputChannel.UpdateChannelId(applyId);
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

        public int ApplyChannelId()
        {
            return Interlocked.Increment(ref _currentChannelId);
        }

        /// <summary>
        /// Output channels deliver no received buffers here, so only the Closed handler is attached
        /// and no receive loop is started.
        /// </summary>
        protected void RegisterOutputChannel(OutputChannel outputChannel, bool main = false)
        {
            if (outputChannel.Id == UnAssignedChannelId)
            {
                int applyId = ApplyChannelId();
                outputChannel.UpdateChannelId(applyId);
            }
            if (main)
            {
                MainOutputChannel = outputChannel;
            }
            _channelCollection.AddChannel(outputChannel);
            outputChannel.Closed += OnChannelClosed;
        }

        private void OnChannelClosed(object sender, EventArgs e)
        {
            Channel channel = (Channel)sender;
            if (channel is InputChannel inputChannel)
            {
                inputChannel.BufferReceived -= OnBufferReceived;
            }
            _channelCollection.RemoveChannel(channel);
            channel.Closed -= OnChannelClosed;
            // Example: a secondary channel closing while both main channels remain leaves
            // closeLeaf false, unless the collection is now empty.
            bool closeLeaf = channel == MainInputChannel || channel == MainOutputChannel ||
                             _channelCollection.Count == 0;
            // In Dual mode, once fewer than two channels remain, a failed Echo closes the leaf as
            // well.
            if (Mode == LeafMode.Dual && MainOutputChannel != null && _channelCollection.Count < 2)
            {
                if (!Echo())
                {
                    closeLeaf = true;
                }
            }
            if (closeLeaf)
            {
                Close();
            }
        }

        /// <summary>
        /// The reply is cached before sending. If delivery fails, the entry stays, and
        /// OnBufferReceived replays it when the same token arrives again.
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
                Exception convertedException = NetworkException.Convert(ex);
                // Only connection-level failures close the input channel. Other errors just make
                // the method return false.
                if (convertedException is ConnectionAbortException ||
                    convertedException is NotConnectedException ||
                    convertedException is CanNotConnectException)
                {
                    inputChannel.Close();
                }
            }
            finally
            {
                _messageCache.CleanCaches();
            }
            return false;
        }

        protected abstract HostInfo GetRemoteHostInfo();

        protected abstract HostInfo GetLocalHostInfo();

        protected string BeginEcho()
        {
            lock (_echoLock)
            {
                // The lock lets only one thread at a time wait and then reset the gate, so two
                // probes cannot both pass.
                _echoEvent.WaitOne();
                _echoEvent.Reset();
            }
            _echoResultEvent.Reset();
            _echoToken = IdHelper.Generate<string>();
            return _echoToken;
        }

        protected bool EndEcho()
        {
            // Waits at most 10000 ms and returns false on timeout.
            return _echoResultEvent.WaitOne(10000);
        }

        protected void ReleaseEcho()
        {
            _echoToken = string.Empty;
            _echoResultEvent.Set();
            _echoEvent.Set();
        }

        protected virtual void OnEchoResultReceived(string echoToken)
        {
            if (echoToken == _echoToken)
            {
                _echoResultEvent.Set();
            }
        }

        protected virtual bool TokenValidity(string echoToken)
        {
            if (echoToken == _echoToken)
            {
                return true;
            }
            return false;
        }

        protected void OnBufferReceived(object sender, BufferEventArgs args)
        {
            InputChannel inputChannel = (InputChannel)sender;
            TransferMessage transferMessage = TransferMessage.Convert(args.Buffer);
            // Buffers that are not TransferMessages are dropped.
            if (transferMessage != null)
            {
                TransferToken token = transferMessage.Token;
                Message message = transferMessage.Data;
                // A known token means a reply was produced earlier but not yet delivered. It is
                // resent without raising MessageArrived.
                if (_messageCache.CacheExists(token))
                {
                    Message msg = _messageCache.GetCachedMessage(token);
                    Reply(inputChannel, token, msg);
                }
                else
                {
                    OnMessageArrived(new MessageArrivedEventArgs(Reply, inputChannel, token, message));
                }
            }
        }

        public virtual void Close()
        {
            // The body runs only once. IsClosed is set first, so any channel Closed events raised
            // by closing the collection find the leaf already closed.
            if (!IsClosed)
            {
                IsClosed = true;
                Online = false;
                MainInputChannel = null;
                MainOutputChannel = null;
                _channelCollection.Close();
            }
        }

        public TransferToken ApplyToken()
        {
            // Tokens cannot be issued on a closed leaf, so sends through ClientLeafExtension fail
            // early with InvalidOperationException.
            if (IsClosed)
            {
                throw new InvalidOperationException("Can not apply token when Leaf is closed.");
            }
            string token = IdHelper.Generate<string>();
            return new TransferToken(token);
        }

        public abstract bool Echo();

        protected virtual void OnMessageArrived(MessageArrivedEventArgs e)
        {
            MessageArrived?.Invoke(this, e);
            // Guarantees the sender an answer: if no handler replied, a Failed ResultMessage is
            // sent.
            if (!e.Replied)
            {
                e.Reply(new ResultMessage(ResultMessage.ExecuteResult.Failed));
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
    }
}
