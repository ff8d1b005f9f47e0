/*
 * Parses a server address once, then opens a new TCP connection to it on each CreateTcp call,
 * waiting at most ConnectTimeout milliseconds.
 */
using System;
using System.Net.Sockets;

namespace Alsaren.IUS.Common.Network.Tcp
{
    /// <summary>
    /// Opens TCP links to one server, given as "host:port" or as host and port.
    /// </summary>
    public class TcpCreator : ITcpCreator
    {
        private const int ConnectTimeout = 5000;

        private readonly string _host;
        private readonly int _port;

        public string Url { get; }

        public bool HasValidIpAddress => !string.IsNullOrWhiteSpace(_host) && _port > 0 && _port <= 65535;

        public TcpCreator(string url)
        {
            Url = url;
            // Splits at the last colon: "srv:9000" gives host "srv" and port 9000. With no colon,
            // a leading colon or a non-numeric port, the host stays null, so HasValidIpAddress is
            // false.
            var separator = url?.LastIndexOf(':') ?? -1;
            if (separator > 0 && int.TryParse(url.Substring(separator + 1), out var port))
            {
                _host = url.Substring(0, separator);
                _port = port;
            }
        }

        public TcpCreator(string host, int port)
        {
            _host = host;
            _port = port;
            Url = $"{host}:{port}";
        }

        public ITcp CreateTcp()
        {
            if (!HasValidIpAddress)
                throw new CanNotConnectException();
            var client = new TcpClient();
            try
            {
                // Wait wraps a failed connect in AggregateException. The timeout exception is
                // thrown inside the try, so the general catch disposes the client before
                // rethrowing it.
                if (!client.ConnectAsync(_host, _port).Wait(ConnectTimeout))
                    throw new ConnectionTimeoutException();
            }
            catch (AggregateException ex) when (ex.InnerException is SocketException)
            {
                // Socket failures, such as a refused connection, become CanNotConnectException
                // once the client is disposed.
                client.Dispose();
                throw new CanNotConnectException();
            }
            catch
            {
                client.Dispose();
                throw;
            }
            return new SocketTcp(client);
        }
    }
}
