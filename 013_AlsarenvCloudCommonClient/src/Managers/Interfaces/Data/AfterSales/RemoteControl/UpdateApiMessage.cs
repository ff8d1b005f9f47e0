/*
 * Reports the outcome of an API update: a detail text, a failure flag and the root ApiInfo. The
 * ApiInfo graph is stored as a single value and rebuilt in the deserialization constructor, so
 * every type inside it must pass the base class binder.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    /// <summary>
    /// 更新API消息
    /// </summary>
    [Serializable]
    public class UpdateApiMessage : RmControlMessage
    {
        /// <summary>
        /// 详情
        /// </summary>
        public string Detail { get; }

        /// <summary>
        /// API更新结果
        /// </summary>
        public bool Failed { get; }

        /// <summary>
        /// API信息
        /// </summary>
        public ApiInfo RootaApiInfo { get; }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="rootaApiInfo"></param>
        /// <param name="failed"></param>
        /// <param name="detail"></param>
        public UpdateApiMessage(ApiInfo rootaApiInfo, bool failed, string detail)
        {
            RootaApiInfo = rootaApiInfo;
            Failed = failed;
            Detail = detail;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Detail", Detail);
            info.AddValue("Failed", Failed);
            info.AddValue("RootaApiInfo", RootaApiInfo);
        }

        protected UpdateApiMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Detail = info.GetString("Detail");
            Failed = info.GetBoolean("Failed");
            // A null RootaApiInfo written in GetObjectData comes back as null; a stored value of
            // another type makes this cast throw.
            RootaApiInfo = (ApiInfo)info.GetValue("RootaApiInfo", typeof(ApiInfo));
        }
    }
}
