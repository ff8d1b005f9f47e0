/*
 * Disposable factory contract that hands out channel proxies on request.
 */
using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal interface IChannelFactory : IDisposable
    {
        IChannelProxy GetChannel();
    }
}
