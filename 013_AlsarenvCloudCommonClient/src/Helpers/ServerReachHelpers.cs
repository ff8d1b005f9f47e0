using System;
using System.Diagnostics;
using System.Net.Sockets;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Helpers
{
    /// <summary>
    /// Reachability of a vCloud server given as "host:port" (port 80 when none is given). Used by
    /// ClientServerConfigManager (fastest of the Fenritor servers) and ServerAddressConfig (a custom server is only
    /// added when it answers).
    /// </summary>
    internal static class ServerReach
    {
        public const int TimeoutMilliseconds = 3000;

        /// <summary>Milliseconds a TCP connect takes, or -1 when the host cannot be reached in time.</summary>
        public static int Connect(string address)
        {
            try
            {
                var text = (address ?? string.Empty).Trim();
                var schemeEnd = text.IndexOf("://", StringComparison.Ordinal);
                if (schemeEnd >= 0)
                {
                    text = text.Substring(schemeEnd + 3);
                }
                text = text.TrimEnd('/');
                var parts = text.Split(':');
                var host = parts[0];
                var port = parts.Length > 1 && int.TryParse(parts[1], out var p) ? p : 80;
                if (string.IsNullOrEmpty(host))
                {
                    return -1;
                }
                var watch = Stopwatch.StartNew();
                using (var client = new TcpClient())
                {
                    var connect = client.ConnectAsync(host, port);
                    if (!connect.Wait(TimeoutMilliseconds) || !client.Connected)
                    {
                        return -1;
                    }
                }
                return (int)watch.ElapsedMilliseconds;
            }
            catch (Exception ex)
            {
                Logger.WriteLineWarn($"Server {address} not reachable: {ex.Message}");
                return -1;
            }
        }
    }

    /// <summary>Connect time to a server's home page host (ClientServerConfigManager picks the fastest).</summary>
    internal static class ConnectServerHomePageHelpler
    {
        public static int GetConnectServerSpeed(string url)
        {
            return ServerReach.Connect(url);
        }
    }

    /// <summary>Whether a server address answers at all (ServerAddressConfig.AddServerAddress).</summary>
    internal static class CheckServerHelper
    {
        public static bool CheckServerExit(string serverAddress)
        {
            return ServerReach.Connect(serverAddress) >= 0;
        }
    }
}
