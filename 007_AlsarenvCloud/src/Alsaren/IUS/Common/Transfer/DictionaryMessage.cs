/*
 * Wraps a message whose element is a DictionaryElement, so sub-messages can be stored, tested and
 * read by tag, and maps those entries onto attribute-marked properties of derived classes. Derived
 * types either build their content through AddMessage or are filled by ConvertToMessage.
 * ConvertToMessage takes an instance from MessagePool, points it at an incoming message's tag and
 * element, and sets each property marked with CustomMessageAttribute from the matching entry via
 * GetMessagePropertyValue. Typed lookups go through GetElement, which throws when a tag is missing
 * or its element has another type. Dispose swaps in an empty dictionary before the base class
 * hands the instance back to the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// 字典消息，为了方便使用， 可通过继承该类并在该类上设置SerializableMessageAttribute特性。
    /// 然后在属性上设置CustomMessageAttribute特性可以很方便的封装。
    /// SerializableMessageAttribute表示可序列化的消息类型
    /// CustomMessageAttribute表示该属性为字典类型的成员属性
    /// </summary>
    public class DictionaryMessage : Message
    {
        /// <summary>
        /// DictionaryMessage
        /// </summary>
        /// <param name="tag"></param>
        public DictionaryMessage(MessageTag tag)
            : base(tag, new DictionaryElement())
        {
        }

        /// <summary>
        /// 构建message消息loop
        /// </summary>
        /// <param name="message"></param>
        public DictionaryMessage(Message message)
            : base(message)
        {
        }

        /// <summary>
        /// ~DictionaryMessage
        /// </summary>
        ~DictionaryMessage()
        {
            // The finalizer runs the same reset-and-recover path as Dispose, with disposing false;
            // if Dispose already ran, IsDisposed makes both steps do nothing.
            Dispose(false);
        }

        /// <summary>
        /// DictionaryMessage
        /// 用于支持通过食用SerializableMessageAttribute特性便捷的构造消息体
        /// </summary>
        protected DictionaryMessage()
        {
            // Parameterless construction for derived types: the tag comes from the concrete
            // runtime type via TransferMessageHelper, so a subclass passes no tag, and the element
            // always starts as an empty dictionary.
            var tag = TransferMessageHelper.GetMessageTagByType(GetType());
            SetTagAndElement(tag, new DictionaryElement());
        }

        /// <summary>
        /// HasTag
        /// </summary>
        /// <param name="tag">Tag</param>
        /// <returns>bool</returns>
        public bool HasTag(MessageTag tag)
        {
            // Lookup uses MessageTag equality, which compares Id and TransferType, so a different
            // MessageTag instance with the same pair still matches.
            var dictionaryElement = (DictionaryElement)Element;
            return dictionaryElement.Value.ContainsKey(tag);
        }

        /// <summary>
        /// 添加消息元素
        /// </summary>
        /// <param name="message">消息</param>
        public void AddMessage(Message message)
        {
            var dictionaryElement = (DictionaryElement)Element;
            // Throws ArgumentException when an entry with an equal tag already exists, because
            // DictionaryElement.AddMessage does not overwrite.
            dictionaryElement.AddMessage(message);
        }

        /// <summary>
        /// 添加消息
        /// </summary>
        /// <param name="tag">标签</param>
        /// <param name="element">消息元素</param>
        public void AddMessage(MessageTag tag, IElement element)
        {
            var dictionaryElement = (DictionaryElement)Element;
            // The pair is wrapped in a new Message, which throws if the tag's and the element's
            // transfer types differ, and is then added under that tag.
            dictionaryElement.AddMessage(tag, element);
        }

        /// <summary>
        /// 获取Message
        /// </summary>
        /// <param name="tag">标签</param>
        public Message GetMessage(MessageTag tag)
        {
            var dictionaryElement = (DictionaryElement)Element;
            if (dictionaryElement.Value.ContainsKey(tag))
            {
                // Returns the stored sub-message itself, not a copy, so changes to it show up in
                // this message.
                return dictionaryElement.Value[tag];
            }

            // A missing tag is an error here; callers that treat a tag as optional check HasTag
            // first, as GetMessagePropertyValue does.
            throw new InvalidOperationException(string.Format("Tag:{0} does not exist.", tag));
        }

        /// <summary>
        /// 获取消息中的Element
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="tag">标签</param>
        public T GetElement<T>(MessageTag tag) where T : IElement
        {
            var dictionaryElement = (DictionaryElement)Element;
            if (dictionaryElement.Value.ContainsKey(tag))
            {
                var element = dictionaryElement.Value[tag].Element;
                // Two failures are told apart: a missing tag, and an entry whose element is not a
                // T. For example, asking for IntegerElement where a StringElement was stored gives
                // the type-mismatch message.
                if (element is T)
                {
                    return (T)element;
                }

                throw new InvalidOperationException(string.Format("ElementType:{0} should be {1}.", element.GetType(), typeof(T)));
            }

            throw new InvalidOperationException(string.Format("Tag:{0} does not exist.", tag));
        }

        /// <summary>
        /// resolves to free or reset unmanaged resources
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                // The reset happens only on the first dispose and before base.Dispose, because the
                // base call sets IsDisposed. The tag is kept, but the old element is dropped, so
                // the instance no longer refers to the entries of the message it was converted
                // from.
                SetTagAndElement(Tag, new DictionaryElement());
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 将消息转化为dictionaryMessage
        /// </summary>
        /// <typeparam name="T">DictionaryMessage</typeparam>
        /// <param name="message">message</param>
        protected static T ConvertToMessage<T>(Message message) where T : DictionaryMessage
        {
            var dictionaryMessage = (DictionaryMessage)null;
            var type = typeof(T);
            // The tag is looked up from the type T, not from the incoming message.
            var tag = TransferMessageHelper.GetMessageTagByType(type);

            // When T has no tag, or its Id differs from the incoming message's Id, the result is
            // null rather than an exception.
            if (tag == null || tag.Id != message.Tag.Id)
            {
                return default(T);
            }

            // The instance comes from MessagePool rather than a constructor; if the pool yields
            // nothing, the method also returns null.
            dictionaryMessage = (DictionaryMessage)MessagePool.GetMessage<T>();
            if (dictionaryMessage != null)
            {
                // When the source dictionary has no entries, the source message is first passed to
                // TransferMessageHelper.SetMessageProperties. A null Element makes the comparison
                // false and skips this step, while an element of another type fails the cast.
                if (((DictionaryElement)message.Element)?.Value.Count <= 0)
                {
                    TransferMessageHelper.SetMessageProperties(message);
                }

                // The pooled instance takes the source's tag and element objects themselves, so
                // both messages share one dictionary from here on.
                dictionaryMessage.SetTagAndElement(message.Tag, message.Element);
                // Only public properties are scanned. A property may carry several
                // CustomMessageAttribute instances, and each is read in turn.
                PropertyInfo[] propertyInfos = type.GetProperties();
                foreach (var propertyInfo in propertyInfos)
                {
                    var customMessageAttributes = propertyInfo.GetCustomAttributes()
                        .OfType<CustomMessageAttribute>();
                    foreach (var customMessageAttribute in customMessageAttributes)
                    {
                        var propertyValue = GetMessagePropertyValue(dictionaryMessage, customMessageAttribute,
                            propertyInfo);
                        // A null result, such as an absent tag or a non-generic list property,
                        // leaves the property at its current value instead of overwriting it.
                        if (propertyValue != null)
                        {
                            propertyInfo.SetValue(dictionaryMessage, propertyValue, null);
                        }
                    }
                }

                return dictionaryMessage as T;
            }

            return default(T);
        }

        /// <summary>
        /// 获取消息中的属性值
        /// </summary>
        /// <param name="dictionaryMessage">字典消息</param>
        /// <param name="customMessageAttribute">CustomMessageAttribute特性</param>
        /// <param name="property">反射获取的属性实体</param>
        private static object GetMessagePropertyValue(DictionaryMessage dictionaryMessage, CustomMessageAttribute customMessageAttribute, PropertyInfo property)
        {
            // The attribute's TagId selects a registered tag, and that tag's TransferType, not the
            // property's type, decides which element type is read.
            var tag = MessageTag.GetRegisteredTag(customMessageAttribute.TagId);
            var transferType = tag.TransferType;
            var propertyType = property.PropertyType;
            object value = null;

            // An absent tag returns null, so the caller leaves the property unchanged.
            if (dictionaryMessage.HasTag(tag))
            {
                switch (transferType)
                {
                    case TransferType.String:
                        var stringResult = dictionaryMessage.GetElement<StringElement>(tag).Value;
                        value = stringResult;
                        // A null string becomes an empty string, so a present string tag always
                        // overwrites the property.
                        if (value == null)
                        {
                            value = string.Empty;
                        }

                        break;
                    case TransferType.Integer:
                        var intResult = dictionaryMessage.GetElement<IntegerElement>(tag).Value;
                        value = intResult;
                        break;
                    case TransferType.Binary:
                        var bufferResult = dictionaryMessage.GetElement<BufferElement>(tag).Value;
                        // Binary data is handed over as a byte array when the property is byte[],
                        // and as the IBuffer itself otherwise; a null buffer gives null.
                        if (propertyType == typeof(byte[]))
                        {
                            value = bufferResult?.GetBytes();
                        }
                        else
                        {
                            value = bufferResult;
                        }

                        break;
                    case TransferType.Bool:
                        var blResult = dictionaryMessage.GetElement<BoolElement>(tag).Value;
                        value = blResult;
                        break;
                    case TransferType.Float:
                        var flResult = dictionaryMessage.GetElement<FloatElement>(tag).Value;
                        value = flResult;
                        break;
                    case TransferType.DateTime:
                        var dtResult = dictionaryMessage.GetElement<DateTimeElement>(tag).Value;
                        value = dtResult;
                        break;
                    case TransferType.Long:
                        var lngResult = dictionaryMessage.GetElement<LongElement>(tag).Value;
                        value = lngResult;
                        break;
                    case TransferType.Double:
                        var dblResult = dictionaryMessage.GetElement<DoubleElement>(tag).Value;
                        value = dblResult;
                        break;
                    case TransferType.List:
                        // The list entries are copied to a new List. Only generic property types
                        // are filled; for a non-generic one, value stays null.
                        var listMessages = dictionaryMessage.GetElement<ListElement>(tag).Value.ToList();
                        if (propertyType.IsGenericType)
                        {
                            Type[] genericTypes = propertyType.GetGenericArguments();
                            if (genericTypes.Length > 0)
                            {
                                // The item type comes from SubTagId when the attribute is a
                                // MessageListMemberAttribute; otherwise tag id 0 is looked up.
                                var subTagId = 0;
                                var attribute = customMessageAttribute as MessageListMemberAttribute;
                                if (attribute != null)
                                {
                                    subTagId = attribute.SubTagId;
                                }

                                var subTag = MessageTag.GetRegisteredTag(subTagId);
                                var genericType = genericTypes[0];
                                // A List<> of the property's first generic argument is built by
                                // reflection and filled item by item. For example, a property
                                // typed List<int> gets a List<int>.
                                var generictListType = typeof(List<>).MakeGenericType(genericType);

                                // ReSharper disable once PossibleNullReferenceException
                                var resultList = (System.Collections.IList)Activator.CreateInstance(generictListType);
                                foreach (var item in listMessages)
                                {
                                    object addItem = null;
                                    // Each item's element is cast with as, so an item whose
                                    // element type does not match the sub-tag yields null and is
                                    // dropped; value types arrive boxed from the nullable result.
                                    switch (subTag.TransferType)
                                    {
                                        case TransferType.String:
                                            addItem = (item.Element as StringElement)?.Value;
                                            break;
                                        case TransferType.Integer:
                                            addItem = (item.Element as IntegerElement)?.Value;
                                            break;
                                        case TransferType.Binary:
                                            addItem = (item.Element as BufferElement)?.Value;
                                            break;
                                        case TransferType.Bool:
                                            addItem = (item.Element as BoolElement)?.Value;
                                            break;
                                        case TransferType.DateTime:
                                            addItem = (item.Element as DateTimeElement)?.Value;
                                            break;
                                        case TransferType.Double:
                                            addItem = (item.Element as DoubleElement)?.Value;
                                            break;
                                        case TransferType.Float:
                                            addItem = (item.Element as FloatElement)?.Value;
                                            break;
                                        case TransferType.Long:
                                            addItem = (item.Element as LongElement)?.Value;
                                            break;
                                        case TransferType.Dictionary:
                                            // Dictionary items become objects through a public
                                            // static Convert method on the item type, called with
                                            // the item message; without such a method, every item
                                            // is dropped.
                                            var convertmethod = genericType.GetMethod("Convert");
                                            if (convertmethod != null)
                                            {
                                                addItem = convertmethod.Invoke(null, new object[] { item });
                                            }

                                            break;
                                    }

                                    if (addItem != null)
                                    {
                                        resultList.Add(addItem);
                                    }
                                }

                                // An empty source list still yields an empty list rather than
                                // null, so the property is overwritten with it.
                                value = resultList;
                            }
                        }

                        break;
                    case TransferType.Dictionary:
                        if (dictionaryMessage.HasTag(tag))
                        {
                            var result = dictionaryMessage.GetMessage(tag);
                            // A nested dictionary entry needs a public static Convert method on
                            // the property type. Its result is assigned, and if the method is
                            // absent, InvalidOperationException is thrown instead of the property
                            // being skipped.
                            var method = propertyType.GetMethod("Convert");
                            if (method != null)
                            {
                                var convertedMessage = (Message)method.Invoke(null, new object[] { result });
                                value = convertedMessage;
                            }
                            else
                            {
                                throw new InvalidOperationException($" Message: {propertyType} (Tag:{tag} ) no found Convet method ");
                            }
                        }

                        break;
                }
            }

            // Value stays null for any TransferType without a case above, such as Empty.
            return value;
        }
    }
}
