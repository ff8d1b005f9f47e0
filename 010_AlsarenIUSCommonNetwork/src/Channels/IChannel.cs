/*
 * Declares channel contracts: an id that can be updated, settable endpoints, closing with a Closed
 * event, and for input channels an event carrying received buffers.
 */
using System;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Tcp;

using IPEndPoint = System.Net.IPEndPoint;

namespace Alsaren.IUS.Common.Network.Channels
{
    public interface IChannel
    {
        int Id { get; }
        IPEndPoint Remote { get; set; }
        IPEndPoint Local { get; set; }
        event EventHandler Closed;
        void UpdateChannelId(int channelId);
        void Close();
    }

    public interface IInputChannel : IChannel
    {
        event EventHandler<IBuffer> BufferReceived;
    }
}
