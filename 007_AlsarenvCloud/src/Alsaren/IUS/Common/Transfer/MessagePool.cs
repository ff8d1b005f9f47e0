/*
 * Keeps a list of reusable Message objects for each type. Initialize sets the enabled flag, the
 * default cap per type and caps per type name. GetMessage takes a pooled instance of exactly type
 * T when one is available, and otherwise creates a new one. Recover resets a message's writable
 * properties and stores it under its runtime type unless that type's list is full. Both methods
 * change the shared lists under _getMessageLock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    /// <summary>
    /// Messge pool。pool管理已出去的messageObject，requery
    /// </summary>
    public static class MessagePool
    {
        /// <summary>
        /// Stays false until Initialize receives a config that enables it; while it is false,
        /// GetMessage always creates a new message and Recover does nothing.
        /// </summary>
        private static bool _enabled;

        /// <summary>
        /// 获取MessagePool是否Enabled
        /// </summary>
        public static bool Enabled
        {
            get { return _enabled; }
        }

        /// <summary>
        /// This cap applies to any type whose name has no entry in MaxSpecialTypeMessageDictionary.
        /// </summary>
        private static int _maximumMsgOfEachType = 10;

        /// <summary>
        /// 每种类型的消息最大数量。
        /// </summary>
        public static int MaximumMessageOfEachType
        {
            get { return _maximumMsgOfEachType; }
        }

        /// <summary>
        /// The pooled List&lt;Message&gt; values are plain lists that both GetMessage and Recover
        /// change, so this lock guards them.
        /// </summary>
        private static readonly object _getMessageLock = new object();

        /// <summary>
        /// Keyed by the short type Name, so types with the same name in different namespaces share
        /// one cap; a null value falls back to the default cap.
        /// </summary>
        private static readonly ConcurrentDictionary<string, int?> MaxSpecialTypeMessageDictionary =
            new ConcurrentDictionary<string, int?>();

        /// <summary>
        /// 得到Message
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T GetMessage<T>() where T : Message
        {
            try
            {
                if (Enabled)
                {
                    lock (_getMessageLock)
                    {
                        List<Message> messageList;
                        // Lookup uses the exact requested type T; a derived instance is stored
                        // under its own runtime type and is not returned here.
                        if (AvailableMessagePool.TryGetValue(typeof(T), out messageList))
                        {
                            Message message = messageList == null ? null : messageList.FirstOrDefault();
                            if (message != null)
                            {
                                messageList.Remove(message);
                                return message as T;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("{0}", ex));
            }
            // Reached when pooling is disabled, when no list exists for T, or when that list is
            // empty.
            return NewMessage<T>();
        }

        private static T NewMessage<T>() where T : Message
        {
            // T needs a public parameterless constructor, or Activator throws.
            var message = Activator.CreateInstance(typeof(T)) as Message;
            return message as T;
        }


        /// <summary>
        /// 归还message到pool中。
        /// </summary>
        /// <param name="message">message对象。</param>
        public static void Recover(Message message)
        {
            if (message == null)
            {
                return;
            }
            if (Enabled)
            {
                try
                {
                    Type messageType = message.GetType();
                    lock (_getMessageLock)
                    {
                    // The first recovered message of a type creates its list directly. Later
                    // messages are added only while the count is below the cap. Example: with a
                    // cap of 10 and 10 already pooled, the eleventh recovered message is not
                    // stored.
                    AvailableMessagePool.AddOrUpdate(messageType, s => new List<Message>() { RevertToMessage(message) },
                        (s, m) =>
                        {
                            int maximum = _maximumMsgOfEachType;
                            int? messageCountByName;
                            MaxSpecialTypeMessageDictionary.TryGetValue(messageType.Name, out messageCountByName);
                            if (messageCountByName.HasValue)
                            {
                                maximum = messageCountByName.Value;
                            }
                            if (m.Count < maximum)
                            {
                                m.Add(RevertToMessage(message));
                            }

                            return m;
                        });
                    }
                }
                catch (Exception ex1)
                {
                    throw new InvalidOperationException(string.Format("MessagePool Recover,Error:{0}", ex1));
                }
            }
        }

        /// <summary>
        /// Resets every writable public property, in place, to the value GetDefaultValue picks for
        /// it. Element and Tag are skipped, so the pooled message keeps its tag and element.
        /// </summary>
        private static Message RevertToMessage(Message message)
        {
            PropertyInfo[] properties = message.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                if (propertyInfo.CanWrite)
                {
                    if (propertyInfo.Name == "Element" || propertyInfo.Name == "Tag")
                    {
                        continue;
                    }
                    object value = GetDefaultValue(propertyInfo.PropertyType);
                    propertyInfo.SetValue(message, value);
                }
            }
            return message;
        }

        /// <summary>
        /// Picks a reset value by the type's short Name: an empty string, zero, false, a default
        /// DateTime, an empty byte array or an empty ByteBuffer. Any other type, such as nested
        /// messages or lists, gets null.
        /// </summary>
        private static object GetDefaultValue(Type type)
        {
            object value = null;
            string typeName = type.Name;
            switch (typeName)
            {
                case "String":
                    value = string.Empty;
                    break;
                case "Enum":
                    value = null;
                    break;
                case "Int32":
                    value = 0;
                    break;
                case "Int16":
                    value = (short)0;
                    break;
                case "Int64":
                    value = 0;
                    break;
                case "Single":
                    value = 0;
                    break;
                case "Double":
                    value = 0;
                    break;
                case "Boolean":
                    value = false;
                    break;
                case "DateTime":
                    value = new DateTime();
                    break;
                case "IBuffer":
                    value = new ByteBuffer(new byte[0]);
                    break;
                case "Byte[]":
                    value = new byte[0];
                    break;
            }
            return value;
        }

        private static readonly ConcurrentDictionary<Type, List<Message>> AvailableMessagePool =
            new ConcurrentDictionary<Type, List<Message>>();

        /// <summary>
        /// 多个实体共用的messagepool的参数值
        /// </summary>
        /// <param name="config"></param>
        public static void Initialize(IMessagePoolConfig config)
        {
            // A null config leaves all settings unchanged. Enabled and the default cap are
            // overwritten on every call, but GetOrAdd keeps the first cap seen for each type name.
            if (config != null)
            {
                _enabled = config.Enabled;
                _maximumMsgOfEachType = config.MaximumNumberOfMessages;
                foreach (var customMessageCount in config.CustomMessageCountDictionary)
                {
                    MaxSpecialTypeMessageDictionary.GetOrAdd(customMessageCount.Key, customMessageCount.Value);
                }
            }
        }
    }
}
