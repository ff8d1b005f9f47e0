/*
 * Represents one tag plus one element, and converts it to and from a nested buffer. GetBuffer
 * builds a two-part composite of the tag's buffer and the element's buffer. FromBuffer walks that
 * shape back through ReadMessage, CreateTag and the per-type CreateElement helpers, recursing
 * through ReadMessage for list and dictionary children. Each level must be a CompositBuffer with
 * exactly two children, and a tag must already be registered with MessageTag under the same
 * transfer type, or reading throws InvalidOperationException. Disposing hands the instance to
 * MessagePool once and marks it disposed.
 */
using System;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 消息
    /// </summary>
    public class Message : IDisposable
    {
        /// <summary>
        /// Child counts expected when reading: a message is a tag plus an element, a tag is an id
        /// plus a transfer type, and an element is a transfer type plus a value.
        /// </summary>
        private const int MessageBuffers = 2;
        private const int TagBuffers = 2;
        private const int ElementBuffers = 2;

        /// <summary>
        /// 消息是否已经Dispsed<see cref="Dispose"/>
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// 消息ID
        /// </summary>
        public string CreateId { get; }

        /// <summary>
        /// 获取消息的Tag
        /// </summary>
        public MessageTag Tag { get; private set; }

        /// <summary>
        /// 获取消息附加的Element
        /// </summary>
        public IElement Element { get; private set; }

        /// <summary>
        /// <see cref="Message"/>
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="element"></param>
        public Message(MessageTag tag, IElement element)
            : this()
        {
            // The tag and element must agree on TransferType; for example, a String tag with an
            // IntegerElement throws here.
            if (tag.TransferType != element.TransferType)
            {
                throw new InvalidOperationException($"Tag transfer type and element transfer type are not matched. Tag:{tag}");
            }

            Tag = tag;
            Element = element;
        }

        /// <summary>
        /// <see cref="Message"/>
        /// </summary>
        public Message()
        {
            // Every instance, copies included, gets a fresh GUID string as CreateId.
            CreateId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 通过消息<see cref="Message"/>复制另一个消息
        /// </summary>
        /// <param name="message">消息</param>
        protected Message(Message message)
            : this()
        {
            // The copy shares the source's tag and element objects, and only CreateId differs, so
            // changes made through either message's element show in both.
            Tag = message.Tag;
            Element = message.Element;
        }

        /// <summary>
        /// 设置Tag和Element
        /// </summary>
        /// <param name="messageTag">消息Tag</param>
        /// <param name="element">Element</param>
        public void SetTagAndElement(MessageTag messageTag, IElement element)
        {
            // No transfer-type check is made here, unlike in the two-argument constructor. Derived
            // classes and ConvertToMessage use it to attach a tag and element after construction.
            Tag = messageTag;
            Element = element;
        }

        /// <summary>
        /// 获取Message的buffer
        /// </summary>
        /// <returns>buffer</returns>
        public virtual IBuffer GetBuffer()
        {
            // The tag buffer is taken first, but the helper's SetMessageProperties runs before the
            // element is serialized, so whatever it changes in Element is part of the output.
            var tagBuffer = Tag.GetBuffer();
            if (TransferMessageHelper.IsDictionaryMessage(this))
            {
                TransferMessageHelper.SetMessageProperties(this);
            }

            var elementBuffer = Element.GetBuffer();
            var messageBuffer = new CompositBuffer();
            messageBuffer.Add(tagBuffer);
            messageBuffer.Add(elementBuffer);
            return messageBuffer;
        }

        #region Message构造和析构

        private static Message ReadMessage(IBuffer buffer)
        {
            var compositBuffer = buffer as CompositBuffer;
            // Anything other than a CompositBuffer with exactly two children is rejected,
            // including a flat byte buffer.
            if (compositBuffer == null || compositBuffer.Buffers.Length != MessageBuffers)
            {
                throw new InvalidOperationException("Read message error.");
            }

            var tag = CreateTag(compositBuffer.Buffers[0]);
            var element = CreateElement(compositBuffer.Buffers[1]);
            return new Message(tag, element);
        }

        private static MessageTag CreateTag(IBuffer buffer)
        {
            var compositBuffer = buffer as CompositBuffer;
            if (compositBuffer == null || compositBuffer.Buffers.Length != TagBuffers)
            {
                throw new InvalidOperationException("Read tag error.");
            }

            // Each half is decoded from the first 4 bytes of its child; a child shorter than that
            // makes BitConverter throw.
            var tagId = BitConverter.ToInt32(compositBuffer.Buffers[0].GetBytes(), 0);
            var tagTransferType = (TransferType)BitConverter.ToInt32(compositBuffer.Buffers[1].GetBytes(), 0);
            // Only tags registered through MessageTag.RegisterTag can be read. An unknown id
            // throws, and so does a known id whose registered transfer type differs from the one
            // in the buffer.
            var tag = MessageTag.GetRegisteredTag(tagId);
            if (tag == null)
            {
                throw new InvalidOperationException($"Can not get tag, tagId : {tagId}");
            }

            if (tag.TransferType != tagTransferType)
            {
                throw new InvalidOperationException($"Tag transferType not matched.tagId：{tagId}, tag description:{tag.Description}, tag type:{tag.TransferType}, type:{tagTransferType}");
            }

            return tag;
        }

        private static IElement CreateElement(IBuffer buffer)
        {
            var compositBuffer = buffer as CompositBuffer;
            if (compositBuffer == null || compositBuffer.Buffers.Length != ElementBuffers)
            {
                throw new InvalidOperationException("Read element error.");
            }

            // The element's own type code decides which creator runs, independently of the tag;
            // ReadMessage's Message constructor then checks that the two agree.
            var transferType = (TransferType)BitConverter.ToInt32(compositBuffer.Buffers[0].GetBytes(), 0);
            return CreateElement(transferType, compositBuffer.Buffers[1]);
        }

        private static IElement CreateElement(TransferType transferType, IBuffer buffer)
        {
            IElement element = null;

            switch (transferType)
            {
                case TransferType.Empty:
                    element = CreateEmptyElement(buffer);
                    break;
                case TransferType.Integer:
                    element = CreateInegerElement(buffer);
                    break;
                case TransferType.Long:
                    element = CreateLongElement(buffer);
                    break;
                case TransferType.Float:
                    element = CreateFloatElement(buffer);
                    break;
                case TransferType.Double:
                    element = CreateDoubleElement(buffer);
                    break;
                case TransferType.Bool:
                    element = CreateBoolElement(buffer);
                    break;
                case TransferType.DateTime:
                    element = CreateDateTimeElement(buffer);
                    break;
                case TransferType.String:
                    element = CreateStringElement(buffer);
                    break;
                case TransferType.Binary:
                    element = CreateBufferElement(buffer);
                    break;
                case TransferType.List:
                    element = CreateListElement(buffer);
                    break;
                case TransferType.Dictionary:
                    element = CreateDictionaryElement(buffer);
                    break;
            }

            // A type code with no case above leaves element null and ends in this exception.
            if (element == null)
            {
                throw new InvalidOperationException("Create element error");
            }

            return element;
        }

        private static IElement CreateEmptyElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            // An Empty element must have a zero-size value part.
            if (buffer.Size != 0)
            {
                throw new InvalidCastException("Buffer is not empty, element may not be the EmptyElement.");
            }

            return new EmptyElement();
        }

        private static IElement CreateInegerElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            // The element is built with a placeholder value, which is then overwritten by the
            // decoded one; any bytes after the first 4 are ignored.
            var element = new IntegerElement(0);
            var value = BitConverter.ToInt32(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateLongElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var element = new LongElement(0);
            // Reads the first 8 bytes; a shorter buffer makes BitConverter throw.
            var value = BitConverter.ToInt64(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateFloatElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var element = new FloatElement(0);
            var value = BitConverter.ToSingle(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateDoubleElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var element = new DoubleElement(0);
            var value = BitConverter.ToDouble(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateBoolElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var element = new BoolElement(false);
            // Any nonzero first byte reads as true.
            var value = BitConverter.ToBoolean(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateDateTimeElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var element = new DateTimeElement(DateTime.Now);
            // The 8 bytes are read as a long and turned into a DateTime with DateTime.FromBinary.
            var value = BitConverter.ToInt64(buffer.GetBytes(), 0);
            element.Value = DateTime.FromBinary(value);
            return element;
        }

        private static IElement CreateStringElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var element = new StringElement(string.Empty);
            var chars = buffer.GetBytes();
            // The whole buffer is decoded as UTF-8; an empty buffer gives an empty string.
            var value = Encoding.UTF8.GetString(chars, 0, chars.Length);
            element.Value = value;
            return element;
        }

        private static IElement CreateBufferElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            // The incoming buffer becomes the value directly; it is neither copied nor inspected.
            return new BufferElement(buffer);
        }

        private static IElement CreateListElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var compositBuffer = buffer as CompositBuffer;
            if (compositBuffer == null)
            {
                throw new InvalidOperationException("Read list element error.");
            }

            // Each child must itself be a full two-part message buffer. ToList reads all of them
            // before any is added, so one bad child throws before the element exists.
            var messages = compositBuffer.Buffers.Select(ReadMessage).ToList();
            var element = new ListElement();
            foreach (var message in messages)
            {
                element.AddMessage(message);
            }

            return element;
        }

        private static IElement CreateDictionaryElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            var compositBuffer = buffer as CompositBuffer;
            if (compositBuffer == null)
            {
                throw new InvalidOperationException("Read dictionary element error.");
            }

            var messages = compositBuffer.Buffers.Select(ReadMessage).ToList();
            var element = new DictionaryElement();
            foreach (var message in messages)
            {
                // Two children with equal tags make DictionaryElement.AddMessage throw
                // ArgumentException, so a dictionary with a repeated tag cannot be read.
                element.AddMessage(message);
            }

            return element;
        }

        #endregion

        /// <summary>
        /// 通过字节缓冲区<see cref="IBuffer"/>创建消息<see cref="Message"/>
        /// </summary>
        /// <param name="buffer">消息缓冲区</param>
        /// <returns>消息</returns>
        public static Message FromBuffer(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException(nameof(buffer));
            }

            // The buffer must have the nested composite shape that GetBuffer builds: tag and
            // element pairs all the way down.
            return ReadMessage(buffer);
        }

        /// <summary>
        /// 获取Message的字符串形式
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            // Tag and element text are nested, so a dictionary or list message prints its
            // sub-messages recursively.
            sb.Append($"<Message tag=\"{Tag}\">");
            sb.Append($"{Element}");
            sb.Append("</Message>");
            return sb.ToString();
        }

        /// <summary>
        /// 释放Message资源
        /// </summary>

        public void Dispose()
        {
            // Same path as DictionaryMessage's finalizer, but with disposing set to true.
            Dispose(true);
        }

        /// <summary>
        /// resolves to free or reset unmanaged resources
        /// </summary>
        /// <param name="disposing">bool</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                // The pool receives the instance before IsDisposed is set; any later Dispose call
                // finds IsDisposed true and does nothing.
                MessagePool.Recover(this);
                IsDisposed = true;
            }
        }
    }
}
