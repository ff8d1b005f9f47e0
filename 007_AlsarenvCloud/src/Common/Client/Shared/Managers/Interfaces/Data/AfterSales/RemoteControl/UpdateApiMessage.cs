/*
 * Remote-control message that reports the outcome of an API update: a detail text, a failure flag
 * and an ApiInfo tree, serialized after the base sender fields.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    [Serializable]
    public class UpdateApiMessage : RmControlMessage
    {
        /// <summary>
        /// 更新结果
        /// </summary>
        public string Detail { get; }

        /// <summary>
        /// 成功/失败
        /// </summary>
        public bool Failed { get; }

        /// <summary>
        /// The whole ApiInfo graph is serialized with the message, so every type it references must
        /// pass the binder in RmControlMessage when the message is parsed.
        /// </summary>
        public ApiInfo RootaApiInfo { get; }


        public UpdateApiMessage(ApiInfo rootaApiInfo, bool failed, string detail)
        {
            RootaApiInfo = rootaApiInfo;
            Failed = failed;
            Detail = detail;
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Detail), Detail);
            info.AddValue(nameof(Failed), Failed);
            info.AddValue(nameof(RootaApiInfo), RootaApiInfo);
        }


        protected UpdateApiMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Detail = info.GetString(nameof(Detail));
            Failed = info.GetBoolean(nameof(Failed));
            // Reads the keys in a different order than they were written, which works because
            // SerializationInfo looks entries up by name.
            RootaApiInfo = (ApiInfo)info.GetValue(nameof(RootaApiInfo), typeof(ApiInfo));
        }
    }
}
