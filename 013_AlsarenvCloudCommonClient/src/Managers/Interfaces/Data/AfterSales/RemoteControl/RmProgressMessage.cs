/*
 * Reports the progress of a remote task: a text detail, a percent and a status. The status enum is
 * written as its int value and cast back on reading, so apart from the base sender strings the
 * stream holds only primitives.
 */
using System;
using System.Runtime.Serialization;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.Enum;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    /// <summary>
    /// 进度相关消息
    /// </summary>
    [Serializable]
    public class RmProgressMessage : RmControlMessage
    {
        /// <summary>
        /// 进度说明
        /// </summary>
        public string Detail { get; }

        /// <summary>
        /// 进度
        /// </summary>
        public int Percent { get; }

        /// <summary>
        /// 进度状态
        /// </summary>
        public RmProgressStatusEnum Status { get; }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="detail"></param>
        /// <param name="percent"></param>
        /// <param name="status"></param>
        public RmProgressMessage(string detail, int percent, RmProgressStatusEnum status)
        {
            Detail = detail;
            // Percent is stored as given; nothing here limits it to 0..100.
            Percent = percent;
            Status = status;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Detail", Detail);
            info.AddValue("Percent", Percent);
            // Because the number is stored, renumbering RmProgressStatusEnum members changes the
            // meaning of existing bytes. A number with no matching member is cast without error
            // into an undefined enum value.
            info.AddValue("Status", (int) Status);
        }

        protected RmProgressMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Detail = info.GetString("Detail");
            Percent = info.GetInt32("Percent");
            Status = (RmProgressStatusEnum) info.GetInt32("Status");
        }
    }
}
