/*
 * Describes a diagnosis package's id, name and description under the DiagnosisPackageInfo class
 * tag; WorkOrderDiagPkgMessage reuses these three member tags, adds an organization id and items,
 * and uses the DiagnosisPackage class tag.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
     [MessageClass(WorkOrderTagId.DiagnosisPackageInfo)]
    public class DiagosisPackageInfoMessage : DictionaryMessage
    {
        [MessageMember(WorkOrderTagId.DiagnosisPackageId)]
        public string Id { get; set; }
        [MessageMember(WorkOrderTagId.DiagnosisPackageName)]
        public string Name { get; set; }
        [MessageMember(WorkOrderTagId.DiagnosisPackageDescription)]
        public string Description { get; set; }

        public static DiagosisPackageInfoMessage Convert(Message message)
        {
            return ConvertToMessage<DiagosisPackageInfoMessage>(message);
        }
    }
}
