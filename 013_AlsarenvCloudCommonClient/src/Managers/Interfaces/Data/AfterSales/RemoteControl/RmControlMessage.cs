/*
 * Base of every remote-control message and the bridge between these messages and raw bytes. Every
 * subclass implements ISerializable by first letting this class write or read SenderAccount and
 * SenderMessageId, then handling its own fields. One static BinaryFormatter turns whole messages
 * into bytes in ToBytes and back in Parse. On the way back the nested binder decides which types
 * may be created, so every type reachable from a message must pass IsAllowed. The default sender
 * values are static and are shared by every message created afterwards in the process.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    /// <summary>
    /// 远程控制消息的基类
    /// </summary>
    [Serializable]
    public abstract class RmControlMessage : ISerializable
    {
        /// <summary>
        /// 发送人账户信息
        /// </summary>
        public string SenderAccount { get; set; }

        /// <summary>
        /// 发送消息的ID
        /// </summary>
        public string SenderMessageId { get; set; }

        /// <summary>
        /// Process-wide defaults copied into each new message by the building constructor. They
        /// stay null until the setters are called, so messages created earlier carry null sender
        /// fields.
        /// </summary>
        private static string _defaultSenderAccount;
        private static string _defaultSenderMessageId;
        /// <summary>
        /// Shared by ToBytes and Parse and created once in the static constructor, so every
        /// deserialization goes through RmControlMessageBinder.
        /// </summary>
        private static readonly BinaryFormatter Formatter;

        static RmControlMessage()
        {
            Formatter = new BinaryFormatter { Binder = new RmControlMessageBinder() };
        }

        protected RmControlMessage()
        {
            // Only constructors that build new messages take the defaults; the deserialization
            // constructor below reads the sender values from the stream instead.
            SenderAccount = _defaultSenderAccount;
            SenderMessageId = _defaultSenderMessageId;
        }

        /// <summary>
        /// 从消息解析得到消息
        /// </summary>
        /// <param name="buffer">消息</param>
        /// <returns></returns>
        public static RmControlMessage Parse(byte[] buffer)
        {
            using (var memoryStream = new MemoryStream(buffer))
            {
                // A type the binder rejects fails inside Deserialize with the binder's
                // SerializationException. The cast throws InvalidCastException when the stream
                // holds an allowed type that is not an RmControlMessage.
                return (RmControlMessage) Formatter.Deserialize(memoryStream);
            }
        }

        /// <summary>
        /// 设置发送消息的账户
        /// </summary>
        /// <param name="senderAccount">账户</param>
        public static void SetDefaultSenderAccount(string senderAccount)
        {
            // Affects only messages constructed after this call; existing instances keep the
            // values they already copied.
            _defaultSenderAccount = senderAccount;
        }

        /// <summary>
        /// 设置发送消息的ID
        /// </summary>
        /// <param name="senderMessageId">消息ID</param>
        public static void SetDefaultSenderMessageId(string senderMessageId)
        {
            _defaultSenderMessageId = senderMessageId;
        }

        /// <summary>
        /// 调用序列化方法序列化消息
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            // The reflective ToString is logged before serializing, so every public property value
            // of the message, including API arguments and sender fields, reaches the log.
            Logger.WriteLineInfo(string.Format("RmControlMessage string {0}", this));
            using (var memoryStream = new MemoryStream())
            {
                Formatter.Serialize(memoryStream, this);
                return memoryStream.ToArray();
            }
        }

        public override string ToString()
        {
            var type = GetType();
            var builder = new StringBuilder(type?.ToString() + "{");
            // Lists every public instance property, base and derived, in the order reflection
            // returns them, and leaves a trailing comma before the closing brace, as in
            // Name{A=1,B=2,}.
            foreach (var propertyInfo in type.GetProperties())
            {
                builder.Append(propertyInfo.Name);
                builder.Append("=");
                builder.Append(propertyInfo.GetValue(this));
                builder.Append(",");
            }
            builder.Append("}");
            builder.ToString();
            return builder.ToString();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Subclasses call this first and then add their own keys, so key names must stay
            // distinct across the base class and each subclass.
            info.AddValue("SenderAccount", SenderAccount);
            info.AddValue("SenderMessageId", SenderMessageId);
        }

        protected RmControlMessage(SerializationInfo info, StreamingContext context)
        {
            SenderAccount = info.GetString("SenderAccount");
            SenderMessageId = info.GetString("SenderMessageId");
        }

        /// <summary>
        /// 限制反序列化时可以创建的类型
        /// </summary>
        private sealed class RmControlMessageBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unknown type come back as null instead of throwing. That
                // null then produces the same "Type not allowed" SerializationException as a
                // rejected type.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays are judged by their element type, recursively: string[][] passes, and
                    // an array of a type from an unrelated assembly does not.
                    return IsAllowed(type.GetElementType());
                }
                // ApiInfo carries List<ApiInfo> and Dictionary<string, object>, so generic
                // collections are allowed when all their type arguments are.
                if (type.IsGenericType)
                {
                    // Only types from System.Collections.Generic qualify, and each type argument
                    // is checked recursively. Dictionary<string, object> passes, while a generic
                    // type from another namespace fails even when its arguments are allowed.
                    return type.Namespace == "System.Collections.Generic"
                           && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                }
                // Other types pass only if they are object, any type from the assembly that holds
                // RmControlMessage, a primitive, an enum from any assembly, string, or one of the
                // listed framework value types.
                return type == typeof(object)
                       || type.Assembly == typeof(RmControlMessage).Assembly
                       || type.IsPrimitive || type.IsEnum
                       || type == typeof(string) || type == typeof(decimal)
                       || type == typeof(DateTime) || type == typeof(TimeSpan)
                       || type == typeof(Guid);
            }
        }
    }
}
