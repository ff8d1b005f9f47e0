/*
 * Reply to the paged diagnosis-package request, holding one page of WorkOrderDiagPkgMessage items;
 * Convert rebuilds it from a Message.
 */
using System;
using System.Collections.Generic;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetDiagnosisPackagesSuccess)]
    class LoadDiagnosisPackagesSuccess : DictionaryMessage
    {
        [MessageListMember(WorkOrderTagId.DiagnosisPackages, WorkOrderTagId.DiagnosisPackage)]
        public IReadOnlyList<WorkOrderDiagPkgMessage> DiagnosisPackages { get; set; }

        /// <summary>
        /// TotalCount is sent separately from the list and is not computed from it in this class.
        /// </summary>
        [MessageMember(WorkOrderTagId.TotalCount)]
        public int TotalCount { get; set; }

        public static LoadDiagnosisPackagesSuccess Convert(Message message)
        {
            return ConvertToMessage<LoadDiagnosisPackagesSuccess>(message);
        }
    }
}
