/*
 * Base for a network endpoint that owns a set of input and output channels. Registering a channel
 * assigns it an Id if it has none, stores it in a ChannelCollection and subscribes to its Closed
 * event. Input channels also feed BufferReceived into the subclass's handler. When a channel
 * closes, the leaf closes itself if it was a main channel or the last one. In Dual mode it also
 * closes when fewer than two channels remain and Echo fails. Subclasses build Echo from BeginEcho,
 * EndEcho and ReleaseEcho around one shared ManualResetEvent.
 */
using System;
using System.Threading;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Network.Exceptions;
using Alsaren.IUS.Common.Network.Transfer;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public abstract class Leaf
    {
        public const int UnAssignedChannelId = -1;

        private int _currentChannelId;
        private bool _isClosed;
        private bool _online = false;

        /// <summary>
        /// Starts signalled so the first BeginEcho does not wait. It is reset while an echo is
        /// outstanding and set again by ReleaseEcho.
        /// </summary>
        protected readonly ManualResetEvent EchoEvent = new ManualResetEvent(true);

        private readonly ChannelCollection _channelCollection = new ChannelCollection();


        protected Leaf(FasterUId id, LeafMode mode)
        {
            SystemInitializer.Initialize();
            Mode = mode;
            Id = id;
        }

        public IInputChannel MainInputChannel { get; private set; }
        public IOutputChannel MainOutputChannel { get; private set; }


        public LeafMode Mode { get; }

        /// <summary>
        /// Reads false whenever IsLeafWorkable is false. The setter changes the value and raises
        /// OnlineChanged only when the leaf is workable and the value actually differs.
        /// </summary>
        public bool Online
        {
            get { return IsLeafWorkable() && _online; }
            protected set
            {
                if (IsLeafWorkable() && _online != value)
                {
                    _online = value;
                    OnOnlineChanged();
                }
            }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
            // Closed is raised only on the change from false to true, so it fires once per leaf.
            private set
            {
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


        public FasterUId Id { get; }


        public event EventHandler OnlineChanged;

        public event EventHandler Closed;


        protected virtual bool IsLeafWorkable()
        {
            return true;
        }

        protected virtual void RegisterInputChannel(IInputChannel inputChannel, bool main = false)
        {
            // A channel arriving with -1 gets a fresh Id from ApplyChannelId.
            if (inputChannel.Id == UnAssignedChannelId)
            {
                inputChannel.UpdateChannelId(ApplyChannelId());
            }

            if (main)
            {
                MainInputChannel = inputChannel;
            }

            _channelCollection.AddChannel(inputChannel);
            inputChannel.Closed += OnChannelClosed;

            inputChannel.BufferReceived += OnBufferReceived;
        }

        public int ApplyChannelId()
        {
            // The counter starts at 0, so the first Id issued is 1; Interlocked gives concurrent
            // callers distinct Ids.
            return Interlocked.Increment(ref _currentChannelId);
        }

        protected void RegisterOutputChannel(IOutputChannel outputChannel, bool main = false)
        {
            if (outputChannel.Id == UnAssignedChannelId)
            {
                outputChannel.UpdateChannelId(ApplyChannelId());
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
            var channel = (Channel)sender;
            var inputChannel = channel as IInputChannel;
            if (inputChannel != null)
            {
                inputChannel.BufferReceived -= OnBufferReceived;
            }

            _channelCollection.RemoveChannel(channel);

            channel.Closed -= OnChannelClosed;

            // Computed after removal, so Count already excludes the closing channel.
            bool closeLeaf = channel == MainInputChannel || channel == MainOutputChannel ||
                             _channelCollection.Count == 0;

            if (Mode == LeafMode.Dual && MainOutputChannel != null)
            {
                //因为连接并没有断开，只要中间有一个通道关闭，尝试即关闭，是不符合预期的
                if (_channelCollection.Count < 2 && Echo() == false)
                {
                    closeLeaf = true;
                }
            }

            if (closeLeaf)
            {
                Close();
            }
        }

        protected abstract void OnBufferReceived(object sender, IBuffer buffer);

        private string _echoToken;

        protected string BeginEcho()
        {
            // WaitOne blocks until the previous echo is released, so only one echo is in flight at
            // a time; Reset then holds EndEcho until ReleaseEcho.
            EchoEvent.WaitOne();
            EchoEvent.Reset();

            _echoToken = IdHelper.Generate<string>();
            return _echoToken;
        }


        protected bool EndEcho(int timeout = 15000)
        {
            // Returns false if ReleaseEcho is not called within timeout milliseconds, which is 15
            // seconds by default.
            return EchoEvent.WaitOne(timeout);
        }

        public void ReleaseEcho()
        {
            // Replacing the stored token means a late reply carrying the old token fails
            // TokenValidity.
            _echoToken = string.Empty;
            EchoEvent.Set();
        }

        protected virtual bool TokenValidity(string echoToken)
        {
            if (echoToken == _echoToken)
            {
                return true;
            }

            return false;
        }

        public abstract bool Echo();

        public virtual void Close()
        {
            if (!IsClosed)
            {
                // Set before anything else so that a nested call to Close returns at once. If the
                // leaf was online, OnlineChanged is raised after Closed.
                IsClosed = true;

                Online = false;

                MainInputChannel = null;
                MainOutputChannel = null;

                _channelCollection.Close();
            }
        }

        public TransferToken ApplyToken()
        {
            if (IsClosed)
                throw new InvalidOperationException("Can not apply token when Leaf is closed.");

            return new TransferToken(IdHelper.Generate<string>());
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
