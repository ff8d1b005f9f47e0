/*
 * Wraps a DictionaryElement so that one message can hold child messages keyed by MessageTag, and
 * copies those children onto typed properties of derived message classes. Lookups go through
 * HasTag, GetMessage and GetElement, which throw InvalidOperationException when a tag is missing
 * or an element has the wrong type. ConvertToMessage first checks that the source tag Id matches
 * the tag registered for the target type. It then takes a message of that type from MessagePool,
 * gives it the source tag and element, and fills each attributed public property through
 * GetMessagePropertyValue. Disposal swaps in an empty DictionaryElement before the base class
 * disposes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// 字典訊息
    /// </summary>
    public class DictionaryMessage : Message
    {
        /// <summary>
        /// 字典訊息
        /// </summary>
        public DictionaryMessage(MessageTag tag) : base(tag, new DictionaryElement())
        {
        }
        /// <summary>
        /// 字典訊息
        /// </summary>
        public DictionaryMessage(Message message) : base(message)
        {
        }
        /// <summary>
        /// The finalizer passes false, so the override below still resets the element, but only if
        /// the message was not disposed already.
        /// </summary>
        ~DictionaryMessage()
        {
            Dispose(false);
        }
        /// <summary>
        /// 字典訊息
        /// </summary>
        protected DictionaryMessage()
        {
            // The tag comes from the type-to-tag mapping, so a derived class built without
            // arguments gets its registered tag and an empty dictionary.
            MessageTag associativeTag = TransferMessageHelper.GetMessageTagByType(GetType());
            SetTagAndElement(associativeTag, new DictionaryElement());
        }
        /// <summary>
        /// 增加訊息元素 
        /// </summary>
        /// <param name="message"></param>
        public void AddMessage(Message message)
        {
            ((DictionaryElement)Element).AddMessage(message);
        }
        /// <summary>
        /// 增加訊息元素
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="element"></param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            ((DictionaryElement)Element).AddMessage(tag, element);
        }
        /// <summary>
        /// 確認是否包含指定標籤
        /// </summary>
        public bool HasTag(MessageTag tag)
        {
            // Only checks for the key; it does not check what kind of element is stored under it.
            return ((DictionaryElement)Element).Value.ContainsKey(tag);
        }
        /// <summary>
        /// 取得指定標籤元素
        /// </summary>
        public Message GetMessage(MessageTag tag)
        {
            DictionaryElement dictionaryElement = (DictionaryElement)Element;
            if (dictionaryElement.Value.ContainsKey(tag))
                return dictionaryElement.Value[tag];

            // A missing tag is an error here, unlike ListMessage, which returns an empty result.
            throw new InvalidOperationException($"Tag:{tag} does not exist.");
        }
        /// <summary>
        /// 取得指定標籤元素
        /// </summary>
        public T GetElement<T>(MessageTag tag) where T : IElement
        {
            DictionaryElement dictionaryElement = (DictionaryElement)Element;
            if (dictionaryElement.Value.ContainsKey(tag))
            {
                // Each dictionary value is a whole Message, and its Element is what gets
                // type-checked against T.
                IElement element = dictionaryElement.Value[tag].Element;
                if (element is T)
                    return (T)element;

                // A stored element of another type throws instead of returning default, so callers
                // learn about a schema mismatch at once.
                throw new InvalidOperationException($"ElementType:{element.GetType()} should be {typeof(T)}.");
            }

            throw new InvalidOperationException($"Tag:{tag} does not exist.");
        }
        /// <summary>
        /// 釋放衍生類別使用之資源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (IsDisposed == false)
            {
                // On the first dispose the dictionary is replaced by an empty one, so entries
                // added before are no longer reachable through this message. Later calls skip the
                // reset.
                SetTagAndElement(Tag, new DictionaryElement());
            }
            // The base dispose runs on every call, whatever the IsDisposed state.
            base.Dispose(disposing);
        }
        /// <summary>
        /// 轉化成訊息
        /// </summary>
        protected static T ConvertToMessage<T>(Message message) where T : DictionaryMessage
        {
            Type type = typeof(T);
            MessageTag tag = TransferMessageHelper.GetMessageTagByType(type);
            // Returns null when T has no registered tag, or when the source message carries a
            // different tag Id; a mismatch is not an exception.
            if (tag == null || tag.Id != message.Tag.Id)
                return null;

            // A null result from the pool also makes the method return null.
            DictionaryMessage dictionaryMessage = (DictionaryMessage)MessagePool.GetMessage<T>();
            if (dictionaryMessage != null)
            {
                // When the source element is null, the lifted comparison on the null count is
                // false, so SetMessageProperties runs only for a non-null but empty dictionary.
                if (((DictionaryElement)message.Element)?.Value.Count <= 0)
                    TransferMessageHelper.SetMessageProperties(message, false);

                // The pooled message takes the source's tag and element, so the property reads
                // below see the source's entries.
                dictionaryMessage.SetTagAndElement(message.Tag, message.Element);

                // 轉換成Message
                foreach (PropertyInfo customMessageProperty in type.GetProperties())
                {
                    // Each attribute on each public property is cast to CustomMessageAttribute,
                    // and one property may be filled once per attribute.
                    foreach (CustomMessageAttribute customMessageAttribute in customMessageProperty.GetCustomAttributes().Cast<CustomMessageAttribute>())
                    {
                        // A null result leaves the property's current value untouched, for example
                        // when the tag is absent.
                        object value = GetMessagePropertyValue(dictionaryMessage, customMessageAttribute, customMessageProperty);

                        // 建立值
                        if (value != null)
                            customMessageProperty.SetValue(dictionaryMessage, value, null);
                    }
                }

                return dictionaryMessage as T;
            }

            return null;
        }
        /// <summary>
        /// 取得UI訊息屬性值
        /// </summary>
        private static object GetMessagePropertyValue(DictionaryMessage dictionaryMessage, CustomMessageAttribute customMessageAttribute, PropertyInfo property)
        {
            // The property's tag is found by the attribute's TagId, and that tag's TransferType
            // decides which element type is expected.
            MessageTag tag = MessageTag.GetRegisteredTag(customMessageAttribute.TagId);
            TransferType transferType = tag.TransferType;
            Type type = property.PropertyType;
            object value = null;

            // An absent tag gives null, so the caller skips the property.
            if (dictionaryMessage.HasTag(tag))
            {
                switch (transferType)
                {
                    case TransferType.String:
                        value = dictionaryMessage.GetElement<StringElement>(tag).Value;
                        // A stored null string comes back as an empty string, so string properties
                        // are never reset to null from a present tag.
                        if (value == null)
                            value = string.Empty;
                        break;
                    case TransferType.Integer:
                        value = dictionaryMessage.GetElement<IntegerElement>(tag).Value;
                        break;
                    case TransferType.Binary:
                        IBuffer buffer = dictionaryMessage.GetElement<BufferElement>(tag).Value;
                        // A byte[] property gets the buffer's bytes; any other property type
                        // receives the IBuffer itself.
                        if (type == typeof(byte[]))
                            value = buffer?.GetBytes();
                        else
                            value = buffer;
                        break;
                    case TransferType.Bool:
                        value = dictionaryMessage.GetElement<BoolElement>(tag).Value;
                        break;
                    case TransferType.Float:
                        value = dictionaryMessage.GetElement<FloatElement>(tag).Value;
                        break;
                    case TransferType.DateTime:
                        value = dictionaryMessage.GetElement<DateTimeElement>(tag).Value;
                        break;
                    case TransferType.Long:
                        value = dictionaryMessage.GetElement<LongElement>(tag).Value;
                        break;
                    case TransferType.Double:
                        value = dictionaryMessage.GetElement<DoubleElement>(tag).Value;
                        break;
                    case TransferType.Id:
                        value = dictionaryMessage.GetElement<IdElement>(tag).Value;
                        break;
                    case TransferType.List:
                        // The child messages are copied into a new list before they are converted.
                        List<Message> listElement = dictionaryMessage.GetElement<ListElement>(tag).Value.ToList();
                        // Only generic property types such as List<int> are filled. A non-generic
                        // property type leaves the value null.
                        if (type.IsGenericType)
                        {
                            Type[] genericTypes = type.GetGenericArguments();
                            if (genericTypes.Length > 0)
                            {
                                // Without a MessageListMemberAttribute the sub tag Id stays 0, and
                                // the item conversion follows whatever tag is registered as 0.
                                int subTagId = 0;
                                MessageListMemberAttribute listMemberAttribute = customMessageAttribute as MessageListMemberAttribute;
                                if (listMemberAttribute != null)
                                    subTagId = listMemberAttribute.SubTagId;
                                MessageTag subTag = MessageTag.GetRegisteredTag(subTagId);

                                Type unitType = genericTypes[0];
                                // A new List<unitType> is built by reflection, so the result
                                // matches the property's element type.
                                IList unitValue = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(unitType));
                                foreach (var message in listElement)
                                {
                                    object unit = null;
                                    switch (subTag.TransferType)
                                    {
                                        case TransferType.String:
                                            // The as casts give null for an item whose element is
                                            // of another type, and such items are dropped rather
                                            // than raising an error.
                                            unit = (message.Element as StringElement)?.Value;
                                            break;
                                        case TransferType.Integer:
                                            unit = (message.Element as IntegerElement)?.Value;
                                            break;
                                        case TransferType.Binary:
                                            unit = (message.Element as BufferElement)?.Value;
                                            break;
                                        case TransferType.Bool:
                                            unit = (message.Element as BoolElement)?.Value;
                                            break;
                                        case TransferType.DateTime:
                                            unit = (message.Element as DateTimeElement)?.Value;
                                            break;
                                        case TransferType.Double:
                                            unit = (message.Element as DoubleElement)?.Value;
                                            break;
                                        case TransferType.Float:
                                            unit = (message.Element as FloatElement)?.Value;
                                            break;
                                        case TransferType.Long:
                                            unit = (message.Element as LongElement)?.Value;
                                            break;
                                        case TransferType.Id:
                                            unit = (message.Element as IdElement)?.Value;
                                            break;
                                        case TransferType.Dictionary:
                                            // Dictionary items are converted by the unit type's
                                            // public method named Convert, called with no target
                                            // and so treated as static. If there is no such
                                            // method, unit stays null and the item is skipped.
                                            MethodInfo method = unitType.GetMethod("Convert");
                                            if (method != null)
                                                unit = method.Invoke(null, new object[] { message });
                                            break;
                                    }

                                    // Example: three Integer items, one of which holds a
                                    // StringElement, give a list of two values.
                                    if (unit != null)
                                        unitValue.Add(unit);
                                }
                                value = unitValue;
                            }
                        }
                        break;
                    case TransferType.Dictionary:
                        if (dictionaryMessage.HasTag(tag))
                        {
                            Message dictionaryElement = dictionaryMessage.GetMessage(tag);
                            // Nested dictionary properties need a Convert method on the property
                            // type, which is called the same way as for list items.
                            MethodInfo method = type.GetMethod("Convert");
                            if (method != null)
                                value = (Message)method.Invoke(null, new object[] { dictionaryElement });
                            else
                                throw new InvalidOperationException($" Message: {type} (Tag:{tag} ) no found Convet method ");
                        }
                        break;
                }
            }
            return value;
        }
    }
}
