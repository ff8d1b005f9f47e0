using System.Collections.Generic;
using System.Linq;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 传输ListElement 类型基础消息
    /// </summary>
    public class ListMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListMessage"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public ListMessage(MessageTag tag)
            : base(tag, new ListElement())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ListMessage"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ListMessage(Message message)
            : base(message)
        {
        }

        /// <summary>
        ///  for deserialize 
        /// 此构造方法为反序列化器进行重载.
        /// </summary>
        protected ListMessage()
        {
            MessageTag messageTag = TransferMessageHelper.GetMessageTagByType(this.GetType());
            this.SetTagAndElement(messageTag, new ListElement());
        }

        /// <summary>
        /// Adds the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void AddMessage(Message message)
        {
            var listElement = (ListElement)(this.Element);
            listElement.AddMessage(message);
        }

        /// <summary>
        /// Adds the message.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="element">The element.</param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            var listElement = (ListElement)(this.Element);
            listElement.AddMessage(tag, element);
        }

        /// <summary>
        /// Gets the messages.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public IList<Message> GetMessages(MessageTag tag)
        {
            var listElement = (ListElement)(this.Element);
            // A tag may occur many times in a list, so lookups return every match in order, and an
            // empty list when none match.
            return listElement.Value.Where(x => x.Tag == tag).ToList();
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public IList<T> GetElement<T>(MessageTag tag)
            where T : IElement
        {
            var listElement = (ListElement)(this.Element);
            // Entries with the tag but a different element type are skipped silently rather than
            // thrown on.
            return listElement.Value.Where(x => x.Tag == tag && x.Element is T).Select(y => (T)y.Element).ToList();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                // Clears the entries but keeps the tag, as DictionaryMessage does.
                this.SetTagAndElement(this.Tag, new ListElement());
            }

            base.Dispose(disposing);
        }
    }
}
