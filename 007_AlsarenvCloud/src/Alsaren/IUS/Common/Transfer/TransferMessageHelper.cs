/*
 * Builds a registry that maps message classes and their attributed properties to MessageTag
 * entries, then uses it to fill a DictionaryMessage's element from its property values.
 * Registration keeps only attributes whose tag enum type is in the caller's list. It registers a
 * Dictionary tag for each class and a tag for each property, with a transfer type chosen from the
 * property's CLR type. SetMessageProperties depends on that registration: it looks up the class
 * tag and each property tag, converts each value to an element, and recurses into nested messages
 * and message lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Transfer msg helper
    /// </summary>
    public static class TransferMessageHelper
    {
        /// <summary>
        /// Checked at the end of the scanning RegisterTags; any entry makes registration fail, with
        /// all collected names joined into the error message.
        /// </summary>
        private static List<string> repetitionRegisterMembers = new List<string>();

        /// <summary>
        /// 注册transfer Tag
        /// </summary>
        public static void RegisterTags(IEnumerable<Type> registerType)
        {
            // RegisterElapsedTime is set before the duplicate check, so it is updated even when
            // that check throws.
            var registerStopWatch = new Stopwatch();
            registerStopWatch.Start();
            try
            {
                Type[] assemblyTypes;
                try
                {
                    // Scans the assembly whose code called RegisterTags, not this helper's own
                    // assembly.
                    assemblyTypes = Assembly.GetCallingAssembly().GetTypes();
                }
                catch (ReflectionTypeLoadException loadException)
                {
                    // When some types fail to load, Types holds the loaded ones and nulls for the
                    // rest; the next filter drops the nulls.
                    assemblyTypes = loadException.Types;
                }
                // Keeps Message itself and every type assignable to it, abstract ones included;
                // types without a CustomMessageAttribute are skipped later.
                List<Type> types = assemblyTypes
                        .Where(t => t != null)
                        .Where(t => typeof(Message).IsAssignableFrom(t)).ToList();
                RegisterTags(registerType, types);
                registerStopWatch.Stop();
                RegisterElapsedTime = (int)registerStopWatch.ElapsedMilliseconds;
                if (repetitionRegisterMembers.Count > 0)
                {
                    string s = string.Join(" ,", repetitionRegisterMembers.ToArray());
                    throw new InvalidOperationException("Error: Register the same message members :" + s);
                }
            }
            catch (Exception ex1)
            {
                // Every failure, including the duplicate-member error above, surfaces as an
                // InvalidOperationException whose message is the inner exception's full text.
                throw new InvalidOperationException(string.Format("{0}", ex1));
            }
        }

        /// <summary>
        /// Milliseconds taken by the most recent scan and registration in the scanning overload.
        /// </summary>
        public static int RegisterElapsedTime { get; private set; }

        /// <summary>
        /// 用于记录messagetag和类型
        /// </summary>
        private static readonly Dictionary<Type, MessageTag> MessageTagWithTypeDict = new Dictionary<Type, MessageTag>();

        /// <summary>
        /// Walks each type that has at least one CustomMessageAttribute, inherited attributes
        /// included. For every such attribute whose TagEnum type appears in registerType, it
        /// registers the class tag and then the property tags. Example: a class marked with a tag
        /// from enum E is registered only when typeof(E) is in registerType.
        /// </summary>
        private static void RegisterTags(IEnumerable<Type> registerType, IEnumerable<Type> types)
        {
            foreach (var type in types)
            {
                object[] customAttributes = type.GetCustomAttributes(typeof(CustomMessageAttribute), true);
                if (customAttributes.Length == 0)
                {
                    continue;
                }

                foreach (object customAttribute in customAttributes)
                {
                    // The cast always succeeds, because GetCustomAttributes was already filtered
                    // to CustomMessageAttribute.
                    Type tagType = (customAttribute as CustomMessageAttribute)?.TagEnum.GetType();
                    if (!registerType.Contains(tagType))
                    {
                        continue;
                    }
                    // Reads only attributes declared on the type itself. A class whose matching
                    // attribute is only inherited therefore gets no class tag, yet its properties
                    // are still registered below.
                    MessageTag messagetag = GetMessageTagFromMemberInfo<CustomMessageAttribute>(type);
                    if (messagetag != null)
                    {
                        MessageTag.RegisterTag(messagetag);
                        // A type already mapped, for example by an earlier call, keeps its first
                        // tag in this dictionary.
                        if (!MessageTagWithTypeDict.ContainsKey(type))
                        {
                            MessageTagWithTypeDict.Add(type, messagetag);
                        }
                    }

                    // Public properties, including inherited and static ones.
                    PropertyInfo[] properties = type.GetProperties();
                    List<string> sameRegisterList = new List<string>();
                    foreach (PropertyInfo propertyInfo in properties)
                    {
                        RegisterTagbyPropertyInfo(propertyInfo, sameRegisterList);
                    }
                }
            }
        }

        /// <summary>
        /// Registers the same way as the scanning overload, but over caller-supplied types. It does
        /// no assembly scan, no timing, no duplicate check and no exception wrapping.
        /// </summary>
        public static void RegisterTagsByMessageType(IEnumerable<Type> registerType, IEnumerable<Type> messageTypes)
        {
            RegisterTags(registerType, messageTypes);
        }


        /// <summary>
        /// Registers a tag for each CustomMessageAttribute on the property, choosing the transfer
        /// type from the property's type. For list properties it also registers the item tag named
        /// by the attribute's SubTagId.
        /// </summary>
        private static void RegisterTagbyPropertyInfo(PropertyInfo propertyinfo, List<string> sameRegisterList)
        {
            // Attributes on a property of a message type that do not derive from
            // CustomMessageAttribute are skipped.
            IEnumerable<CustomMessageAttribute> attributes =
                propertyinfo.GetCustomAttributes().OfType<CustomMessageAttribute>();

            foreach (CustomMessageAttribute attribute in attributes)
            {
                Type propertyType = propertyinfo.PropertyType;
                // Tag ids are global: if any class or property already registered this id, nothing
                // is added here and the earlier tag stands.
                bool tagIdDuplicated = MessageTag.ContainTag(attribute.TagId);
                if (tagIdDuplicated)
                {
                }
                else
                {
                    MessageTag messageTag = GetOrdinaryMessageTagFromAttribute(attribute.TagId, attribute.TagDescription,
                        propertyType);
                    // Null when the property's type maps to no transfer type; such a property is
                    // left unregistered.
                    if (messageTag != null)
                    {
                        MessageTag.RegisterTag(messageTag);
                        // Example: a List<int> property marked MessageListMember(a, b) registers
                        // tag a as List, then tag b as Integer for the items. An array is not a
                        // generic type, so no item tag is registered for it.
                        if (messageTag.TransferType == TransferType.List && propertyType.IsGenericType)
                        {
                            RegisterMessageTagInList(propertyType,
                                attribute as MessageListMemberAttribute);
                        }
                        // Records the description of each newly registered property tag in the
                        // caller's list.
                        sameRegisterList.Add(messageTag?.Description);

                    }
                }
            }
        }

        private static void RegisterMessageTagInList(Type propertyType,
            MessageListMemberAttribute messagelistMemberAttribute)
        {
            try
            {
                int messageTagId = messagelistMemberAttribute.SubTagId;
                // An item tag that is already registered, for example one shared by two list
                // properties, is left as it is.
                if (MessageTag.ContainTag(messageTagId))
                {
                    return;
                }

                // Only the first generic argument is used as the item type; for List<T> that is T.
                Type[] genericTypes = propertyType.GetGenericArguments();
                if (genericTypes.Length != 0)
                {
                    string description = messagelistMemberAttribute.SubTagDescription;
                    Type itemType = genericTypes[0];
                    MessageTag messagetag = GetOrdinaryMessageTagFromAttribute(messageTagId, description,
                        itemType);
                    if (messagetag != null)
                    {
                        MessageTag.RegisterTag(messagetag);
                    }
                }
            }
            catch (Exception ex1)
            {
                throw new InvalidOperationException(string.Format("Register  Message List of tag failed {0}", ex1));
            }
        }

        /// <summary>
        /// 是否为字典为空的消息
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool IsDictionaryMessage(Message message)
        {
            // Example: a DictionaryMessage whose Element is a DictionaryElement with no entries
            // returns true. If Element is null or another element type, the null-conditional
            // yields null, null <= 0 is false, and the result is false.
            DictionaryMessage dictionaryMessage = message as DictionaryMessage;
            if (dictionaryMessage != null)
            {
                if ((dictionaryMessage.Element as DictionaryElement)?.Value.Count <= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 为message 设置 Tag and Element
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static Message SetMessageProperties(Message message)
        {
            // A null message returns null. A non-dictionary message, or one whose type has no
            // registered class tag, is returned unchanged.
            try
            {
                if (message == null)
                {
                    return null;
                }
                DictionaryMessage replyDictMsg = message as DictionaryMessage;
                if (replyDictMsg != null)
                {
                    MessageTag messageTag = GetMessageTagByType(message.GetType());
                    if (messageTag != null)
                    {
                        // An existing Element is kept, so entries already in it are preserved;
                        // otherwise an empty DictionaryElement is used.
                        message.SetTagAndElement(messageTag, message.Element ?? new DictionaryElement());
                        DictionaryElement messageElement = (DictionaryElement)replyDictMsg.Element;
                        PropertyInfo[] properties = message.GetType().GetProperties();
                        foreach (PropertyInfo propertyInfo in properties)
                        {
                            IEnumerable<CustomMessageAttribute> attributes =
                                propertyInfo.GetCustomAttributes().OfType<CustomMessageAttribute>();
                            foreach (CustomMessageAttribute attribute in attributes)
                            {
                                // Every attributed property must have a registered tag; a missing
                                // one throws instead of being skipped.
                                MessageTag messagetag = MessageTag.GetRegisteredTag(attribute.TagId);
                                if (messagetag == null)
                                {
                                    throw new InvalidOperationException(string.Format("Get tag no found tag:  {0}：{1}, property:{2}",
                                        attribute.TagDescription, attribute.TagId, propertyInfo.Name));
                                }
                                // An entry with the same tag id that is already present wins.
                                // Running this twice therefore adds no duplicates, and values
                                // placed directly on the element are not overwritten from
                                // properties.
                                MessageTag target = messageElement.Value.Keys.FirstOrDefault(v => v.Id == messagetag.Id);
                                if (target != null)
                                {
                                    continue;
                                }
                                TransferType transferType = messagetag.TransferType;
                                object objectValue = propertyInfo.GetValue(message, null);
                                // Null means either a Dictionary or List tag, which the converter
                                // does not handle, or a null value for a numeric, bool or DateTime
                                // tag, which leaves the property out.
                                IElement element = GetElementByOrdinaryTransferType(transferType, objectValue);
                                if (element == null)
                                {
                                    switch (transferType)
                                    {
                                        case TransferType.Dictionary:
                                            Message innerMessage = objectValue as Message;
                                            if (innerMessage != null)
                                            {
                                                // The nested message is filled recursively before it
                                                // is added; a null nested property adds nothing.
                                                Message newElement = SetMessageProperties(innerMessage);
                                                replyDictMsg.AddMessage(newElement);
                                            }
                                            break;
                                        case TransferType.List:
                                            ListElement childListElement = new ListElement();
                                            // Stays 0 when the attribute is a plain
                                            // MessageMemberAttribute, so the item tag lookup below
                                            // then uses id 0.
                                            int subTagId = 0;
                                            MessageListMemberAttribute messagelistmemberAttribute =
                                                attribute as MessageListMemberAttribute;
                                            if (messagelistmemberAttribute != null)
                                            {
                                                subTagId = messagelistmemberAttribute.SubTagId;
                                            }
                                            MessageTag listTag = MessageTag.GetRegisteredTag(subTagId);
                                            if (listTag == null)
                                            {
                                                throw new InvalidOperationException(string.Format(" {0} (Tag:{1} ) no found list sub message tag ",
                                                    message.GetType(), messageTag));
                                            }
                                            // A collection of messages is processed item by item,
                                            // recursively. Any other enumerable has each item
                                            // converted with the item tag's transfer type; for
                                            // example, List<int> {1, 2} gives two Integer
                                            // elements.
                                            IEnumerable<Message> tempMessageList = objectValue as IEnumerable<Message>;
                                            if (tempMessageList != null)
                                            {
                                                foreach (Message msg in tempMessageList)
                                                {
                                                    Message result = SetMessageProperties(msg);
                                                    childListElement.AddMessage(result);
                                                }
                                            }
                                            else
                                            {
                                                IEnumerable listvalue = objectValue as IEnumerable;
                                                if (listvalue != null)
                                                {
                                                    foreach (object value in listvalue)
                                                    {
                                                        IElement listelement = GetElementByOrdinaryTransferType(
                                                        listTag.TransferType, value);
                                                        childListElement.AddMessage(listTag, listelement);
                                                    }
                                                }
                                            }
                                            // A null list value still yields an empty ListElement,
                                            // and that empty element is added.
                                            element = childListElement;
                                            break;
                                    }
                                }

                                if (element != null)
                                {
                                    replyDictMsg.AddMessage(messagetag, element);
                                }
                            }
                        }
                    }

                }
                return message;
            }
            catch (Exception ex1)
            {
                // Recursive calls wrap failures again, so an inner error appears inside several
                // layers of this message.
                throw new InvalidOperationException(string.Format("Set Properties for Message error : {0}", ex1));
            }
        }

        /// <summary>
        /// 根据TransferType获取Element
        /// </summary>
        /// <param name="transferType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static IElement GetElementByOrdinaryTransferType(TransferType transferType, object value)
        {
            // Returns null for Dictionary and List tags, which the caller builds itself.
            IElement element = null;
            switch (transferType)
            {
                case TransferType.String:
                    // A null or empty value becomes an empty string element rather than being
                    // omitted, unlike the numeric cases.
                    string str = string.Empty;
                    if (!(string.IsNullOrEmpty(value?.ToString())))
                    {
                        str = value.ToString();
                    }
                    element = new StringElement(str);
                    break;
                case TransferType.Integer:
                    if (value == null)
                    {
                        return null;
                    }
                    // Convert.ToInt32 also accepts shorts and enums, giving their numeric value,
                    // and throws OverflowException for values outside the int range.
                    int intValue = Convert.ToInt32(value);
                    element = new IntegerElement(intValue);
                    break;
                case TransferType.Bool:
                    if (value == null)
                    {
                        return null;
                    }
                    bool boolvalue = Convert.ToBoolean(value);
                    element = new BoolElement(boolvalue);
                    break;
                case TransferType.DateTime:
                    if (value == null)
                    {
                        return null;
                    }
                    DateTime dt = Convert.ToDateTime(value);
                    element = new DateTimeElement(dt);
                    break;
                case TransferType.Float:
                    if (value == null)
                    {
                        return null;
                    }
                    float fValue = Convert.ToSingle(value);
                    element = new FloatElement(fValue);
                    break;
                case TransferType.Binary:
                    if (value == null)
                    {
                        // Null becomes an empty buffer; a value that is neither byte[] nor IBuffer
                        // leaves element null.
                        value = new byte[0];
                    }
                    if (value is byte[])
                    {
                        element = new BufferElement(new ByteBuffer(value as byte[]));
                    }
                    else if (value is IBuffer)
                    {
                        IBuffer bufferValue = value as IBuffer;
                        element = new BufferElement(bufferValue);
                    }
                    break;
                case TransferType.Long:
                    if (value == null)
                    {
                        return null;
                    }
                    long lvalue = Convert.ToInt64(value);
                    element = new LongElement(lvalue);
                    break;
                case TransferType.Double:
                    if (value == null)
                    {
                        return null;
                    }
                    double d = Convert.ToDouble(value);
                    element = new DoubleElement(d);
                    break;
            }
            return element;
        }

        /// <summary>
        /// 根据type获取Tag
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static MessageTag GetMessageTagByType(Type type)
        {
            // Returns null for types that never received a class tag during registration.
            MessageTagWithTypeDict.TryGetValue(type, out var tag);
            return tag;
        }

        /// <summary>
        /// 从msgtype中获取messageTag
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static MessageTag GetMessageTagFromMemberInfo<T>(Type type) where T : CustomMessageAttribute
        {
            MemberInfo memberInfo = type;
            // With inherit set to false, only attributes declared on this type count. Only the
            // first one found is used, and its tag always gets the Dictionary transfer type.
            object[] customAttributes = memberInfo.GetCustomAttributes(typeof(T), false);
            if (customAttributes.Length != 0)
            {
                T messageAttribute = customAttributes[0] as T;
                if (messageAttribute != null)
                {
                    MessageTag messageTag = new MessageTag(messageAttribute.TagId, messageAttribute.TagDescription,
                        TransferType.Dictionary);
                    return messageTag;
                }
            }
            return null;
        }

        private static MessageTag GetOrdinaryMessageTagFromAttribute(int messageTagId, string description, Type propertyType)
        {
            MessageTag messageTag = null;
            // The checks run in order; string and byte[] both implement IEnumerable, so they must
            // match here before the final List check.
            if (propertyType == typeof(string))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.String);
            }
            else if (propertyType == typeof(int) || propertyType == typeof(int?) ||propertyType ==typeof(short) || propertyType == typeof(short?)|| propertyType.BaseType == typeof(Enum))
            {
                // Enum types map to Integer, as do int and short, nullable or not.
                messageTag = new MessageTag(messageTagId, description, TransferType.Integer);
            }
            else if (propertyType == typeof(long) || propertyType == typeof(long?))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.Long);
            }
            else if (propertyType == typeof(double) || propertyType == typeof(double?))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.Double);
            }
            else if (propertyType == typeof(bool) || propertyType == typeof(bool?))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.Bool);
            }
            else if (propertyType == typeof(IBuffer) || propertyType == typeof(Byte[]))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.Binary);
            }
            else if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.DateTime);
            }
            else if (propertyType == typeof(float) || propertyType == typeof(float?))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.Float);
            }
            else if (propertyType.BaseType == typeof(DictionaryMessage))
            {
                // Matches only when DictionaryMessage is the direct base class; a class deriving
                // from a subclass of it does not match.
                messageTag = new MessageTag(messageTagId, description, TransferType.Dictionary);
            }
            else if (propertyType.GetInterfaces().Contains(typeof(System.Collections.IEnumerable)))
            {
                // Any other enumerable, such as List<T> or an array of a non-byte type, maps to
                // List; a type matching nothing gives null.
                messageTag = new MessageTag(messageTagId, description, TransferType.List);
            }
            return messageTag;
        }
    }

}
