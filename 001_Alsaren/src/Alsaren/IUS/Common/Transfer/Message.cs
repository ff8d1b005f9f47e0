/*
 * Pairs a tag with an element of the same transfer type and converts that pair to and from a tree
 * of buffers. Writing joins Tag.GetBuffer and Element.GetBuffer into a two-part composite. Reading
 * walks a CompositBuffer tree of the same shape, checks each tag against the static MessageTag
 * registry, and dispatches on the type code to build the element, recursing for list and
 * dictionary elements. Tags must therefore be registered before any buffer is read. Dispose hands
 * the message to MessagePool once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Utilities;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 表示通用的消息信息的类，可以用于任何消息的传输过程中。
    /// </summary>
    public class Message : IDisposable
    {
        #region 字段

        /// <summary>
        /// 表示消息的缓存区数量，由于一个消息由一个标签和一个信息体元素组成。
        /// </summary>
        private const int MessageBuffers = 2;

        /// <summary>
        /// 表示标签信息的缓存区数量，由于一个标签是由一个TagId和一个TransferType组成。
        /// </summary>
        private const int TagBuffers = 2;

        /// <summary>
        /// 表示信息元素的缓冲区数量。
        /// </summary>
        private const int ElementBuffers = 2;

        #endregion


        #region 属性
        /// <summary>
        /// 指示该消息是否已被释放。
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// 消息创建时的ID
        /// </summary>
        public string CreateId { get; }
        /// <summary>
        /// 表示消息的标签信息。
        /// </summary>
        public MessageTag Tag { get; private set; }

        /// <summary>
        /// 表示消息的信息体元素。
        /// </summary>
        public IElement Element { get; private set; }
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数，初始化消息标签以及消息的信息体元素。
        /// </summary>
        /// <param name="tag">消息标签。</param>
        /// <param name="element">消息的信息体元素。</param>
        public Message(MessageTag tag, IElement element)
            : this()
        {
            // The tag decides what an element may carry: a tag declared Integer cannot hold a
            // StringElement, and a mismatch fails here at construction.
            if (tag.TransferType != element.TransferType)
            {
                throw new InvalidOperationException($"Tag transfer type and element transfer type are not matched. Tag:{tag}");
            }

            this.Tag = tag;
            this.Element = element;
        }

        /// <summary>
        /// Leaves Tag and Element null; every instance, copies included, gets a fresh CreateId.
        /// </summary>
        public Message()
        {
            this.CreateId = Guid.NewGuid().ToString();
        }

        protected Message(Message message):this()
        {
            // Shares the source's tag and element objects rather than copying the element, so a
            // change to one message's element shows in the other.
            this.Tag = message.Tag;
            this.Element = message.Element;
        }
        #endregion //构造使用

        #region 功能函数

        public void SetTagAndElement(MessageTag messageTag, IElement element)
        {
            // Unlike the public constructor, this does not check that the tag and element transfer
            // types match.
            this.Tag = messageTag;
            this.Element = element;
        }
        /// <summary>
        /// 获取消息的数据IBuffer形式。
        /// </summary>
        /// <returns></returns>
        public virtual IBuffer GetBuffer()
        {
            // The tag buffer is built first. For dictionary messages,
            // TransferMessageHelper.SetMessageProperties then runs before the element is
            // serialized, so the element buffer is made after that call.
            IBuffer tagBuffer = this.Tag.GetBuffer();
            if (TransferMessageHelper.IsDictionaryMessage(this))
            {
                TransferMessageHelper.SetMessageProperties(this);
            }
            IBuffer elementBuffer = this.Element.GetBuffer();

            // The layout is [tag: [id, type], element: [type, value]], and ReadMessage, CreateTag
            // and CreateElement expect exactly this nesting.
            var buffer = new CompositBuffer();
            buffer.Add(tagBuffer);
            buffer.Add(elementBuffer);

            return buffer;
        }

        /// <summary>
        /// Adds the account a request is sent for (DES-encrypted) to a dictionary message that has none yet.
        /// </summary>
        public void SetAccountBaseId(string accountBaseId)
        {
            // Only dictionary messages take the entry, and an existing entry is kept, so calling
            // this twice leaves the first account in place.
            if (this.Element is DictionaryElement element && !element.Value.ContainsKey(SystemTags.AccountBaseId))
            {
                element.AddMessage(SystemTags.AccountBaseId, new StringElement(DesBuilder.Encrypt(accountBaseId)));
            }
        }

        /// <summary>
        /// The stored (encrypted) account id, or an empty string when the message carries none.
        /// </summary>
        public string GetAccountId()
        {
            // Returns the value as stored, still encrypted. A non-dictionary message, a missing
            // entry or a non-string element each give an empty string.
            if (this.Element is DictionaryElement element && element.Value.TryGetValue(SystemTags.AccountBaseId, out var message)
                && message.Element is StringElement stringElement)
            {
                return stringElement.Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// 从指定的buffer解析数据，返回消息。
        /// </summary>
        /// <param name="buffer">表示用于解析消息的buffer。</param>
        /// <returns></returns>
        private static Message ReadMessage(IBuffer buffer)
        {
            // Reading works on a buffer tree, not on flat bytes. Each level must already be a
            // CompositBuffer with the expected number of parts, or the read stops with an
            // exception.
            var compositBuffer = buffer as CompositBuffer;
            if ( compositBuffer == null || compositBuffer.Buffers.Length !=  MessageBuffers)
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

            // Reads the first four bytes of each part as an Int32.
            int tagId = BitConverter.ToInt32(compositBuffer.Buffers[0].GetBytes(), 0);
            var transferType = (TransferType)BitConverter.ToInt32(compositBuffer.Buffers[1].GetBytes(), 0);

            // Returns the registered instance rather than a new tag, so decoded tags are the same
            // objects that were registered. An unknown id, or a type that differs from the
            // registered one, throws.
            var tag = MessageTag.GetRegisteredTag(tagId);
            if (tag == null)
            {
	            throw new InvalidOperationException($"Can not get tag, tagId : {tagId}");
            }

            if (tag.TransferType != transferType)
            {
	            throw new InvalidOperationException(
		            $"Tag transferType not matched.tagId：{tagId}, tag description:{tag.Description}, tag type:{tag.TransferType}, type:{transferType}");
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

            // Part 0 is the element's type code and part 1 its value, as Element.GetBuffer writes
            // them.
            return CreateElement((TransferType)BitConverter.ToInt32(compositBuffer.Buffers[0].GetBytes(), 0), compositBuffer.Buffers[1]);
        }

        private static IElement CreateElement(TransferType transferType, IBuffer buffer)
        {
            IElement element = null;

            // Each case builds the element class whose GetValueBuffer produced that type code.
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

            // A type code outside the cases above leaves element null and ends the read here.
            if (element == null)
            {
                throw new InvalidOperationException("Create element error");
            }

            return element;
        }

        private static IElement CreateEmptyElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            if (buffer.Size != 0)
            {
                throw new InvalidCastException("Buffer is not empty, element may not be the EmptyElement.");
            }

            return new EmptyElement();
        }
        private static IElement CreateInegerElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var element = new IntegerElement(0);
            // BitConverter reads the first four bytes. A shorter buffer throws, and any extra
            // bytes in a longer buffer are ignored.
            int value = BitConverter.ToInt32(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateLongElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var element = new LongElement(0);
            long value = BitConverter.ToInt64(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateFloatElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var element = new FloatElement(0);
            float value = BitConverter.ToSingle(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateDoubleElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var element = new DoubleElement(0);
            double value = BitConverter.ToDouble(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateBoolElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var element = new BoolElement(false);
            // Any nonzero first byte reads as true.
            bool value = BitConverter.ToBoolean(buffer.GetBytes(), 0);
            element.Value = value;
            return element;
        }

        private static IElement CreateDateTimeElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var element = new DateTimeElement(DateTime.Now);
            long ticks= BitConverter.ToInt64(buffer.GetBytes(), 0);
            // Ticks written by DateTimeElement carry no kind bits, so FromBinary returns them as
            // an Unspecified-kind value.
            element.Value = DateTime.FromBinary(ticks);
            return element;
        }

        private static IElement CreateStringElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var element = new StringElement(string.Empty);
            byte[] bytes = buffer.GetBytes();
            // An empty buffer yields an empty string.
            string value = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            element.Value = value;
            return element;
        }

        private static IElement CreateBufferElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            // Wraps the value part itself without copying it. A message serialized inside stays
            // undecoded until FromBuffer is called on it, as TransferMessage and SequenceMessage
            // do.
            return new BufferElement(buffer);
        }

        private static IElement CreateListElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var compositBuffer = buffer as CompositBuffer;
            if (!(buffer is CompositBuffer))
            {
                throw new InvalidOperationException("Read list element error.");
            }

            // Each part is a full message read recursively, so a list of lists decodes the same
            // way as a flat list.
            List<Message> messages = compositBuffer.Buffers.Select(ReadMessage).ToList();
            var element = new ListElement();
            foreach (var item in messages)
	        {
                element.AddMessage(item);	 
	        }
            return element;
        }
        private static IElement CreateDictionaryElement(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            var compositBuffer = buffer as CompositBuffer;
            if (!(buffer is CompositBuffer))
            {
                throw new InvalidOperationException("Read dictionary element error.");
            }

            // A duplicate tag among the parts makes DictionaryElement.AddMessage throw
            // ArgumentException, which ends the whole read.
            List<Message> messages = compositBuffer.Buffers.Select(ReadMessage).ToList();
            var element = new DictionaryElement();
            foreach (var item in messages)
            {
                element.AddMessage(item);
            }
            return element;
        }

        public static Message FromBuffer(IBuffer buffer)
        {
            if (buffer == null) 
                throw new ArgumentNullException(nameof(buffer));

            // Any shape, registry or type mismatch surfaces as an exception;
            // TransferMessage.Convert, for one, catches it and logs it.
            return ReadMessage(buffer);
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"<Message tag=\"{this.Tag}\">");
            builder.Append($"{this.Element}");
            builder.Append("</Message>");
            return builder.ToString();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call passes the message to MessagePool.Recover, and later calls do
            // nothing. There is no finalizer, so this happens only through an explicit Dispose.
            if (!this.IsDisposed)
            {
                MessagePool.Recover(this);
                this.IsDisposed = true;
            }
        }
        #endregion
    }
}
