/*
 * Describes a work-order search filter: a time window, patient name and id, source name, and lists
 * of organization ids, terminal ids, sources and states. Convert maps a received Message onto this
 * type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.WorkOrderFilter)]
    public class WorkOrderFilterMessage: DictionaryMessage
    {
        /// <summary>
        /// The property names say DateTime but the tags are StartTime and EndTime; both are
        /// non-nullable, so an unset bound holds DateTime.MinValue.
        /// </summary>
        [MessageMember(WorkOrderTagId.StartTime)]
        public DateTime StartDateTime { get; set; }
        [MessageMember(WorkOrderTagId.EndTime)]
        public DateTime EndDateTime { get; set; }
        [MessageMember(WorkOrderTagId.PatientName)]
        public string PatientName { get; set; }
        [MessageMember(WorkOrderTagId.PatientId)]
        public string PatientId { get; set; }
        [MessageMember(WorkOrderTagId.SourceName)]
        public string SourceName { get; set; }
        [MessageListMember(WorkOrderTagId.OrganizationIds, WorkOrderTagId.OrganizationId)]
        public IReadOnlyList<string> OrganizationIds { get; set; }
        [MessageListMember(WorkOrderTagId.TerminalIds, WorkOrderTagId.TerminalId)]
        public IReadOnlyList<string> TerminalIds { get; set; }
        /// <summary>
        /// Lists of the WorkOrderSource and WorkOrderState enums, the same types WorkOrderMessage
        /// holds singly under the WorkOrderSource and WorkOrderState tags.
        /// </summary>
        [MessageListMember(WorkOrderTagId.WorkOrderSources, WorkOrderTagId.WorkOrderSource)]
        public IReadOnlyList<WorkOrderSource> Sources { get; set; }
        [MessageListMember(WorkOrderTagId.WorkOrderStates, WorkOrderTagId.WorkOrderState)]
        public IReadOnlyList<WorkOrderState> States { get; set; }

        public static WorkOrderFilterMessage Convert(Message message)
        {
            return ConvertToMessage<WorkOrderFilterMessage>(message);
        }
    }
}
