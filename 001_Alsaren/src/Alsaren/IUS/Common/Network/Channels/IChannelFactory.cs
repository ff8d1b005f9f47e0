/*
 * Disposable source of channel proxies, handed out by GetChannel.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal interface IChannelFactory : IDisposable
    {
        IChannelProxy GetChannel();
    }
}
