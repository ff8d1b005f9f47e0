/*
 * Keeps a registry from message classes to their MessageTag and moves values between those
 * classes' properties and tagged elements. RegisterTags looks at Message subclasses whose
 * CustomMessageAttribute tag has a type in the allowed set. It registers a Dictionary tag for the
 * class and one tag per attributed property, inferring the TransferType from the property type,
 * plus a sub tag for list items. SetMessageProperties then writes a message's attributed property
 * values into its DictionaryElement, recursing into nested messages and lists, and
 * DictionaryMessage.ConvertToMessage reads them back. Both conversions look tags up in the
 * registry, so registration must run first.
 */
namespace Alsaren.IUS.Common.Transfer
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using Alsaren.IUS.Common.IO;


    /// <summary>
    ///   传输消息功能类.
    /// </summary>
    public static class TransferMessageHelper
    {
        /// <summary> 
        /// Register of transfer cost of time. 
        /// </summary>
        public static int RegisterElapsedTime { get; private set; }

        /// <summary>
        /// 需要注册的tag类型
        /// </summary>
        private static List<string> repetitionRegisterMembers = new List<string>();

        /// <summary>
        ///   消息字典内部字典.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, MessageTag> MessageTagWithTypeDict = new System.Collections.Concurrent.ConcurrentDictionary<Type, MessageTag>();

        /// <summary>
        /// This scans the calling assembly, times the scan into RegisterElapsedTime and rethrows
        /// every failure as InvalidOperationException.
        /// </summary>
        public static void RegisterTags(IEnumerable<Type> registerType)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            try
            {
                Type[] types;
                try
                {
                    // GetCallingAssembly is the assembly whose code called this method. When some
                    // types fail to load, the partial array from the exception is used instead,
                    // and its null slots are filtered out below.
                    types = System.Reflection.Assembly.GetCallingAssembly().GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }

                var messageTypes =
                    from t in types
                    where t != null
                          && typeof(Message).IsAssignableFrom(t)
                    select t;
                var messageList = messageTypes.ToList();
                RegisterTags(registerType, messageList);

                watch.Stop();

                // The time is stored before the duplicate check, so it is set even when that check
                // throws.
                RegisterElapsedTime = (int)watch.ElapsedMilliseconds;

                // A non-empty duplicate list raises an error naming the members joined by " ,".
                // Like any failure in this block, it is caught below and wrapped again.
                if(repetitionRegisterMembers.Count>0)
                {
                    string members = string.Join(" ,", repetitionRegisterMembers.ToArray());
                    throw new InvalidOperationException("Error: Register the same message members :" + members);
                }
            }
            catch (Exception ex)
            {
                // The new message is the original exception's full ToString, including its stack
                // trace; the original is not attached as the inner exception.
                throw new InvalidOperationException(string.Format("{0}", ex));
            }
        }

        private static void RegisterTags(IEnumerable<Type> registerType, IEnumerable<Type> types)
        {
            foreach (var type in types)
            {
                // Inherited attributes count for the filter here. The class tag below is read with
                // inherit false, so a subclass that only inherits the attribute still has its
                // properties registered but gets no class tag.
                var customMessageAttributes = type.GetCustomAttributes(typeof(CustomMessageAttribute), true);
                if (customMessageAttributes.Length > 0)
                {
                    foreach (var attribute in customMessageAttributes)
                    {
                        // The tag argument's runtime type is compared against registerType. For
                        // example, an enum value passed to the attribute yields that enum type,
                        // and a plain int yields Int32.
                        var tagType = (attribute as CustomMessageAttribute)?.TagEnum.GetType();
                        if (registerType.Contains(tagType))
                        {
                            var pTag = GetMessageTagFromMemberInfo<CustomMessageAttribute>(type);
                            if (pTag != null)
                            {
                                // A class tag always has TransferType.Dictionary. TryAdd keeps the
                                // first tag mapped for a type and ignores later ones.
                                MessageTag.RegisterTag(pTag);
                                // Initializers may run at the same time on several threads.
                                MessageTagWithTypeDict.TryAdd(type, pTag);
                            }

                            // GetProperties returns public instance properties, including
                            // inherited ones, so base-class members are registered too.
                            var propertyinfos = type.GetProperties();
                            var sameRegisterList = new List<string>();
                            foreach (var propertyinfo in propertyinfos)
                            {
                                RegisterTagbyPropertyInfo(propertyinfo, sameRegisterList);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This variant takes an explicit type list instead of scanning the calling assembly. It
        /// does not time the work and does not wrap exceptions.
        /// </summary>
        public static void RegisterTagsByMessageType(IEnumerable<Type> registerType, IEnumerable<Type> messageTypes)
        {
            RegisterTags(registerType, messageTypes);
        }

        private static void RegisterTagbyPropertyInfo(System.Reflection.PropertyInfo propertyinfo, List<string> sameRegisterList)
        {
            // Attributes whose id is already registered are filtered out, so the first property
            // seen with a given id decides that tag's TransferType.
            foreach (var customAttribute in from customAttribute in propertyinfo.GetCustomAttributes().OfType<CustomMessageAttribute>()
                                            let actualPropertyType = propertyinfo.PropertyType
                                            where !MessageTag.ContainTag(customAttribute.TagId)
                                            select customAttribute)
            {
                var actualPropertyType = propertyinfo.PropertyType;
                // The result is null for a property type that has no mapping; that tag stays
                // unregistered, and SetMessageProperties later throws for it.
                var pTag = GetOrdinaryMessageTagFromAttribute(customAttribute.TagId, customAttribute.TagDescription, actualPropertyType);
                //优先注册有处理的tag.
                if (pTag != null)
                {
                    MessageTag.RegisterTag(pTag);

                    if (pTag.TransferType == TransferType.List && actualPropertyType.IsGenericType)
                    {
                        // The sub tag is registered only for generic list properties. With a plain
                        // MessageMemberAttribute the cast gives null, and reading SubTagId in the
                        // callee then surfaces as InvalidOperationException.
                        RegisterMessageTagInList(actualPropertyType, customAttribute as MessageListMemberAttribute);
                    }

                    sameRegisterList.Add(pTag?.Description);
                }
            }
        }

        private static void RegisterMessageTagInList(Type propertyType, MessageListMemberAttribute messagelistMemberAttribute)
        {
            try
            {
                var subTag = messagelistMemberAttribute.SubTagId;
                // An item tag that is already registered is kept as it is.
                if (MessageTag.ContainTag(subTag))
                {
                    return;
                }

                Type[] arrArguments = propertyType.GetGenericArguments();
                if (arrArguments.Length > 0)
                {
                    var tagDescription = messagelistMemberAttribute.SubTagDescription;
                    var type = arrArguments[0];
                    // The item type is the first generic argument. For example, List<string> with
                    // sub tag 30 registers id 30 as String.
                    var pTag = GetOrdinaryMessageTagFromAttribute(subTag, tagDescription, type);

                    if (pTag != null)
                    {
                        MessageTag.RegisterTag(pTag);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format("Register  Message List of tag failed {0}", ex));
            }
        }

        /// <summary>
        /// Judge the message args's DictionaryMessage property is empty.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool IsDictionaryMessage(Message message)
        {
            // This returns true only for a DictionaryMessage whose DictionaryElement is empty. A
            // non-dictionary message, a null element or any entry gives false.
            var dictionaryMessage = message as DictionaryMessage;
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
        /// Sets the message properties.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static Message SetMessageProperties(Message message)
        {
            try
            {
                // A null message, a message that is not a DictionaryMessage, or one whose type is
                // unregistered is returned unchanged.
                if (message == null)
                {
                    return null;
                }

                var dictionaryMessage = message as DictionaryMessage;
                if (dictionaryMessage == null)
                {
                    return message;
                }

                var tag = GetMessageTagByType(message.GetType());
                if (tag == null)
                {
                    return message;
                }

                // The element is read before SetTagAndElement, so the dictionary being filled is
                // the message's existing element, or a new one set on the message when none exists.
                var dictionaryElement = (DictionaryElement)(dictionaryMessage.Element ?? new DictionaryElement());

                // The tag is reset to the one registered for the runtime type before any entries
                // are added.
                message.SetTagAndElement(tag, dictionaryElement);
                var properties = message.GetType().GetProperties();

                foreach (var property in properties)
                {
                    // Attributes that are not a CustomMessageAttribute are skipped.
                    foreach (var claaAttibute in property.GetCustomAttributes().OfType<CustomMessageAttribute>())
                    {
                        var messageTag = MessageTag.GetRegisteredTag(claaAttibute.TagId);
                        if (messageTag == null)
                        {
                            // Every attributed property needs a registered tag; the error names
                            // the attribute's description, its id and the property.
                            throw new InvalidOperationException(string.Format("Get tag no found tag:  {0}：{1}, property:{2}", claaAttibute.TagDescription, claaAttibute.TagId, property.Name));
                        }

                        // Entries already present with the same id are kept, so calling this again
                        // adds no duplicates and never overwrites stored values with property
                        // values.
                        if (dictionaryElement.Value.Keys.FirstOrDefault(v => v.Id == messageTag.Id) != null)
                        {
                            // 如果集合中存在指定的对象的话，就退出本次循环
                            continue;
                        }

                        var transferType = messageTag.TransferType;
                        IElement element = null;
                        object messageObjectValue = property.GetValue(message, null);

                        // A null element means either a List or Dictionary tag, handled below, or
                        // a null value for a numeric, bool or date type. In that case no case
                        // matches, and the property is left out of the dictionary.
                        element = GetElementByOrdinaryTransferType(transferType, messageObjectValue);

                        if (element == null)
                        {
                            switch (transferType)
                            {
                                case TransferType.List:
                                    {
                                        var listElement = new ListElement();
                                        var subTag = 0;
                                        var messagelistMemberAttribute = claaAttibute as MessageListMemberAttribute;
                                        if (messagelistMemberAttribute != null)
                                        {
                                            subTag = messagelistMemberAttribute.SubTagId;
                                        }

                                        // The list's sub tag must be registered. Without a
                                        // MessageListMemberAttribute the id looked up is 0.
                                        var subMessageTag = MessageTag.GetRegisteredTag(subTag);
                                        if (subMessageTag == null)
                                        {
                                            throw new InvalidOperationException(string.Format(" {0} (Tag:{1} ) no found list sub message tag ", message.GetType(), messageTag));
                                        }

                                        // Items that are messages are filled recursively and added
                                        // under their own tags. Any other enumerable is converted
                                        // item by item using the sub tag's TransferType.
                                        var messages = messageObjectValue as IEnumerable<Message>;
                                        if (messages != null)
                                        {
                                            foreach (var subMessage in messages.Select(SetMessageProperties))
                                            {
                                                listElement.AddMessage(subMessage);
                                            }
                                        }
                                        else
                                        {
                                            IEnumerable subObjects = messageObjectValue as IEnumerable;
                                            if(subObjects != null)
                                            {
                                                 foreach (var subObject in subObjects)
                                                 {
                                                     IElement subElement = GetElementByOrdinaryTransferType(subMessageTag.TransferType, subObject);
                                                     listElement.AddMessage(subMessageTag, subElement);
                                                 }
                                            }
                                        }

                                        element = listElement;
                                        break;
                                    }

                                case TransferType.Dictionary:
                                    {
                                        // A nested message is added through AddMessage(Message),
                                        // with no tag argument. The element stays null, so the
                                        // step after the switch adds nothing more for this
                                        // property.
                                        var subMessage = messageObjectValue as Message;
                                        if (subMessage != null)
                                        {
                                            Message newMessage = SetMessageProperties(subMessage);
                                            dictionaryMessage.AddMessage(newMessage);
                                        }

                                        break;
                                    }
                            }
                        }

                        if (element != null)
                        {
                            dictionaryMessage.AddMessage(messageTag, element);
                        }
                    }
                }

                return message;
            }
            catch (Exception ex)
            {
                // Because of recursion, a failure in a nested message is wrapped once per level.
                throw new InvalidOperationException(string.Format("Set Properties for Message error : {0}", ex));
            }
        }

        /// <summary>
        /// Converts a value into the element for a TransferType; List and Dictionary have no case
        /// and give null. A null or empty string gives an empty StringElement, and null Binary
        /// gives an empty buffer. Null numeric, bool and date values give null. The Convert calls
        /// throw on values that cannot be converted or that overflow. For example, 3,000,000,000 as
        /// Integer raises OverflowException.
        /// </summary>
        private static IElement GetElementByOrdinaryTransferType(TransferType transferType, object value)
        {
            IElement element = null;

            switch (transferType)
            {
                case TransferType.String:
                    {
                        var str = string.Empty;
                        var valueString = value?.ToString();
                        if (!string.IsNullOrEmpty(valueString))
                        {
                            str = valueString;
                        }

                        element = new StringElement(str);
                        break;
                    }

                case TransferType.Integer:
                    if (value == null)
                    {
                        return null;
                    }

                    element = new IntegerElement(Convert.ToInt32(value));
                    break;
                case TransferType.Bool:
                    if (value == null)
                    {
                        return null;
                    }

                    element = new BoolElement(Convert.ToBoolean(value));
                    break;
                case TransferType.DateTime:
                    if (value == null)
                    {
                        return null;
                    }

                    element = new DateTimeElement(Convert.ToDateTime(value));
                    break;
                case TransferType.Float:
                    if (value == null)
                    {
                        return null;
                    }

                    element = new FloatElement(Convert.ToSingle(value));
                    break;
                case TransferType.Binary:

                    if (value == null)
                    {
                        value = new byte[] { };
                    }

                    var buffer = value as byte[];
                    if (buffer != null)
                    {
                        element = new BufferElement(new ByteBuffer(buffer));
                        break;
                    }

                    // A value that is neither byte[] nor IBuffer leaves element null.
                    var bufferValue = value as IBuffer;
                    if (bufferValue != null)
                    {
                        element = new BufferElement(bufferValue);
                    }

                    break;
                case TransferType.Long:
                    if (value == null)
                    {
                        return null;
                    }

                    element = new LongElement(Convert.ToInt64(value));
                    break;
                case TransferType.Double:
                    if (value == null)
                    {
                        return null;
                    }

                    element = new DoubleElement(Convert.ToDouble(value));
                    break;
            }

            return element;
        }

        public static MessageTag GetMessageTagByType(Type type)
        {
            // The method returns null for a type that RegisterTags never mapped.
            MessageTagWithTypeDict.TryGetValue(type, out var messageTag);
            return messageTag;
        }

        private static MessageTag GetMessageTagFromMemberInfo<T>(Type type)
            where T : CustomMessageAttribute
        {
            // Only the attribute declared on the type itself is read, and only the first one
            // found.
            var attributes = type.GetCustomAttributes(typeof(T), false);
            if (attributes.Length > 0)
            {
                var attribute = attributes[0] as T;
                if (attribute != null)
                {
                    return new MessageTag(attribute.TagId, attribute.TagDescription, TransferType.Dictionary);
                }
            }

            return null;
        }

        private static MessageTag GetOrdinaryMessageTagFromAttribute(int messageTagId, string description, Type propertyType)
        {
            var messageTag = default(MessageTag);
            // String is tested before the IEnumerable branch because string also implements
            // IEnumerable. Enums match only through BaseType == Enum, so a nullable enum falls
            // through. Dictionary matches only direct subclasses of DictionaryMessage, so a class
            // two levels below it falls through too. Types with no mapping, such as decimal,
            // return null unless they are enumerable.
            if (propertyType == typeof(string))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.String);
            }
            else if (propertyType == typeof(int) || propertyType == typeof(int?) || propertyType == typeof(short) || propertyType == typeof(short?) || propertyType.BaseType == typeof(Enum))
            {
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
            else if (propertyType == typeof(IBuffer) || propertyType == typeof(byte[]))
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
                messageTag = new MessageTag(messageTagId, description, TransferType.Dictionary);
            }
            else if (propertyType.GetInterfaces().Contains(typeof(IEnumerable)))
            {
                messageTag = new MessageTag(messageTagId, description, TransferType.List);
            }

            return messageTag;
        }
    }
}
