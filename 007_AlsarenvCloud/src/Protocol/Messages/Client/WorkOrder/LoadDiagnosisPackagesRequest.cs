/*
 * Paged request for the diagnosis packages of one organization. Page index, page size and keyword
 * come from PagedCollectionRequest, and Convert builds it from a Message.
 */
using System;
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    [MessageClass(WorkOrderTagId.GetDiagnosisPackages)]
    class LoadDiagnosisPackagesRequest : PagedCollectionRequest
    {
        [MessageMember(WorkOrderTagId.OrganizationId)]
        public string OrganizationId { get; set; }

        public static LoadDiagnosisPackagesRequest Convert(Message message)
        {
            return ConvertToMessage<LoadDiagnosisPackagesRequest>(message);
        }
    }
}
