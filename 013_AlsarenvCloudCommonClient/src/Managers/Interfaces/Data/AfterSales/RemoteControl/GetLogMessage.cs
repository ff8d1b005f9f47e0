/*
 * Asks a terminal for its log between FromUtc and ToUtc. The two DateTime values are stored under
 * fixed keys after the base sender fields and read back by those keys, so renaming a key stops
 * older bytes from being read.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    /// <summary>
    /// 获取日志消息
    /// </summary>
    [Serializable]
    public class GetLogMessage : RmControlMessage
    {
        /// <summary>
        /// 日志开始时间
        /// </summary>
        public DateTime FromUtc { get; }

        /// <summary>
        /// 日志结束时间
        /// </summary>
        public DateTime ToUtc { get; }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="fromUtc"></param>
        /// <param name="toUtc"></param>
        public GetLogMessage(DateTime fromUtc, DateTime toUtc)
        {
            FromUtc = fromUtc;
            ToUtc = toUtc;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FromUtc", FromUtc);
            info.AddValue("ToUtc", ToUtc);
        }

        protected GetLogMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // These keys must match the ones written in GetObjectData exactly; GetDateTime throws
            // SerializationException when a key is absent.
            FromUtc = info.GetDateTime("FromUtc");
            ToUtc = info.GetDateTime("ToUtc");
        }
    }
}
