/*
 * Base type for remote-control messages that travel as bytes. ToBytes serializes a message with
 * one shared BinaryFormatter, and Parse turns bytes back into the concrete subclass. Each subclass
 * calls the base GetObjectData and then adds its fields, and reads them back in a protected
 * constructor chained to the base one, so the key names on both sides must match. The sender
 * fields come from static defaults that are copied at construction, and a nested binder limits
 * which types Parse will resolve.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    [Serializable]
    public abstract class RmControlMessage : ISerializable
    {
        /// <summary>
        /// Process-wide defaults copied into each new message. Set them before constructing
        /// messages: instances created earlier keep the value they copied, which is null at first.
        /// </summary>
        private static string _defaultSenderAccount;
        private static string _defaultSenderMessageId;
        /// <summary>
        /// Because the binder is attached here, every Parse call resolves types through
        /// RmControlMessageBinder.
        /// </summary>
        private static readonly BinaryFormatter Formatter = new BinaryFormatter { Binder = new RmControlMessageBinder() };

        public string SenderAccount { get; set; }

        public string SenderMessageId { get; set; }

        protected RmControlMessage()
        {
            SenderAccount = _defaultSenderAccount;
            SenderMessageId = _defaultSenderMessageId;
        }

        public static RmControlMessage Parse(byte[] buffer)
        {
            using (var stream = new MemoryStream(buffer))
            {
                // A type the binder rejects raises SerializationException; bytes that deserialize
                // to anything other than an RmControlMessage fail the cast with
                // InvalidCastException.
                return (RmControlMessage)Formatter.Deserialize(stream);
            }
        }

        public static void SetDefaultSenderAccount(string senderAccount)
        {
            _defaultSenderAccount = senderAccount;
        }

        public static void SetDefaultSenderMessageId(string senderMessageId)
        {
            _defaultSenderMessageId = senderMessageId;
        }

        public byte[] ToBytes()
        {
            // Logs the reflection-built ToString text before serializing, so each outgoing message
            // shows up in the info log with its public property values.
            var log = $"RmControlMessage string {this}";
            Logger.WriteLineInfo(log);
            using (var stream = new MemoryStream())
            {
                Formatter.Serialize(stream, this);
                return stream.ToArray();
            }
        }

        public override string ToString()
        {
            var type = GetType();
            // Builds text such as Namespace.Type{Name=value,Other=value,}: a comma follows even
            // the last property, and a null value appends nothing.
            var stringBuilder = new StringBuilder(type.ToString() + "{");
            foreach (var propertyInfo in type.GetProperties())
            {
                stringBuilder.Append(propertyInfo.Name);
                stringBuilder.Append("=");
                stringBuilder.Append(propertyInfo.GetValue(this));
                stringBuilder.Append(",");
            }

            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(SenderAccount), SenderAccount);
            info.AddValue(nameof(SenderMessageId), SenderMessageId);
        }


        /// <summary>
        /// Reads only the two sender entries; subclass constructors read their own keys after this
        /// runs.
        /// </summary>
        protected RmControlMessage(SerializationInfo info, StreamingContext context)
        {
            SenderAccount = info.GetString(nameof(SenderAccount));
            SenderMessageId = info.GetString(nameof(SenderMessageId));
        }

        private sealed class RmControlMessageBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // throwOnError is false, so a name that cannot be resolved yields null and gets
                // the same exception as a disallowed type.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type not allowed: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// An array is judged by its element type, so string[] passes. A generic type passes
            /// only if it comes from System.Collections.Generic, so Nullable&lt;int&gt;, which
            /// lives in System, is rejected.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                // ApiInfo carries List<ApiInfo> and Dictionary<string, object>, so generic
                // collections are allowed when all their type arguments are.
                if (type.IsGenericType)
                {
                    return type.Namespace == "System.Collections.Generic"
                           && Array.TrueForAll(type.GetGenericArguments(), IsAllowed);
                }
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
