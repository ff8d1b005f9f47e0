/*
 * Message-level send contract: blocking or task-based with an optional timeout and a single reply
 * message, or callback-driven with sequence send results and no timeout.
 */
using System;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    internal interface IClientLeafProxy
    {
        Message Send(Message message, int timeout = 0);
        void Send(Message message, Action<SequenceSendResult> resultCallback);
        Task<Message> SendAsync(Message message, int timeout = 0);
        Task SendAsync(Message message, Action<SequenceSendResult> resultCallback);
    }
}
