/*
 * Reply to the appointment-times query, pairing the server's current date and time with a list of
 * DateTime values; Convert builds it from a Message.
 */
using System.Collections.Generic;
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetAppointmentTimesSuccess)]
    class GetAppointmentTimesSuccess : DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.CurrentServerDateTime)]
        public DateTime CurrentServerDateTime { get; set; }

        /// <summary>
        /// The list sits under the AppointmentTimes tag, and each element sits under the CreateTime
        /// tag.
        /// </summary>
        [MessageListMember(WorkOrderTagId.AppointmentTimes, WorkOrderTagId.CreateTime)]
        public IReadOnlyList<DateTime> CreateTimes { get; set; }

        public static GetAppointmentTimesSuccess Convert(Message message)
        {
            return ConvertToMessage<GetAppointmentTimesSuccess>(message);
        }
    }
}
