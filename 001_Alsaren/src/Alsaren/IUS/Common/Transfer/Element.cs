/*
 * Typed values that can be placed in a message and turned into buffers. Each element serializes as
 * a two-part composite: a four-byte TransferType code, then a value buffer supplied by the
 * subclass. Message.CreateElement expects this same layout when reading back. Scalars use
 * BitConverter, so byte order follows the machine, and strings use UTF-8. List and dictionary
 * elements nest whole messages, each with its own tag and element, so structures can be nested to
 * any depth.
 */
namespace Alsaren.IUS.Common.Transfer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Alsaren.IUS.Common.IO;

    /// <summary>
    /// 表示元素信息的类。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Element<T> : IElement
    {

        #region 构造
        /// <summary>
        /// Each subclass fixes TransferType here and it cannot change later; Value can still be
        /// reassigned.
        /// </summary>
        protected Element(TransferType transferType, T value)
        {
            this.TransferType = transferType;
            this.Value = value;
        }
        #endregion //End of 构造

        #region 功能方法
        public TransferType TransferType
        {
            get;
            private set;
        }

        #region 继承类的方法
        protected abstract IBuffer GetValueBuffer();
        #endregion

        public T Value { get; set; }

        /// <summary>
        /// For an IntegerElement with value 5, the result holds the four bytes of
        /// (int)TransferType.Integer followed by the four bytes of 5.
        /// </summary>
        public IBuffer GetBuffer()
        {
            var compositBuffer = new CompositBuffer();
            compositBuffer.Add(new ByteBuffer(BitConverter.GetBytes((int)this.TransferType)));
            compositBuffer.Add(GetValueBuffer());

            return compositBuffer;
        }

        public override string ToString()
        {
            return string.Format("<Element type=\"{0}\" value=\"{1}\"/>", this.TransferType, this.Value);
        }
        #endregion //End of 功能方法
    }

    /// <summary>
    /// 表示没有任何值的EmptyElement。
    /// </summary>
    public class EmptyElement : Element<Object>
    {
        #region 构造
        public EmptyElement()
            : base(TransferType.Empty, null)
        {

        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            // The value part is zero-length; the reader rejects an Empty element whose value
            // buffer is not empty.
            return new ByteBuffer(new byte[0]);
        }
        #endregion //End of 功能方法
    }


    public class IntegerElement : Element<int>
    {

        #region 构造
        public IntegerElement(int value)
            : base(TransferType.Integer, value)
        {

        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(this.Value));
        }
        #endregion
    }

    public class LongElement : Element<long>
    {

        #region 构造
        public LongElement(long value)
            : base(TransferType.Long, value)
        {

        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(this.Value));
        }
        #endregion
    }

    public class FloatElement : Element<float>
    {

        #region 构造
        public FloatElement(float value)
            : base(TransferType.Float, value)
        {

        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(this.Value));
        }
        #endregion
    }

    public class DoubleElement : Element<double>
    {

        #region 构造
        public DoubleElement(double value)
            : base(TransferType.Double, value)
        {

        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            return new ByteBuffer(BitConverter.GetBytes(this.Value));
        }
        #endregion
    }

    public class BoolElement : Element<Boolean>
    {

        #region 构造
        public BoolElement(Boolean value)
            : base(TransferType.Bool, value)
        {
        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            // BitConverter writes a bool as a single byte, 1 for true and 0 for false.
            return new ByteBuffer(BitConverter.GetBytes(this.Value));
        }
        #endregion
    }

    public class StringElement : Element<string>
    {

        #region 构造
        public StringElement(String value)
            : base(TransferType.String, value)
        {

        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            // A null string is sent as empty, and Value itself is changed to empty, so null does
            // not survive a round trip.
            if (this.Value == null)
            {
                this.Value = string.Empty;
            }

            return new ByteBuffer(Encoding.UTF8.GetBytes(this.Value));
        }
        #endregion

    }

    public class DateTimeElement : Element<DateTime>
    {

        #region 构造
        public DateTimeElement(DateTime value)
            : base(TransferType.DateTime, value)
        {

        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            // Only Ticks is written, so DateTimeKind is not carried and the reader gets back a
            // value of Unspecified kind.
            return new ByteBuffer(BitConverter.GetBytes(this.Value.Ticks));
        }
        #endregion
    }

    public class BufferElement : Element<IBuffer>
    {

        #region 构造
        public BufferElement(IBuffer value)
            : base(TransferType.Binary, value)
        {
        }
        #endregion //End of 构造

        #region 功能方法
        protected override IBuffer GetValueBuffer()
        {
            // The stored buffer is returned as is, not copied, so changes made to it show in every
            // later serialization.
            return this.Value;
        }
        #endregion
    }



    /// <summary>
    /// Ordered list of messages. Duplicates are allowed, and the order is kept on the wire.
    /// </summary>
    public class ListElement : Element<List<Message>>
    {

        #region 构造
        public ListElement()
            : base(TransferType.List, new List<Message>())
        {

        }
        #endregion //End of 构造

        #region 对外功能方法

        public void AddMessage(Message message)
        {
            this.Value.Add(message);
        }

        public void AddMessage(MessageTag tag, IElement element)
        {
            var message = new Message(tag, element);
            AddMessage(message);
        }

        public void RemoveMessage(Message message)
        {
            // Removes the first matching entry; a message that is not in the list is ignored.
            if (this.Value.Any(x => x == message))
            {
                this.Value.Remove(message);
            }
        }

        /// <summary>
        /// Each message contributes its own tag-plus-element composite, in list order. An empty
        /// list gives a composite with no parts.
        /// </summary>
        protected override IBuffer GetValueBuffer()
        {
            var compositBuffer = new CompositBuffer();
            foreach (var message in this.Value)
            {
                compositBuffer.Add(message.GetBuffer());
            }

            return compositBuffer;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"<Element type=\"{this.TransferType}\" count=\"{this.Value.Count}\">");
            foreach (var item in this.Value)
            {
                builder.Append($"{item}");
            }
            builder.Append("</Element>");

            return builder.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Messages keyed by their tag, so each tag appears at most once; tags match on Id and
    /// TransferType.
    /// </summary>
    public class DictionaryElement : Element<Dictionary<MessageTag, Message>>
    {

        #region 构造
        public DictionaryElement()
            : base(TransferType.Dictionary, new Dictionary<MessageTag, Message>())
        {

        }
        #endregion //End of 构造

        #region 功能方法

        public void AddMessage(Message message)
        {
            // A second message with an equal tag is rejected with ArgumentException rather than
            // replacing the first.
            if (this.Value.ContainsKey(message.Tag))
            {
	            throw new ArgumentException($"Tag Id:{message.Tag},Key already exists.");
            }

            this.Value.Add(message.Tag, message);
        }

        public void AddMessage(MessageTag tag, IElement element)
        {
            var message = new Message(tag, element);
            AddMessage(message);
        }

        /// <summary>
        /// Removing a tag that is not present does nothing.
        /// </summary>
        public void RemoveMessage(MessageTag tag)
        {
            if (this.Value.ContainsKey(tag))
            {
                this.Value.Remove(tag);
            }
        }

        protected override IBuffer GetValueBuffer()
        {
            var compositBuffer = new CompositBuffer();
            // Messages are written in the dictionary's enumeration order. The reader rebuilds the
            // entries by tag, so lookups do not depend on that order.
            foreach (var message in this.Value)
            {
                compositBuffer.Add(message.Value.GetBuffer());
            }

            return compositBuffer;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append($"<Element type=\"{this.TransferType}\" count=\"{this.Value.Count}\">");
            foreach (var item in this.Value)
            {
                builder.Append($"{item.Value}");
            }
            builder.Append("</Element>");

            return builder.ToString();
        }
        #endregion
    }
}
