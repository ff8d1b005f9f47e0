/*
 * Recycles message objects for each runtime type. Recover resets a finished message's writable
 * properties and files it in a list for its type, and GetMessage hands one back or constructs a
 * new one. Pooling is off until Initialize enables it; while it is off, GetMessage always
 * constructs and Recover does nothing. Each type's list is capped by a global maximum, default 10,
 * or by a per-type override looked up by the type's short Name. One lock guards both taking from
 * and adding to the lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Transfer
{
    public static class MessagePool
    {
        private static int _maximumMsgOfEachType = 10;
        private static bool _enabled = false;



        private static readonly object _getMessageLock = new object();

        /// <summary>
        /// Caps are keyed by Type.Name rather than the full name, so same-named types in different
        /// namespaces share one cap.
        /// </summary>
        private static readonly ConcurrentDictionary<string, int?> MaxSpecialTypeMessageDictionary =
            new ConcurrentDictionary<string, int?>();


        private static readonly ConcurrentDictionary<Type, List<Message>> AvailableMessagePool =
            new ConcurrentDictionary<Type, List<Message>>();

        public static bool Enabled => _enabled;

        public static int MaximumMessageOfEachType => _maximumMsgOfEachType;

        public static T GetMessage<T>() where T : Message
        {
            try
            {
                if (Enabled)
                {
                    lock (_getMessageLock)
                    {
                        // Lists are keyed by the exact runtime type passed to Recover, so a
                        // message of a derived type is never returned for its base type.
                        if (AvailableMessagePool.TryGetValue(typeof(T), out var messageList))
                        {
                            var message = messageList?.FirstOrDefault();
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

            return NewMessage<T>();
        }

        private static T NewMessage<T>() where T : Message
        {
            // Activator.CreateInstance(Type) needs a public parameterless constructor on T.
            return (Activator.CreateInstance(typeof(T)) as Message) as T;
        }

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
                    var messageType = message.GetType();
                    // The first recovered message of a type starts a new list. Later ones are
                    // added only while the list is below its cap, and any extras are left to the
                    // garbage collector.
                    AvailableMessagePool.AddOrUpdate(messageType,
                        s => { return new List<Message> {RevertToMessage(message)}; },
                        (s, m) =>
                        {
                            var max = _maximumMsgOfEachType;
                            MaxSpecialTypeMessageDictionary.TryGetValue(messageType.Name, out var nullable);
                            if (nullable.HasValue)
                            {
                                max = nullable.Value;
                            }

                            lock (_getMessageLock)
                            {
                                if (m.Count < max)
                                {
                                    m.Add(RevertToMessage(message));
                                }
                            }

                            return m;
                        });
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException(string.Format("MessagePool Recover,Error:{0}", e));
                }
            }
        }

        private static Message RevertToMessage(Message message)
        {
            var properties = message.GetType().GetProperties();
            foreach (var prop in properties)
            {
                // Read-only properties and those named Element or Tag keep their values; every
                // other public property is reset through GetDefaultValue.
                if (!prop.CanWrite || prop.Name == "Element" || prop.Name == "Tag")
                {
                    continue;
                }

                var defaultValue = GetDefaultValue(prop.PropertyType);
                prop.SetValue(message, defaultValue);
            }

            return message;
        }

        private static object GetDefaultValue(Type type)
        {
            object defaultValue = null;
            // Matches on the short type name, and a type with no case, such as a class or a
            // nullable, gets null. For example, a String property becomes empty and a Boolean
            // becomes false.
            switch (type.Name)
            {
                case "String":
                    defaultValue = string.Empty;
                    break;
                case "Enum":
                    defaultValue = null;
                    break;
                case "Int16":
                    defaultValue = (short)0;
                    break;
                case "Int32":
                case "Int64":
                case "Single":
                case "Double":
                    defaultValue = 0;
                    break;
                case "Boolean":
                    defaultValue = false;
                    break;
                case "DateTime":
                    defaultValue = default(DateTime);
                    break;
                case "IBuffer":
                    defaultValue = new ByteBuffer(new byte[] { });
                    break;
                case "Byte[]":
                    defaultValue = new byte[] { };
                    break;
            }

            return defaultValue;
        }

        public static void Initialize(IMessagePoolConfig config)
        {
            // A null config leaves the pool disabled, or as it was previously set.
            if (config == null)
                return;
            _enabled = config.Enabled;
            _maximumMsgOfEachType = config.MaximumNumberOfMessages;
            // GetOrAdd keeps the first cap seen for a type name, so a later Initialize cannot
            // change it, while Enabled and the global maximum are overwritten each time.
            foreach (var pair in config.CustomMessageCountDictionary)
            {
                MaxSpecialTypeMessageDictionary.GetOrAdd(pair.Key, pair.Value);
            }
        }
    }
}
