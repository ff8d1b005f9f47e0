/*
 * Carries a request to call an API on the remote side: the API path, an argument of any type and a
 * loop count. Like every RmControlMessage, it writes its own fields after the base sender fields
 * in GetObjectData and reads them back by the same keys in the protected constructor.
 */
using System;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Log;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    /// <summary>
    /// 执行API消息
    /// </summary>
    [Serializable]
    public class ExecuteApiMessage : RmControlMessage
    {
        /// <summary>
        /// API参数
        /// </summary>
        public object Arg { get; }

        /// <summary>
        /// API调用次数
        /// </summary>
        public int Loops { get; }

        /// <summary>
        /// API路径
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="path"></param>
        /// <param name="arg"></param>
        /// <param name="loops"></param>
        public ExecuteApiMessage(string path, object arg, int loops)
        {
            Path = path;
            Arg = arg;
            Loops = loops;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Arg", Arg);
            info.AddValue("Loops", Loops);
            info.AddValue("Path", Path);
        }

        protected ExecuteApiMessage(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Arg comes back as a plain object. Parse succeeds only when Arg's runtime type, and
            // any element or generic argument type, passes RmControlMessageBinder: a List<string>
            // round-trips, while a type from an unrelated assembly makes deserialization throw.
            Arg = info.GetValue("Arg", typeof(object));
            Loops = info.GetInt32("Loops");
            Path = info.GetString("Path");
        }
    }
}
