/*
 * Abstracts a TCP connection as separate read and write streams, with settable send and read
 * timeouts, endpoints, connection state and disconnect.
 */
using System.IO;

using IPEndPoint = System.Net.IPEndPoint;
using IPAddress = System.Net.IPAddress;

namespace Alsaren.IUS.Common.Network.Tcp
{
    public interface ITcp
    {
        int SendTimeout { get; set; }
        int ReadTimeout { get; set; }
        IPEndPoint Remote { get; }
        IPEndPoint Local { get; }
        Stream ReadStream { get; }
        Stream WriteStream { get; }
        bool Connected { get; }
        void Disconnect();
    }
}
