/*
 * Output channel that sends a buffer and gets a reply buffer, either blocking, through a callback,
 * or as a task, each with an optional timeout.
 */
using System;
using System.Threading.Tasks;

using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Channels
{
    internal interface IOutputChannelProxy : IChannelProxy
    {
        IBuffer Send(IBuffer buffer, int timeout = 0);
        void Send(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0);
        Task<IBuffer> SendAsync(IBuffer buffer, int timeout = 0);
        Task SendAsync(IBuffer buffer, Func<IBuffer, bool> resultCallback, int timeout = 0);
    }
}
