/*
 * Message is a tag paired with one element and is the unit that crosses the wire. GetBuffer writes
 * a two-part CompositBuffer of tag buffer then element buffer. FromBuffer reverses this through
 * ReadMessage, CreateTag and CreateElement, which dispatches on the transfer type code to one
 * reader per element kind and recurses for lists and dictionaries. The version and account-base-id
 * helpers act only when the element is a DictionaryElement, storing entries under SystemTags keys.
 * Dispose hands the instance to MessagePool.Recover once.
 */
using System;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.IO;
using Alsaren.IUS.Common.Utilities;
using IBuffer = Alsaren.IUS.Common.IO.IBuffer;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 消息。
    /// </summary>
    public class Message : IDisposable
    {
        /// <summary>
        /// Part counts each composite must have when decoding: a message is tag plus element, a tag
        /// is id plus type, and an element is type code plus value.
        /// </summary>
        private const int MessageBuffers = 2;

        private const int TagBuffers = 2;

        private const int ElementBuffers = 2;

        /// <summary>
        /// Set once Dispose has run; guards against recovering the same instance twice.
        /// </summary>
        public bool IsDisposed { get; private set; } = false;

        /// <summary>
        /// A fresh GUID string per instance, including copies made by the protected constructor, so
        /// it tells instances apart rather than message contents.
        /// </summary>
        public string CreateId { get; }

        public MessageTag Tag { get; private set; }

        public IElement Element { get; private set; }

        public Message(MessageTag tag, IElement element)
            : this()
        {
            // The tag fixes which element kind it may carry; e.g. a tag declared as String paired
            // with an IntegerElement throws here. A null tag or element fails with
            // NullReferenceException on this check.
            if (tag.TransferType != element.TransferType)
            {
                throw new InvalidOperationException(string.Format("Tag transfer type and element transfer type are not matched. Tag:{0}", tag));
            }

            Tag = tag;
            Element = element;
        }

        public Message()
        {
            CreateId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Shares the source's Tag and Element references rather than cloning them, so changes to a
        /// shared DictionaryElement show in both messages; only CreateId is new.
        /// </summary>
        protected Message(Message message)
            : this()
        {
            Tag = message.Tag;
            Element = message.Element;
        }

        /// <summary>
        /// 设置消息的标签和元素。
        /// </summary>
        public void SetTagAndElement(MessageTag messageTag, IElement element)
        {
            // Unlike the public constructor, this does not check that tag and element transfer
            // types match, so a mismatched pair is only rejected when decoded, by the constructor
            // call in ReadMessage.
            Tag = messageTag;
            Element = element;
        }

        /// <summary>
        /// 获取缓存数据。
        /// </summary>
        /// <returns> 缓存数据. </returns>
        public virtual IBuffer GetBuffer()
        {
            // Each side serializes itself; the tag-then-element order is what ReadMessage expects
            // at indexes 0 and 1.
            IBuffer tagBuffer = Tag.GetBuffer();
            IBuffer elementBuffer = Element.GetBuffer();

            var compositBuffer = new CompositBuffer();
            compositBuffer.Add(tagBuffer);
            compositBuffer.Add(elementBuffer);
            return compositBuffer;
        }

        /// <summary>
        /// 版本号（大于0为真实的版本号，小于等于0时无效为旧版通讯）
        /// </summary>
        /// <returns>版本号大于0为真实的版本号，小等于0时无效</returns>
        public int GetVersion()
        {
            // Returns 0 when the element is not a dictionary, has no SystemTags.Version entry, or
            // that entry is not an IntegerElement; e.g. a version entry holding 7 returns 7.
            var changeElement = Element as DictionaryElement;
            if (changeElement != null && changeElement.Value.ContainsKey(SystemTags.Version))
            {
                var indeElement = changeElement.Value[SystemTags.Version].Element as IntegerElement;

                return indeElement?.Value ?? 0;
            }
            return 0;
        }

        /// <summary>
        /// 是否存在版本
        /// </summary>
        /// <returns>True：存在， False：不存在</returns>
        public bool ExistVersion()
        {
            // True only for a dictionary holding an IntegerElement under SystemTags.Version, so a
            // stored version of 0 counts as present even though GetVersion returns 0 either way.
            var changeElement = Element as DictionaryElement;
            if (changeElement != null && changeElement.Value.ContainsKey(SystemTags.Version) &&
                changeElement.Value[SystemTags.Version].Element is IntegerElement)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置版本信息
        /// </summary>
        /// <param name="version"></param>
        public void SetVersion(int version)
        {
            var changeElement = Element as DictionaryElement;
            // Only adds the version when absent; an existing entry is never overwritten, and
            // non-dictionary messages are left unchanged.
            if (changeElement != null && !changeElement.Value.ContainsKey(SystemTags.Version))
            {
                changeElement.AddMessage(SystemTags.Version, new IntegerElement(version));
            }
        }

        public void SetAccountBaseId(string accountBaseId)
        {
            var element = Element as DictionaryElement;

            // The id is stored only once and only on dictionary messages; the stored string is the
            // output of DesBuilder.Encrypt, not the plain id.
            if (element != null && !element.Value.ContainsKey(SystemTags.AccountBaseId))
            {
                element.AddMessage(SystemTags.AccountBaseId, new StringElement(DesBuilder.Encrypt(accountBaseId)));
            }
        }

        public string GetAccountId()
        {
            var element = Element as DictionaryElement;
            // Returns the stored string as it is, with no decryption here, so after
            // SetAccountBaseId it yields the DesBuilder.Encrypt output; returns an empty string
            // when the entry is absent or is not a StringElement.
            if (element != null && element.Value.ContainsKey(SystemTags.AccountBaseId))
            {
                var string_element = element.Value[SystemTags.AccountBaseId].Element as StringElement;
                if (string_element != null)
                {
                    return string_element.Value;
                }
            }
            return string.Empty;

        }


        /// <summary>
        /// 把二进制数据读成Message。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> Message. </returns>
        private static Message ReadMessage(IBuffer buffer)
        {
            // Only a CompositBuffer with exactly two parts is accepted; anything else, including a
            // flat ByteBuffer, throws.
            var compositBuffer = buffer as CompositBuffer;
            if (compositBuffer == null || compositBuffer.Buffers.Length != MessageBuffers)
            {
                throw new InvalidOperationException("Read message error.");
            }

            // Decodes the tag before the element; the Message constructor then repeats the
            // type-match check on the decoded pair.
            MessageTag messageTag = CreateTag(compositBuffer.Buffers[0]);
            IElement element = CreateElement(compositBuffer.Buffers[1]);

            return new Message(messageTag, element);
        }

        /// <summary>
        /// 把二进制数据读成MessageTag。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> MessageTag. </returns>
        private static MessageTag CreateTag(IBuffer buffer)
        {
            var compositBuffer = buffer as CompositBuffer;
            if (compositBuffer == null || compositBuffer.Buffers.Length != TagBuffers)
            {
                throw new InvalidOperationException("Read tag error.");
            }

            // Both parts are read as 32-bit integers from offset 0 via BitConverter, so each needs
            // at least 4 bytes or BitConverter throws.
            int id = BitConverter.ToInt32(compositBuffer.Buffers[0].GetBytes(), 0);
            var type = (TransferType)BitConverter.ToInt32(compositBuffer.Buffers[1].GetBytes(), 0);
            
            // Tags must be registered with MessageTag before decoding; an unknown id throws rather
            // than producing a tag.
            var tag = MessageTag.GetRegisteredTag(id);
            if (tag == null)
            {
                throw new InvalidOperationException(string.Format("Can not get tag, tagId : {0}", id));
            }

            // The wire type must equal the registered tag's type; e.g. a registered Integer tag
            // arriving marked String is rejected.
            if (tag.TransferType != type)
            {
                throw new InvalidOperationException(string.Format("Tag transferType not matched.tagId：{0}, tag description:{1}, tag type:{2}, type:{3}",
                    id, tag.Description, tag.TransferType, type));
            }

            return tag;
        }

        /// <summary>
        /// 把二进制数据读成IElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> IElement. </returns>
        private static IElement CreateElement(IBuffer buffer)
        {
            var compositBuffer = buffer as CompositBuffer;
            if (compositBuffer == null || compositBuffer.Buffers.Length != ElementBuffers)
            {
                throw new InvalidOperationException("Read element error.");
            }

            // Part 0 holds the transfer type code and part 1 the raw value bytes, which are passed
            // on to the type-specific reader.
            return CreateElement((TransferType)BitConverter.ToInt32(compositBuffer.Buffers[0].GetBytes(), 0), compositBuffer.Buffers[1]);
        }

        /// <summary>
        /// 把二进制数据读成指定传输类型的实例。
        /// </summary>
        /// <param name="transferType"> 传输数据的类型. </param>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> 具体传输类型的实例. </returns>
        private static IElement CreateElement(TransferType transferType, IBuffer buffer)
        {
            // Stays null for an unlisted type code, which the check below turns into an exception.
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
                case TransferType.Id:
                    element = CreateIdElement(buffer);
                    break;
                default:
                    break;
            }

            if (element == null)
            {
                throw new InvalidOperationException("Create element error");
            }

            return element;
        }

        /// <summary>
        /// 把二进制数据读成EmptyElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> EmptyElement. </returns>
        private static IElement CreateEmptyElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // An empty element must carry zero value bytes; any extra bytes mean the type code and
            // payload disagree, so it throws.
            if (buffer.Size != 0)
            {
                throw new InvalidCastException("Buffer is not empty, element may not be the EmptyElement.");
            }

            return new EmptyElement();
        }

        /// <summary>
        /// 把二进制数据读成IntegerElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> IntegerElement. </returns>
        private static IElement CreateInegerElement(IBuffer buffer)
        {

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }
            // Built with 0 and then assigned the decoded value; the readers below follow the same
            // pattern.
            var element = new IntegerElement(0);
            // Reads the first 4 bytes in host byte order; extra bytes are ignored, and fewer than
            // 4 make BitConverter throw.
            int result = BitConverter.ToInt32(buffer.GetBytes(), 0);
            element.Value = result;
            return element;

        }

        /// <summary>
        /// 把二进制数据读成LongElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> LongElement. </returns>
        private static IElement CreateLongElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            var element = new LongElement(0);
            // Reads the first 8 bytes as a long; fewer than 8 throw.
            long result = BitConverter.ToInt64(buffer.GetBytes(), 0);
            element.Value = result;
            return element;
        }

        /// <summary>
        /// 把二进制数据读成FloatElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> FloatElement. </returns>
        private static IElement CreateFloatElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            var element = new FloatElement(0);
            // Reads 4 bytes as a float, mirroring FloatElement's BitConverter.GetBytes output.
            float result = BitConverter.ToSingle(buffer.GetBytes(), 0);
            element.Value = result;

            return element;
        }

        /// <summary>
        /// 把二进制数据读成DoubleElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> DoubleElement. </returns>
        private static IElement CreateDoubleElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            var element = new DoubleElement(0);
            // Reads 8 bytes as a double; fewer than 8 throw.
            double result = BitConverter.ToDouble(buffer.GetBytes(), 0);
            element.Value = result;
            return element;
        }

        /// <summary>
        /// 把二进制数据读成BoolElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> BoolElement. </returns>
        private static IElement CreateBoolElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            var element = new BoolElement(false);
            // Only byte 0 matters: any nonzero value decodes as true and zero as false; an empty
            // buffer throws.
            bool result = BitConverter.ToBoolean(buffer.GetBytes(), 0);
            element.Value = result;
            return element;
        }

        /// <summary>
        /// 把二进制数据读成DateTimeElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> DateTimeElement. </returns>
        private static IElement CreateDateTimeElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // DateTime.Now is only the constructor argument; it is replaced by the decoded value
            // on the next lines.
            var element = new DateTimeElement(DateTime.Now);
            long result = BitConverter.ToInt64(buffer.GetBytes(), 0);
            // The 8 bytes DateTimeElement wrote from Ticks are passed to DateTime.FromBinary to
            // rebuild the value.
            element.Value = DateTime.FromBinary(result);
            return element;
        }

        /// <summary>
        /// 把二进制数据读成StringElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> StringElement. </returns>
        private static IElement CreateStringElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            var element = new StringElement(string.Empty);
            byte[] bytes = buffer.GetBytes();
            // Decodes every byte as UTF-8; an empty buffer gives an empty string, never null.
            string result = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            element.Value = result;
            return element;
        }

        /// <summary>
        /// 把二进制数据读成BufferElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> BufferElement. </returns>
        private static IElement CreateBufferElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Wraps the received buffer itself, so the element shares it with the caller.
            return new BufferElement(buffer);
        }

        /// <summary>
        /// 把二进制数据读成ListElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> ListElement. </returns>
        private static IElement CreateListElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // A list's value is a CompositBuffer whose parts are whole messages. Each part goes
            // through ReadMessage, so nested lists and dictionaries decode recursively and order
            // is kept.
            var compositBuffer = buffer as CompositBuffer;
            if (!(buffer is CompositBuffer))
            {
                throw new InvalidOperationException("Read list element error.");
            }

            // ToList decodes all parts first, so a bad part throws before any message is added to
            // the element.
            var messages = compositBuffer.Buffers.Select(ReadMessage).ToList();

            var element = new ListElement();
            foreach (var message in messages)
            {
                element.AddMessage(message);
            }

            return element;
        }

        /// <summary>
        /// 把二进制数据读成DictionaryElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> DictionaryElement. </returns>
        private static IElement CreateDictionaryElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            var compositBuffer = buffer as CompositBuffer;
            if (!(buffer is CompositBuffer))
            {
                throw new InvalidOperationException("Read dictionary element error.");
            }

            // Same layout as a list: each part is a complete tag-plus-element message, and each
            // decoded message becomes a dictionary entry through DictionaryElement.AddMessage.
            var messages = compositBuffer.Buffers.Select(ReadMessage).ToList();

            var element = new DictionaryElement();
            foreach (var message in messages)
            {
                element.AddMessage(message);
            }

            return element;
        }

        /// <summary>
        /// 把二进制数据读成IdElement。
        /// </summary>
        /// <param name="buffer"> 二进制数据. </param>
        /// <returns> IdElement. </returns>
        private static IElement CreateIdElement(IBuffer buffer)
        {
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // All value bytes are handed to the FasterUId constructor to rebuild the id.
            return new IdElement(new FasterUId(buffer.GetBytes()));
        }

        /// <summary>
        /// Construct message from buffer.
        /// </summary>
        /// <param name="buffer"> Binary data. </param>
        /// <returns> Message. </returns>
        public static Message FromBuffer(IBuffer buffer)
        {
            // Public entry point for decoding; the buffer must be the two-part composite that
            // GetBuffer produces.
            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            return ReadMessage(buffer);
        }

        /// <summary>
        /// 转换为字符串。
        /// </summary>
        /// <returns> 字符串. </returns>
        public override string ToString()
        {
            var builder = new StringBuilder();
            // Produces XML-like text, nesting the element's own ToString inside the message tag.
            builder.Append(string.Format("<Message tag=\"{0}\">", Tag));
            builder.Append(string.Format("{0}", Element));
            builder.Append("</Message>");

            return builder.ToString();
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                // MessagePool.Recover runs before IsDisposed is set, and only on the first Dispose
                // call; later calls do nothing.
                MessagePool.Recover(this);

                IsDisposed = true;
            }
        }
    }
}
