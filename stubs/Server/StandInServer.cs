// stubs/Server — stand-in for the vCloud server: the listener. It accepts TCP links on a
// loopback port, reads each client's handshake (ChannelContextCreator.CreateServerChannelContext), keeps one
// ServerLeaf per client leaf id (a client's further channels join its leaf) and passes requests to Handlers.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Stubs.Server
{
    public class StandInServer : IDisposable
    {
        private readonly ConcurrentDictionary<string, ServerLeaf> _leaves = new ConcurrentDictionary<string, ServerLeaf>();
        private readonly object _leavesLocker = new object();
        private TcpListener _listener;

        public MessageHandlers Handlers { get; } = new MessageHandlers();

        /// <summary>
        /// Requests no handler took; a subscriber may reply through the args, else the leaf replies Success.
        /// </summary>
        public event EventHandler<MessageArrivedEventArgs> MessageArrived;

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public IEnumerable<ServerLeaf> Leaves => _leaves.Values;

        public ServerLeaf GetLeaf(string leafId) => _leaves.TryGetValue(leafId, out var leaf) ? leaf : null;

        /// <summary>
        /// Listens on 127.0.0.1:port (0 picks a free port, then read Port).
        /// </summary>
        public void Start(int port)
        {
            SystemInitializer.Initialize();
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        /// <summary>
        /// Sends a message to a client over its leaf's main output channel and returns the client's reply.
        /// </summary>
        public Message Push(ServerLeaf leaf, Message message, int timeout = 10000)
        {
            return leaf.Send(leaf.ApplyToken(), message, timeout);
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                _ = Task.Run(() => Accept(new SocketTcp(client)));
            }
        }

        private void Accept(ITcp tcp)
        {
            try
            {
                var context = ChannelContextCreator.CreateServerChannelContext(tcp);
                lock (_leavesLocker)
                {
                    if (_leaves.TryGetValue(context.LeafId, out var leaf) && !leaf.IsClosed)
                    {
                        if (context is InputChannelContext inputContext)
                            leaf.AddInputChannel(inputContext);
                        else
                            leaf.UpdateOutputChannel((OutputChannelContext)context);
                        return;
                    }
                    leaf = new StandInLeaf(context, Dispatch);
                    leaf.Closed += (sender, e) => _leaves.TryRemove(context.LeafId, out _);
                    _leaves[context.LeafId] = leaf;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineWarn($"Stand-in server: connection refused: {ex.Message}");
                tcp.Disconnect();
            }
        }

        private void Dispatch(MessageArrivedEventArgs e, ServerLeaf leaf)
        {
            try
            {
                if (!Handlers.Handle(e, leaf))
                    MessageArrived?.Invoke(leaf, e);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"handler of tag {e.Message.Tag} failed: {ex}");
            }
        }

        public void Dispose()
        {
            _listener?.Stop();
            foreach (var leaf in _leaves.Values)
                leaf.Close();
        }
    }
}
