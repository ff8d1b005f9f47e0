/*
 * Defines the typed values a message can carry and how each turns itself into bytes. Element<T>
 * holds a TransferType and a value, and GetBuffer writes a two-part composite: the type as a
 * 4-byte int, then the subclass's value buffer. Message.CreateElement reads that same two-part
 * shape back. Scalar subclasses write their value with BitConverter or UTF-8, and BufferElement
 * passes its buffer through. ListElement and DictionaryElement nest whole messages, each
 * serialized through Message.GetBuffer, so elements and messages recurse into each other.
 */
namespace Alsaren.IUS.Common.Transfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using IO;

    /// <summary>
    /// 定义一个元素的基类
    /// </summary>
    /// <typeparam name="T">元素的类型</typeparam>
    public abstract class Element<T> : IElement
    {
        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected abstract IBuffer GetValueBuffer();

        /// <summary>
        /// 获取或设置元素的值
        /// </summary>
        public T Value { get; set; }

        /// <summary>
        /// 初始化一个元素
        /// </summary>
        /// <param name="transferType">元素的类型</param>
        /// <param name="value">元素的值</param>
        protected Element(TransferType transferType, T value)
        {
            // TransferType is fixed per subclass and read-only, while Value stays settable. The
            // two-argument Message constructor compares this TransferType with its tag's.
            this.TransferType = transferType;
            Value = value;
        }

        /// <summary>
        /// 获取当前元素的转换类型
        /// </summary>
        public TransferType TransferType { get; }

        /// <summary>
        /// 获取元素的缓冲区信息
        /// </summary>
        /// <returns>元素的缓冲区信息</returns>
        public IBuffer GetBuffer()
        {
            var buffer = new CompositBuffer();

            // The type code goes first as a 4-byte int, so a reader can pick the element type
            // before it looks at the value bytes.
            buffer.Add(new ByteBuffer(BitConverter.GetBytes((int)this.TransferType)));
            // The value part stays a separate child; for example, an IntegerElement holding 5
            // gives two children of 4 bytes each.
            buffer.Add(this.GetValueBuffer());

            return buffer;
        }

        /// <summary>
        /// 字符串化
        /// </summary>
        /// <returns>字符串化结果</returns>
        public override string ToString()
        {
            // Value is formatted through its own ToString, so a null value shows as an empty
            // attribute.
            return $"<Element type=\"{this.TransferType}\" value=\"{Value}\"/>";
        }
    }

    /// <summary>
    /// 空的消息
    /// </summary>
    public class EmptyElement : Element<object>
    { 
      /// <summary>
      /// 初始化一个空的消息
      /// </summary>
        public EmptyElement()
            : base(TransferType.Empty, null)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // The value part of an empty element is zero bytes, and Message.CreateEmptyElement
            // rejects anything larger.
            return new ByteBuffer(new byte[0]);
        }
    }

    /// <summary>
    /// 整型的消息
    /// </summary>
    public class IntegerElement : Element<int>
    {
        /// <summary>
        /// 初始化一个整型的消息
        /// </summary>
        /// <param name="value">具体的值</param>
        public IntegerElement(int value)
            : base(TransferType.Integer, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // Always 4 bytes; the reader takes the first 4 with BitConverter.ToInt32.
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }

    /// <summary>
    /// 长整型的消息
    /// </summary>
    public class LongElement : Element<long>
    {
        /// <summary>
        /// 初始化一个长整型的消息
        /// </summary>
        /// <param name="value">具体的值</param>
        public LongElement(long value)
            : base(TransferType.Long, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // Always 8 bytes, read back with BitConverter.ToInt64.
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }

    /// <summary>
    /// 浮点数的消息
    /// </summary>
    public class FloatElement : Element<float>
    {
        /// <summary>
        /// 初始化一个浮点数的消息
        /// </summary>
        /// <param name="value">具体的值</param>
        public FloatElement(float value)
            : base(TransferType.Float, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // 4 bytes of the single-precision value.
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }

    /// <summary>
    /// 双精度浮点数的消息
    /// </summary>
    public class DoubleElement : Element<double>
    {
        /// <summary>
        /// 初始化一个双精度浮点的消息
        /// </summary>
        /// <param name="value">具体的值</param>
        public DoubleElement(double value)
            : base(TransferType.Double, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // 8 bytes of the double-precision value.
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }

    /// <summary>
    /// 布尔型的消息
    /// </summary>
    public class BoolElement : Element<bool>
    {
        /// <summary>
        /// 初始化一个布尔型的消息
        /// </summary>
        /// <param name="value">具体的值</param>
        public BoolElement(bool value)
            : base(TransferType.Bool, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // BitConverter writes a bool as a single byte: 1 for true, 0 for false.
            return new ByteBuffer(BitConverter.GetBytes(Value));
        }
    }

    /// <summary>
    /// 字符串的消息
    /// </summary>
    public class StringElement : Element<string>
    {
        /// <summary>
        /// 初始化一个字符串的消息
        /// </summary>
        /// <param name="value">字符串具体的值</param>
        public StringElement(string value)
            : base(TransferType.String, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // A null value is replaced in Value itself, so after serializing once, the element
            // holds an empty string instead of null.
            if (Value == null)
            {
                Value = string.Empty;
            }

            // The length is the UTF-8 byte count, not the character count; for example, "é" takes
            // 2 bytes. No length prefix is written, so the reader decodes the whole value buffer.
            byte[] bytes = Encoding.UTF8.GetBytes(Value);
            return new ByteBuffer(bytes);
        }
    }

    /// <summary>
    /// 日期时间型的消息
    /// </summary>
    public class DateTimeElement : Element<DateTime>
    {
        /// <summary>
        /// 初始化一个日期时间型的消息
        /// </summary>
        /// <param name="value">日期时间的值</param>
        public DateTimeElement(DateTime value)
            : base(TransferType.DateTime, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // Only the 8 bytes of Value.Ticks are written.
            return new ByteBuffer(BitConverter.GetBytes(Value.Ticks));
        }
    }

    /// <summary>
    /// 缓冲区的元素
    /// </summary>
    public class BufferElement : Element<IBuffer>
    {
        /// <summary>
        /// 初始化一个缓冲区的消息
        /// </summary>
        /// <param name="value">缓冲区的值</param>
        public BufferElement(IBuffer value)
            : base(TransferType.Binary, value)
        {
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            // The stored buffer object itself becomes the value part; nothing is copied.
            return this.Value;
        }
    }

    /// <summary>
    /// 列表的消息
    /// </summary>
    public class ListElement : Element<List<Message>>
    {
        /// <summary>
        /// 初始化一个列表的消息
        /// </summary>
        public ListElement()
            : base(TransferType.List, new List<Message>())
        {
        }

        /// <summary>
        /// 添加一个消息
        /// </summary>
        /// <param name="message">具体的消息</param>
        public void AddMessage(Message message)
        {
            // Duplicates are allowed and insertion order is kept, unlike DictionaryElement, which
            // rejects a repeated tag.
            Value.Add(message);
        }

        /// <summary>
        /// 添加一个指定的元素的消息
        /// </summary>
        /// <param name="tag">消息的标记</param>
        /// <param name="element">消息的具体的元素</param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            // Wrapping the pair in a Message enforces that the tag and element transfer types
            // match before the entry is added.
            var msg = new Message(tag, element);
            AddMessage(msg);
        }

        /// <summary>
        /// 移除消息
        /// </summary>
        /// <param name="message">具体需要移除消息</param>
        public void RemoveMessage(Message message)
        {
            // Matching uses ==, and Message defines no == operator, so this is reference
            // comparison and only that exact instance is removed; List.Remove drops its first
            // occurrence.
            var msg = Value.FirstOrDefault(msg1 => msg1 == message);
            if (msg != null)
            {
                Value.Remove(message);
            }
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            var buffer = new CompositBuffer();

            // One child is written per message, in list order. An empty list gives a composite
            // with no children, which CreateListElement reads back as an empty list.
            foreach (var message in this.Value)
            {
                buffer.Add(message.GetBuffer());
            }

            return buffer;
        }

        /// <summary>
        /// 字符串化
        /// </summary>
        /// <returns>字符串化的结果</returns>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            // The count header comes first, then each nested message's text in order, then the
            // closing tag.
            stringBuilder.Append($"<Element type=\"{this.TransferType}\" count=\"{Value.Count}\">");
            foreach (var value in Value)
            {
                stringBuilder.Append($"{value}");
            }

            stringBuilder.Append("</Element>");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// 字典的消息
    /// </summary>
    public class DictionaryElement : Element<Dictionary<MessageTag, Message>>
    {
        /// <summary>
        /// 初始化一个字典的消息
        /// </summary>
        public DictionaryElement()
            : base(TransferType.Dictionary, new Dictionary<MessageTag, Message>())
        {
        }

        /// <summary>
        /// 添加一个消息
        /// </summary>
        /// <param name="message">具体的消息</param>
        public void AddMessage(Message message)
        {
            // Keys compare by Id and TransferType, so a second message with an equal tag throws
            // ArgumentException instead of replacing the first.
            if (Value.ContainsKey(message.Tag))
            {
                throw new ArgumentException($"Tag Id:{message.Tag},Key already exists.");
            }

            Value.Add(message.Tag, message);
        }

        /// <summary>
        /// 添加一个消息
        /// </summary>
        /// <param name="tag">消息的标记</param>
        /// <param name="element">消息的具体的元素</param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            var msg = new Message(tag, element);
            AddMessage(msg);
        }

        /// <summary>
        /// 移除消息
        /// </summary>
        /// <param name="tag">具体需要移除消息</param>
        public void RemoveMessage(MessageTag tag)
        {
            // Removing a tag that is not present does nothing.
            if (Value.ContainsKey(tag))
            {
                Value.Remove(tag);
            }
        }

        /// <summary>
        /// 获取元素的数据的缓冲区
        /// </summary>
        /// <returns>元素的数据的缓冲区</returns>
        protected override IBuffer GetValueBuffer()
        {
            var buffer = new CompositBuffer();

            // Children follow the dictionary's enumeration order. On reading, each one is added
            // back under its own tag, so its position carries no meaning.
            foreach (var message in Value.Values)
            {
                buffer.Add(message.GetBuffer());
            }

            return buffer;
        }

        /// <summary>
        /// 字符串化
        /// </summary>
        /// <returns>字符串化的结果</returns>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append($"<Element type=\"{this.TransferType}\" count=\"{Value.Count}\">");
            foreach (var value in Value)
            {
                // Only the messages are printed; their tags appear inside each message's own text.
                stringBuilder.Append($"{value.Value}");
            }

            stringBuilder.Append("</Element>");
            return stringBuilder.ToString();
        }
    }
}
