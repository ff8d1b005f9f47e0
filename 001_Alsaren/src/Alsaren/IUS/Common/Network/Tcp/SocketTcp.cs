/*
 * Wraps one connected TcpClient as an ITcp. Its single NetworkStream serves both reads and writes,
 * and the read and send timeouts are that stream's timeouts.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using Alsaren.IUS.Common.Network.Channels;

namespace Alsaren.IUS.Common.Network.Tcp
{
    /// <summary>
    /// An ITcp over a connected System.Net.Sockets.TcpClient (made by TcpCreator or accepted by a listener).
    /// </summary>
    public class SocketTcp : ITcp
    {
        private readonly TcpClient _client;
        private readonly NetworkStream _stream;

        public SocketTcp(TcpClient client)
        {
            _client = client;
            // Turns off send coalescing so small writes, such as the four-byte header, go out
            // without delay.
            _client.NoDelay = true;
            _stream = client.GetStream();
            // Both endpoints are read once here, so Remote and Local still answer after
            // Disconnect. The cast assumes an IP endpoint.
            Remote = ToHostInfo(client.Client.RemoteEndPoint);
            Local = ToHostInfo(client.Client.LocalEndPoint);
        }

        private static HostInfo ToHostInfo(EndPoint endPoint)
        {
            var ipEndPoint = (IPEndPoint)endPoint;
            return new HostInfo(ipEndPoint.Address.ToString(), ipEndPoint.Port);
        }

        public int SendTimeout
        {
            get => _stream.WriteTimeout;
            set => _stream.WriteTimeout = value;
        }

        public int ReadTimeout
        {
            get => _stream.ReadTimeout;
            set => _stream.ReadTimeout = value;
        }

        public HostInfo Remote { get; }

        public HostInfo Local { get; }

        public Stream ReadStream => _stream;

        public Stream WriteStream => _stream;

        public bool Connected => _client.Connected;

        public void Disconnect()
        {
            // Closing the client also closes the stream that ReadStream and WriteStream return.
            _client.Close();
        }
    }
}
