// stubs/Server — stand-in for the vCloud server: the registry of request handlers. A handler gets the request
// and the leaf (client) that sent it and returns the reply; null leaves the leaf's default Success reply.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Stubs.Server
{
    public class MessageHandlers
    {
        private readonly ConcurrentDictionary<int, Func<Message, ServerLeaf, Message>> _handlers =
            new ConcurrentDictionary<int, Func<Message, ServerLeaf, Message>>();

        /// <summary>
        /// Handles every request whose tag is <paramref name="tag"/>; a later registration replaces an earlier one.
        /// </summary>
        public void Register(MessageTag tag, Func<Message, ServerLeaf, Message> handler)
        {
            _handlers[tag.Id] = handler;
        }

        /// <summary>
        /// For a protocol message class (registered tag, public static Convert(Message)).
        /// </summary>
        public void Register<TRequest>(Func<TRequest, ServerLeaf, Message> handler) where TRequest : Message
        {
            var tag = TransferMessageHelper.GetMessageTagByType(typeof(TRequest))
                      ?? throw new ArgumentException($"{typeof(TRequest).Name} has no registered tag.");
            var convert = typeof(TRequest).GetMethod("Convert", BindingFlags.Public | BindingFlags.Static,
                null, new[] { typeof(Message) }, null);
            Register(tag, (message, leaf) => handler((TRequest)convert.Invoke(null, new object[] { message }), leaf));
        }

        /// <summary>
        /// Replies with the handler's answer; returns false when no handler is registered for the message.
        /// </summary>
        internal bool Handle(MessageArrivedEventArgs e, ServerLeaf leaf)
        {
            if (!_handlers.TryGetValue(e.Message.Tag.Id, out var handler)) return false;
            var reply = handler(e.Message, leaf);
            if (reply != null) e.Reply(reply);
            return true;
        }
    }
}
