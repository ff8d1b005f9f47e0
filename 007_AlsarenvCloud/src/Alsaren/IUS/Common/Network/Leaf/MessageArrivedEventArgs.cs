/*
 * Event data for one incoming message that lets a handler answer it through the reply function,
 * input channel and token captured when the message arrived.
 */
namespace Alsaren.IUS.Common.Network.Leaf
{
    using Channels;
    using Transfer;
    using System;

    public class MessageArrivedEventArgs : EventArgs
    {
        private readonly Func<InputChannel, TransferToken, Message, bool> _doReply;
        private readonly InputChannel _inputChannel;
        private readonly TransferToken _transferToken;

        public Message Message { get; }

        public bool Replied { get; private set; }

        public MessageArrivedEventArgs(
            Func<InputChannel, TransferToken, Message, bool> doReply,
            InputChannel inputChannel,
            TransferToken transferToken,
            Message message)
        {
            _doReply = doReply;
            _inputChannel = inputChannel;
            _transferToken = transferToken;
            Message = message;
        }

        /// <summary>
        /// Replied becomes true after the first call even if the delegate reports failure, so
        /// Leaf.OnMessageArrived then skips its default Failed reply.
        /// </summary>
        public bool Reply(Message message)
        {
            bool result = _doReply(_inputChannel, _transferToken, message);
            if (!Replied)
            {
                Replied = true;
            }
            return result;
        }
    }
}
