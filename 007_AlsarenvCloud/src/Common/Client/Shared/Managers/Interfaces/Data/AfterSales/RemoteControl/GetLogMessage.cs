/*
 * Remote-control message that asks for logs over a time window given as two DateTime values,
 * serialized after the base sender fields.
 */
using System;
using System.Runtime.Serialization;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AfterSales.RemoteControl
{
    [Serializable]
    public class GetLogMessage : RmControlMessage
    {

        public DateTime FromUtc { get; }


        public DateTime ToUtc { get; }

        /// <summary>
        /// Stores both values as given: the constructor neither converts them to UTC nor checks
        /// that fromUtc comes before toUtc.
        /// </summary>
        public GetLogMessage(DateTime fromUtc, DateTime toUtc)
        {
            FromUtc = fromUtc;
            ToUtc = toUtc;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The keys come from nameof, so renaming a property changes the serialized key on both
            // sides.
            info.AddValue(nameof(FromUtc), FromUtc);
            info.AddValue(nameof(ToUtc), ToUtc);
        }


        protected GetLogMessage(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            FromUtc = info.GetDateTime(nameof(FromUtc));
            ToUtc = info.GetDateTime(nameof(ToUtc));
        }
    }
}
