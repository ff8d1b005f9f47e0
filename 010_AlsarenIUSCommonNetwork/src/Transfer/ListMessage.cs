/*
 * Wraps a ListElement so that one message holds an ordered list of child messages, where many
 * children may share a tag. Reads filter that list by tag with == and return new lists, which are
 * empty when nothing matches, so a missing tag raises no error. Disposal swaps in an empty
 * ListElement before the base class disposes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 列表訊息
    /// </summary>
    public class ListMessage : Message
    {
        /// <summary>
        /// 列表訊息
        /// </summary>
        public ListMessage(MessageTag tag) : base(tag, new ListElement())
        {
        }
        /// <summary>
        /// 列表訊息
        /// </summary>
        public ListMessage(Message message) : base(message)
        {
        }
        /// <summary>
        /// 列表訊息
        /// </summary>
        protected ListMessage()
        {
            // The tag comes from the type-to-tag mapping, so a derived class built without
            // arguments gets its registered tag and an empty list.
            MessageTag associativeTag = TransferMessageHelper.GetMessageTagByType(GetType());
            SetTagAndElement(associativeTag, new ListElement());
        }
        /// <summary>
        /// 增加訊息元素
        /// </summary>
        public void AddMessage(Message message)
        {
            ((ListElement)Element).AddMessage(message);
        }
        /// <summary>
        /// 增加訊息元素
        /// </summary>
        public void AddMessage(MessageTag tag, IElement element)
        {
            ((ListElement)Element).AddMessage(tag, element);
        }
        /// <summary>
        /// 取得指定標籤元素
        /// </summary>
        public IList<Message> GetMessages(MessageTag tag)
        {
            // Every child with the tag is returned, in list order.
            return ((ListElement)Element).Value.Where(x => x.Tag == tag).ToList();
        }
        /// <summary>
        /// 取得指定標籤元素
        /// </summary>
        public IList<T> GetElement<T>(MessageTag tag) where T : IElement
        {
            // Children whose element is not a T are skipped silently instead of throwing.
            return ((ListElement)Element).Value.Where(x => x.Tag == tag && x.Element is T).Select(y => (T)y.Element).ToList();
        }
        /// <summary>
        /// 釋放衍生類別使用之資源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsDisposed == false)
            {
                // On the first dispose the list is replaced by an empty one, so earlier children
                // are no longer reachable through this message.
                SetTagAndElement(Tag, new ListElement());
            }
            base.Dispose(disposing);
        }
    }
}
