/*
 * Describes one diagnosis package inside a work order: id, name, description, an organization id
 * and its diagnosis items; Convert maps a received Message onto this type.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.DiagnosisPackage)]
    public class WorkOrderDiagPkgMessage: DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.DiagnosisPackageId)]
        public string Id { get; set; }
        [MessageMember(WorkOrderTagId.DiagnosisPackageName)]
        public string Name { get; set; }
        [MessageMember(WorkOrderTagId.DiagnosisPackageDescription)]
        public string Description { get; set; }
        [MessageMember(WorkOrderTagId.OrganizationId)]
        public string OrganizationId { get; set; }
        /// <summary>
        /// Each item is a WorkOrderDiagItmMessage keyed by DiagnosisItem inside a DiagnosisItems
        /// list; WorkOrderMessage embeds this class the same way through its DiagnosisPackages
        /// list.
        /// </summary>
        [MessageListMember(WorkOrderTagId.DiagnosisItems, WorkOrderTagId.DiagnosisItem)]
        public IReadOnlyList<WorkOrderDiagItmMessage> DiagnosisItems { get; set; }

        public static WorkOrderDiagPkgMessage Convert(Message message)
        {
            return ConvertToMessage<WorkOrderDiagPkgMessage>(message);
        }
    }
}
