using System.Collections.Generic;
using System.Linq;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 列表消息
    /// </summary>
    public class ListMessage : Message
    {
        /// <summary>
        /// ListMessage
        /// </summary>
        /// <param name="tag"></param>
        public ListMessage(MessageTag tag)
            : base(tag, new ListElement())
        {
        }

        /// <summary>
        /// 通过消息<see cref="Message"/> 构造列表消息
        /// </summary>
        /// <param name="message">消息</param>
        public ListMessage(Message message)
            : base(message)
        {
        }

        /// <summary>
        /// ListMessage
        /// 用于支持通过食用SerializableMessageAttribute特性便捷的构造消息体
        /// </summary>
        protected ListMessage()
        {
            var tag = TransferMessageHelper.GetMessageTagByType(GetType());
            SetTagAndElement(tag, new ListElement());
        }

        #region 公开方法

        /// <summary>
        /// 为列表中添加消息元素
        /// </summary>
        /// <param name="message">消息</param>
        public void AddMessage(Message message)
        {
            var listElement = (ListElement)Element;
            // Unlike the dictionary form, duplicate tags are allowed and insertion order is kept.
            listElement.AddMessage(message);
        }

        /// <summary>
        /// 给列表中添加消息以及Element
        /// </summary>
        /// <param name="tag">消息Tag</param>
        /// <param name="element">消息的附加元素</param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            var listElement = (ListElement)Element;
            listElement.AddMessage(tag, element);
        }

        /// <summary>
        /// 获取消息元素
        /// </summary>
        /// <param name="tag">消息Tag<see cref="MessageTag" /></param>
        public IList<Message> GetMessages(MessageTag tag)
        {
            var listElement = (ListElement)Element;
            // Tags match on Id and transfer type; no match gives an empty list, and the result is
            // a new list apart from the element.
            return listElement.Value.Where(x => x.Tag == tag).ToList();
        }

        /// <summary>
        /// 获取消息元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tag">消息Tag<see cref="MessageTag" /></param>
        public IList<T> GetElement<T>(MessageTag tag)
            where T : IElement
        {
            var listElement = (ListElement)Element;
            // Entries whose element is not T are skipped silently, whereas
            // DictionaryMessage.GetElement throws.
            return listElement.Value.Where(x => x.Tag == tag && x.Element is T).Select(y => (T)y.Element).ToList();
        }

        #endregion

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                // Reset to an empty list before base.Dispose marks the message disposed, so the
                // recovered instance carries no old entries.
                SetTagAndElement(Tag, new ListElement());
            }

            base.Dispose(disposing);
        }
    }
}
