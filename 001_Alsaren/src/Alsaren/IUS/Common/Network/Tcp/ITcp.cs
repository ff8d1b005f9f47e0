/*
 * Connected TCP endpoint exposing remote and local host info, read and write streams, timeouts,
 * connection state and disconnect.
 */
using Alsaren.IUS.Common.Network.Channels;
using System.IO;

namespace Alsaren.IUS.Common.Network.Tcp
{
    public interface ITcp
    {
        int SendTimeout { get; set; }
        int ReadTimeout { get; set; }
		HostInfo Remote { get; }
		HostInfo Local { get; }
		Stream ReadStream { get; }
		Stream WriteStream { get; }
        bool Connected { get; }
        void Disconnect();
    }
}
