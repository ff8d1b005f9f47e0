/*
 * Wraps one level of tagged sub-messages in a DictionaryElement keyed by MessageTag. There are
 * three ways to build one: from a tag, from an existing message, or through the parameterless
 * constructor used for deserialization, which looks up its tag by runtime type in the registry
 * filled by TransferMessageHelper.RegisterTags. Every accessor casts Element to DictionaryElement.
 * Missing tags and element types that do not match raise InvalidOperationException.
 * ConvertToMessage turns a generic message into a typed subclass: it takes a pooled instance,
 * gives it the source element, and fills each attributed property through GetMessagePropertyValue,
 * which picks the element class from the tag's TransferType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    ///   只含有1层字典类型基础消息.
    ///   禁止用于消息会多层嵌套情况
    /// </summary>
    public class DictionaryMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryMessage"/> class.
        /// </summary>
        /// <param name="tag">The tag.</param>
        public DictionaryMessage(MessageTag tag)
            : base(tag, new DictionaryElement())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DictionaryMessage"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DictionaryMessage(Message message)
            : base(message)
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DictionaryMessage"/> class.
        /// </summary>
        ~DictionaryMessage()
        {
            // The finalizer passes false, so the Dispose override below still swaps in an empty
            // DictionaryElement as long as IsDisposed is false.
            this.Dispose(false);
        }

        /// <summary>
        ///  for deserialize 
        /// 此构造方法为反序列化器进行重载.
        /// </summary>
        protected DictionaryMessage()
        {
            // The tag comes from the type-to-tag registry, so it is null for a subclass that
            // RegisterTags has not registered.
            MessageTag messageTag = TransferMessageHelper.GetMessageTagByType(this.GetType());
            this.SetTagAndElement(messageTag, new DictionaryElement());
        }

        /// <summary>
        /// Determines whether the specified tag has tag.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns>
        ///   <c>true</c> if the specified tag has tag; otherwise, <c>false</c>.
        /// </returns>
        public bool HasTag(MessageTag tag)
        {
            // This cast throws InvalidCastException when Element is not a DictionaryElement, and
            // the same holds for every accessor below.
            var dictionaryElement = (DictionaryElement)(this.Element);
            return dictionaryElement.Value.ContainsKey(tag);
        }

        /// <summary>
        /// Adds the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void AddMessage(Message message)
        {
            var dictionaryElement = (DictionaryElement)(this.Element);
            dictionaryElement.AddMessage(message);
        }

        /// <summary>
        /// Adds the message.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="element">The element.</param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            var dictionaryElement = (DictionaryElement)(this.Element);
            dictionaryElement.AddMessage(tag, element);
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public Message GetMessage(MessageTag tag)
        {
            var dictionaryElement = (DictionaryElement)(this.Element);
            // The key is checked first, so a missing tag raises InvalidOperationException that
            // names the tag rather than a dictionary lookup error.
            if (dictionaryElement.Value.ContainsKey(tag))
            {
                return dictionaryElement.Value[tag];
            }

            throw new InvalidOperationException(string.Format("Tag:{0} does not exist.", tag));
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tag">The tag.</param>
        /// <returns></returns>
        public T GetElement<T>(MessageTag tag)
            where T : IElement
        {
            var dictionaryElement = (DictionaryElement)(this.Element);
            if (dictionaryElement.Value.ContainsKey(tag))
            {
                var element = dictionaryElement.Value[tag].Element;
                // The stored element must be of the requested type. For example, a tag holding an
                // IntegerElement requested as StringElement throws, and the message names both
                // types.
                if (element is T)
                {
                    return (T)element;
                }

                throw new InvalidOperationException(string.Format("ElementType:{0} should be {1}.", element.GetType(), typeof(T)));
            }

            throw new InvalidOperationException(string.Format("Tag:{0} does not exist.", tag));
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The element is only reset while IsDisposed is false, and the reset drops every entry
            // before the base class disposes.
            if (!this.IsDisposed)
            {
                this.SetTagAndElement(this.Tag, new DictionaryElement());
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 根据UAS类型将 DictionaryMessage转换成自定义的Message类的类型
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message">消息实体</param>
        /// <returns></returns>
        protected static T ConvertToMessage<T>(Message message)
            where T : DictionaryMessage
        {
            Type messageType = typeof(T);
            MessageTag messageTag = TransferMessageHelper.GetMessageTagByType(messageType);
            // The result is null when T has no registered tag or the ids differ. For example, T
            // registered as id 5 and a message tagged 7 give null.
            if (messageTag == null || messageTag.Id != message.Tag.Id)
            {
                return default(T);
            }

            // The instance comes from MessagePool; when the pool returns nothing, the method
            // returns null as well.
            var dcmMessage = (DictionaryMessage)MessagePool.GetMessage<T>();
            if (dcmMessage != null)
            {
                DictionaryElement dictionaryElement = (DictionaryElement)message.Element;
                // An empty dictionary means the message's values still live only in its
                // properties, so SetMessageProperties first writes them into the element. A null
                // element gives a lifted comparison of null with 0, which is false, so that step
                // is skipped.
                if (dictionaryElement?.Value.Count <= 0)
                {
                    TransferMessageHelper.SetMessageProperties(message);
                }

                // The pooled message gets the source's tag and the same element object rather than
                // a copy of its entries.
                dcmMessage.SetTagAndElement(message.Tag, message.Element);
                var properties = messageType.GetProperties();
                foreach (var property in properties)
                {
                    foreach (var claaAttibute in property.GetCustomAttributes().OfType<CustomMessageAttribute>())
                    {
                        var propertyValue = GetMessagePropertyValue(dcmMessage, claaAttibute, property);
                        // A null value leaves the property as the pooled instance had it. This
                        // includes a missing tag and an empty list case.
                        if (propertyValue != null)
                        {
                            property.SetValue(dcmMessage, propertyValue, null);
                        }
                    }
                }

                return dcmMessage as T;
            }

            return default(T);
        }

        private static object GetMessagePropertyValue(DictionaryMessage dictionaryMessage, CustomMessageAttribute customMessageAttribute, PropertyInfo property)
        {
            // The attribute only carries an id; the tag registered under that id decides which
            // element class is read below.
            var messageTag = MessageTag.GetRegisteredTag(customMessageAttribute.TagId);
            var transferType = messageTag.TransferType;
            var propertyType = property.PropertyType;

            object result = default(object);
            // When the tag is absent, result stays null and ConvertToMessage skips the property.
            if (dictionaryMessage.HasTag(messageTag))
            {
                switch (transferType)
                {
                    case TransferType.String:
                        result = dictionaryMessage.GetElement<StringElement>(messageTag).Value;
                        if (result == null)
                        {
                            // A null string becomes empty so that the property is still assigned
                            // rather than skipped.
                            result = string.Empty;
                        }

                        break;
                    case TransferType.Integer:
                        result = dictionaryMessage.GetElement<IntegerElement>(messageTag).Value;
                        break;
                    case TransferType.Binary:
                        var buffer = dictionaryMessage.GetElement<BufferElement>(messageTag).Value;
                        // A byte[] property receives the buffer's GetBytes result; any other
                        // property type receives the IBuffer itself.
                        if (propertyType == typeof(byte[]))
                        {
                            result = buffer != null ? buffer.GetBytes() : null;
                        }
                        else
                        {
                            result = buffer;
                        }

                        break;
                    case TransferType.Bool:
                        result = dictionaryMessage.GetElement<BoolElement>(messageTag).Value;
                        break;
                    case TransferType.Float:
                        result = dictionaryMessage.GetElement<FloatElement>(messageTag).Value;
                        break;
                    case TransferType.DateTime:
                        result = dictionaryMessage.GetElement<DateTimeElement>(messageTag).Value;
                        break;
                    case TransferType.Long:
                        result = dictionaryMessage.GetElement<LongElement>(messageTag).Value;
                        break;
                    case TransferType.Double:
                        result = dictionaryMessage.GetElement<DoubleElement>(messageTag).Value;
                        break;
                    case TransferType.List:
                        // Items are converted only when the property type is generic. The first
                        // generic argument becomes the item type of a new List, and the sub tag
                        // from MessageListMemberAttribute (0 otherwise) selects how each item is
                        // read. For example, a List<int> property with an Integer sub tag collects
                        // each IntegerElement value.
                        var messages = dictionaryMessage.GetElement<ListElement>(messageTag).Value.ToList();

                        Type[] arrArguments = property.PropertyType.GetGenericArguments();
                        if (propertyType.IsGenericType && arrArguments.Length > 0)
                        {
                            var subTag = 0;
                            var messagelistMemberAttribute = customMessageAttribute as MessageListMemberAttribute;
                            if (messagelistMemberAttribute != null)
                            {
                                subTag = messagelistMemberAttribute.SubTagId;
                            }

                            var subMessageTag = MessageTag.GetRegisteredTag(subTag);
                            var type = arrArguments[0];
                            var instancelist = Activator.CreateInstance(typeof(List<>).MakeGenericType(type)) as IList;
                            foreach (var message in messages)
                            {
                                object messageObject = null;

                                switch (subMessageTag.TransferType)
                                {
                                    case TransferType.String:
                                        // The as casts give null for an item whose element does
                                        // not match the sub tag's type, and such items are left
                                        // out by the null check below.
                                        messageObject = (message.Element as StringElement)?.Value;
                                        break;
                                    case TransferType.Integer:
                                        messageObject = (message.Element as IntegerElement)?.Value;
                                        break;
                                    case TransferType.Binary:
                                        messageObject = (message.Element as BufferElement)?.Value;
                                        break;
                                    case TransferType.Bool:
                                        messageObject = (message.Element as BoolElement)?.Value;
                                        break;
                                    case TransferType.DateTime:
                                        messageObject = (message.Element as DateTimeElement)?.Value;
                                        break;
                                    case TransferType.Double:
                                        messageObject = (message.Element as DoubleElement)?.Value;
                                        break;
                                    case TransferType.Float:
                                        messageObject = (message.Element as FloatElement)?.Value;
                                        break;
                                    case TransferType.Long:
                                        messageObject = (message.Element as LongElement)?.Value;
                                        break;
                                    case TransferType.Dictionary:
                                        // Dictionary items go through a public method named
                                        // Convert on the item type, which is called with no
                                        // target. For EchoRequest, that means its static Convert,
                                        // which returns null on a tag mismatch, so those items are
                                        // dropped.
                                        var methodInfo = type.GetMethod("Convert");
                                        if (methodInfo != null)
                                        {
                                            messageObject = methodInfo.Invoke(null, new object[] { message });
                                        }

                                        break;
                                }

                                if (messageObject != null)
                                {
                                    instancelist.Add(messageObject);
                                }
                            }

                            result = instancelist;
                        }

                        break;
                    case TransferType.Dictionary:
                        if (dictionaryMessage.HasTag(messageTag))
                        {
                            Message m = dictionaryMessage.GetMessage(messageTag);
                            // A nested message property must expose Convert; without it the
                            // conversion stops with InvalidOperationException naming the property
                            // type and tag.
                            var methodInfo = propertyType.GetMethod("Convert");
                            if (methodInfo != null)
                            {
                                result = (Message)methodInfo.Invoke(null, new object[] { m });
                            }
                            else
                            {
                                throw new InvalidOperationException(string.Format(" Message: {0} (Tag:{1} ) no found Convet method ", propertyType, messageTag));
                            }
                        }

                        break;
                }
            }

            return result;
        }
    }
}
