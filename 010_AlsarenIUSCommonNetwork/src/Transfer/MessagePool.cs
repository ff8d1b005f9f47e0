/*
 * Reuses Message objects per concrete type to avoid repeated allocation. Pooling is off until
 * Initialize enables it. While it is off, GetMessage always constructs a new instance and Recover
 * ignores what it is given. Recover resets a message's writable properties and pushes it onto a
 * per-type stack capped by a default or per-type-name limit, and GetMessage pops from that stack
 * when it can. A single lock object guards every push and pop, since the stacks themselves are not
 * thread-safe.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Alsaren.IUS.Common.IO;

namespace Alsaren.IUS.Common.Network.Transfer
{
    /// <summary>
    /// The message's pool.
    /// </summary>
    public static class MessagePool
    {
        private static bool _enabled;

        /// <summary>
        /// Determines whether enabled or not.
        /// </summary>
        public static bool Enabled => _enabled;
        /// <summary>
        /// Default cap on pooled instances per message type; it is 10 until Initialize replaces it.
        /// </summary>
        private static int _maximumMsgOfEachType = 10;
        private static readonly object _getMessageLock = new object();
        /// <summary>
        /// Per-type caps keyed by the type's short Name, not its full name; a null or missing entry
        /// falls back to the default cap.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Int32?> MaxSpecialTypeMessageDictionary = new ConcurrentDictionary<string, int?>();
        /// <summary>
        /// One stack per concrete message type; a stack exists only after the first Recover of that
        /// type.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Stack<Message>> AvailableMessagePool = new ConcurrentDictionary<Type, Stack<Message>>();

        /// <summary>
        /// Gets the maximum message of each type.
        /// </summary>
        public static int MaximumMessageOfEachType => _maximumMsgOfEachType;

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <typeparam name="T">The type of the message.</typeparam>
        /// <returns></returns>
        public static T GetMessage<T>() where T : Message
        {
            try
            {
                if (Enabled)
                {
                    // A disabled pool, a type with no stack yet, or an empty stack all fall
                    // through to constructing a new message.
                    if (AvailableMessagePool.TryGetValue(typeof(T), out Stack<Message> messageTypePool))
                    {
                        lock (_getMessageLock)
                        {
                            if (messageTypePool.Count > 0)
                            {
                                var message = messageTypePool?.Pop();

                                if (message != null)
                                {
                                    return message as T;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception whose message is the original
                // exception's text.
                throw new Exception($"{e}");
            }

            return NewMessage<T>();
        }

        private static T NewMessage<T>() where T : Message
        {
            // Activator needs a public parameterless constructor on T; a type without one makes
            // this throw.
            return Activator.CreateInstance(typeof(T)) as T;
        }

        /// <summary>
        /// Recovers the message to the pool.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <exception cref="InvalidOperationException"></exception>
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

                    // The first recovered message of a type creates its stack with no limit check,
                    // so even a cap of 0 stores one message. Later messages go through the update
                    // branch.
                    AvailableMessagePool.AddOrUpdate(
                        messageType, s =>
                        {
                            var stackMsgQueue = new Stack<Message>();
                            stackMsgQueue.Push(RevertToMessage(message));

                            return stackMsgQueue;
                        },
                        (s, m) =>
                        {
                            var maxMessageCount = _maximumMsgOfEachType;
                            MaxSpecialTypeMessageDictionary.TryGetValue(messageType.Name, out var maxMessageCountSpecial);

                            if (maxMessageCountSpecial != null)
                            {
                                maxMessageCount = maxMessageCountSpecial.Value;
                            }

                            lock (_getMessageLock)
                            {
                                // When the stack is already at its cap, the message is simply
                                // dropped: with a cap of 10 and 10 stored, the eleventh recovered
                                // message is not kept.
                                if (m.Count < maxMessageCount)
                                {
                                    m.Push(RevertToMessage(message));
                                }
                            }

                            return m;
                        });
                }
                catch (Exception e)
                {
                    throw new InvalidOperationException($"MessagePool Recover,Error:{e}");
                }
            }
        }

        private static Message RevertToMessage(Message message)
        {
            // Resets every public writable property except Element and Tag to the value
            // GetDefaultValue picks, so pooled messages keep their tag and element but lose all
            // other state.
            var properties = message.GetType().GetProperties();

            foreach (var propertyInfo in properties)
            {
                if (propertyInfo.CanWrite)
                {
                    if (propertyInfo.Name == "Element" || propertyInfo.Name == "Tag")
                    {
                        continue;
                    }

                    var value = GetDefaultValue(propertyInfo.PropertyType);
                    propertyInfo.SetValue(message, value);
                }
            }

            return message;
        }


        private static object GetDefaultValue(Type type)
        {
            object value = null;

            // The choice is made on the type's short name. Strings become empty, numbers zero,
            // Boolean false and DateTime its default value. IBuffer and Byte[] become an empty
            // buffer or array. Any other type, including nullable and enum types, gets null.
            switch (type.Name)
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
                    value = (float)0;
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

        /// <summary>
        /// Initializes by the specified configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public static void Initialize(IMessagePoolConfig config)
        {
            if (config != null)
            {
                // Each call overwrites the enabled flag and the default cap; a null config leaves
                // both as they were.
                _enabled = config.Enabled;
                _maximumMsgOfEachType = config.MaximumNumberOfMessages;

                foreach (var customMessageCount in config.CustomMessageCountDictionary)
                {
                    // GetOrAdd keeps the first cap seen for a type name, so calling Initialize
                    // again cannot change an existing per-type cap.
                    MaxSpecialTypeMessageDictionary.GetOrAdd(customMessageCount.Key, customMessageCount.Value);
                }
            }
        }
    }
}
