/*
 * Remote-control progress report that carries a detail text, a percentage and a status value,
 * serialized after the base sender fields.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    [Serializable]
    public class RmProgressMessage : RmControlMessage
    {
        public string Detail { get; }

        /// <summary>
        /// 0-100
        /// </summary>
        public int Percent { get; }

        public Enum.RmProgressStatusEnum Status { get; }

        /// <summary>
        /// Percent is stored as given; nothing here enforces the 0-100 range from its summary.
        /// </summary>
        public RmProgressMessage(string detail, int percent, Enum.RmProgressStatusEnum status)
        {
            Detail = detail;
            Percent = percent;
            Status = status;
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(nameof(Detail), Detail);
            info.AddValue(nameof(Percent), Percent);
            // Status is written as its int value and cast back on read; an int with no matching
            // enum member still converts without error.
            info.AddValue(nameof(Status), (int)Status);
        }


        protected RmProgressMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Detail = info.GetString(nameof(Detail));
            Percent = info.GetInt32(nameof(Percent));
            Status = (Enum.RmProgressStatusEnum)info.GetInt32(nameof(Status));
        }
    }
}
