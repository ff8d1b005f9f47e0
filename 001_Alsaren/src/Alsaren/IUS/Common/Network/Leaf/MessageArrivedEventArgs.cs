/*
 * Lets a MessageArrived handler answer the message without knowing its channel or token. Reply
 * forwards the message, together with the stored channel and token, to the stored reply function.
 */
using System;
using Alsaren.IUS.Common.Network.Channels;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.IUS.Common.Network.Leaf
{
    public class MessageArrivedEventArgs : EventArgs
    {
        private readonly Func<InputChannel, TransferToken, Message, bool> _doReply;
        private readonly InputChannel _inputChannel;
        private readonly TransferToken _transferToken;

        public Message Message { get; }

        public bool Replied { get; private set; }

        public MessageArrivedEventArgs(Func<InputChannel, TransferToken, Message, bool> doReply,
            InputChannel inputChannel, TransferToken transferToken, Message message)
        {
            _doReply = doReply;
            _inputChannel = inputChannel;
            _transferToken = transferToken;
            Message = message;
        }

        /// <summary>
        /// Replied becomes true after the first call even if sending failed, which stops Leaf's
        /// default reply. Each further call sends again.
        /// </summary>
        public bool Reply(Message message)
        {
            var result = _doReply.Invoke(_inputChannel, _transferToken, message);
            if (!Replied)
            {
                Replied = true;
            }

            return result;
        }
    }
}
