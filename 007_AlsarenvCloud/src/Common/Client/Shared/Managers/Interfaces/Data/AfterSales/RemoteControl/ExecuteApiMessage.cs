/*
 * Remote-control message that names an API path, an argument object and a loop count.
 * GetObjectData and the protected constructor write and read the same three nameof keys, after the
 * base sender fields.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    [Serializable]
    public class ExecuteApiMessage : RmControlMessage
    {
        /// <summary>
        /// API调用参数
        /// </summary>
        public object Arg { get; }

        /// <summary>
        /// 期望执行的次数
        /// </summary>
        public int Loops { get; }

        /// <summary>
        /// API路径
        /// </summary>
        public string Path { get; }


        public ExecuteApiMessage(string path, object arg, int loops)
        {
            Path = path;
            Arg = arg;
            Loops = loops;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Arg is stored as an object, so on the receiving side its runtime type must pass the
            // binder in RmControlMessage, or Parse throws.
            info.AddValue(nameof(Arg), Arg);
            info.AddValue(nameof(Loops), Loops);
            info.AddValue(nameof(Path), Path);
        }


        protected ExecuteApiMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Arg = info.GetValue(nameof(Arg), typeof(object));
            Loops = info.GetInt32(nameof(Loops));
            Path = info.GetString(nameof(Path));
        }
    }
}
