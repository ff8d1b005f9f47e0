/*
 * Typed reply to a successful work-order creation, echoing the stored order's identity, numbering
 * and times back to the caller. Convert rebuilds it from a raw Message via
 * DictionaryMessage.ConvertToMessage.
 */
using System;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.CreateWorkOrderSuccess)]
    class CreateWorkOrderSuccess:DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.WorkOrderId)]
        public string WorkOrderId { get; set; }

        [MessageMember(WorkOrderTagId.WorkOrderNumber)]
        public int Number { get; set; }

        /// <summary>
        /// Terminal info is keyed by CommonTagId.TerminalInfo rather than by a WorkOrderTagId
        /// entry.
        /// </summary>
        [MessageMember(CommonTagId.TerminalInfo)]
        public TerminalBaseInfoMessage Terminal { get; set; }

        [MessageMember(WorkOrderTagId.AppointmentTime)]
        public DateTime AppointmentTime { get; set; }

        [MessageMember(WorkOrderTagId.WorkOrderSourceName)]
        public string SourceName { get; set; }

        [MessageMember(WorkOrderTagId.CreateTime)]
        public DateTime CreateTime { get; set; }

        public static CreateWorkOrderSuccess Convert(Message message)
        {
            return DictionaryMessage.ConvertToMessage<CreateWorkOrderSuccess>(message);
        }
    }
}
