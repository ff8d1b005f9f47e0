using System;

namespace Alsaren.IUS.Common.Network.Channels
{
    /// <summary>
    /// A channel lent by a channel factory; disposing it hands the channel back.
    /// </summary>
    internal interface IChannelProxy : IDisposable
    {
    }
}
