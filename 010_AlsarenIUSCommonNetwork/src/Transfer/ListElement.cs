/*
 * Ordered list of Message objects sent as one element. Its value buffer is a CompositBuffer with
 * one part per message, each part being that message's own buffer. Message.CreateListElement
 * decodes each part back in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{

    /// <summary>
    /// 列表传输元素。
    /// </summary>
    public class ListElement : Element<List<Message>>
    {
        public ListElement() : base(TransferType.List, new List<Message>())
        {
        }

        /// <summary>
        /// 在列表中增加Message。
        /// </summary>
        /// <param name="message"> Message对象. </param>
        public void AddMessage(Message message)
        {
            Value.Add(message);
        }

        /// <summary>
        /// 在列表中增加键值对。
        /// </summary>
        /// <param name="tag"> 消息标签. </param>
        /// <param name="element"> 元素. </param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            var message = new Message(tag, element);
            AddMessage(message);
        }

        /// <summary>
        /// 从列表中删除Message。
        /// </summary>
        /// <param name="message"> Message对象. </param>
        public void RemoveMessage(Message message)
        {
            // Messages are matched by reference here, so a different instance with the same tag
            // and element is not removed.
            if (Value.FirstOrDefault(x => x == message) != null)
            {
                Value.Remove(message);
            }
        }

        protected override IBuffer GetValueBuffer()
        {
            var buffer = new CompositBuffer();
            // An empty list produces a CompositBuffer with no parts, which the decoder turns back
            // into an empty ListElement.
            foreach (var message in Value)
            {
                buffer.Add(message.GetBuffer());
            }

            return buffer;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();

            // Output nests each message's ToString between the opening and closing tags, e.g.
            // <Element type="List" count="2">...</Element>.
            builder.Append(string.Format("<Element type=\"{0}\" count=\"{1}\">", TransferType, Value.Count));
            foreach (var message in Value)
            {
                builder.Append(string.Format("{0}", message));
            }
            builder.Append("</Element>");

            return builder.ToString();
        }
    }
}
