/*
 * Holds a set of child messages keyed by their MessageTag, so one element can carry a nested,
 * tree-shaped message. Messages enter through AddMessage, which rejects a second message under the
 * same tag, and leave through RemoveMessage. When the element is serialized, GetValueBuffer joins
 * the buffers of all child messages into one CompositBuffer. ToString gives an XML-like dump for
 * debugging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// The DictionaryElement is the element for storing a message dictionary(the message tag is the key of the dictionary.Use these elements, you can create complex message.
    /// </summary>
    public class DictionaryElement : Element<Dictionary<MessageTag,Message>>
    {
        /// <summary>
        /// Initialize.
        /// </summary>
        public DictionaryElement() : base(TransferType.Dictionary, new Dictionary<MessageTag, Message>())
        {
        }

        /// <summary>
        /// Adds the message into dictionary.
        /// </summary>
        /// <param name="message">The message.</param>
        public void AddMessage(Message message)
        {
            // Tags must be unique: adding a second message whose tag is already present throws
            // ArgumentException and leaves the dictionary unchanged, instead of replacing the
            // earlier message.
            if (Value.ContainsKey(message.Tag))
            {

                throw new ArgumentException($"Tag Id:{message.Tag},Key already exists.");
            }

            Value.Add(message.Tag, message);
        }

        public void AddMessage(MessageTag tag, IElement element)
        {
            // Wraps the tag and element in a new Message and goes through the single-argument
            // overload, so the same duplicate-tag check applies.
            Message message  = new Message(tag,element);
            AddMessage(message);
        }

        /// <summary>
        /// Removes the message by tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public void RemoveMessage(MessageTag tag)
        {
            // Removing a tag that is not present does nothing instead of failing.
            if (Value.ContainsKey(tag))
            {
                Value.Remove(tag);
            }
        }

        /// <summary>
        /// Gets the value buffer for message dictionary.
        /// </summary>
        /// <returns></returns>
        protected override IBuffer GetValueBuffer()
        {
            // Each child supplies its own full buffer through GetBuffer, so nested dictionaries
            // serialize recursively; the parts are added in the order Value.Values enumerates
            // them.
            var result = new CompositBuffer();

            foreach (var m in Value.Values)
            {
                result.Add(m.GetBuffer());
            }

            return result;
        }

        /// <summary>
        /// Convert current object to string format.For debug.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            var builder = new StringBuilder();
            // With two children the output starts with count="2", and each child message's string
            // form follows inside the Element tags.
            builder.Append($"<Element type=\"{TransferType}\" count=\"{Value.Count}\">");

            foreach (var message in Value)
            {
                builder.Append($"{message.Value}");
            }

            builder.Append("</Element>");

            return builder.ToString();
        }
    }
}
