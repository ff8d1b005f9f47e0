/*
 * Reply listing the packages for a terminal, each item a DiagosisPackageInfoMessage under the
 * DiagnosisPackageInfo tag. The container reuses the DiagnosisPackages tag of the paged reply, and
 * no TotalCount is sent.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.LoadDiagnosisPackagesWithTerminalIdSuccess)]
    class LoadDiagnosisPackagesWithTerminalIdSuccess : DictionaryMessage
    {
        [MessageListMember(WorkOrderTagId.DiagnosisPackages, WorkOrderTagId.DiagnosisPackageInfo)]
        public IReadOnlyList<DiagosisPackageInfoMessage> DiagnosisPackages { get; set; }

        public static LoadDiagnosisPackagesWithTerminalIdSuccess Convert(Message message)
        {
            return ConvertToMessage<LoadDiagnosisPackagesWithTerminalIdSuccess>(message);
        }
    }
}
