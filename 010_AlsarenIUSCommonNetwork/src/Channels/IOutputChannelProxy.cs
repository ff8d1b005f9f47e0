/*
 * Output proxy contract: blocking and task-based sends with an optional timeout that either return
 * a reply buffer or pass replies to a callback, plus a timeout flag that reports the channel id.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Network.Leaf;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal interface IOutputChannelProxy : IChannelProxy
    {
        IBuffer Send(IBuffer buffer, int timeout = 0);
        void Send(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0);
        Task<IBuffer> SendAsync(IBuffer buffer, int timeout = 0);
        Task SendAsync(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0);
        void SetTimeoutExceptionFlag(out int channelId);
    }
}
