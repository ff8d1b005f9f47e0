/*
 * Base for paged requests: it adds page index, page size and a keyword to ClientRequestMessage,
 * and carries no MessageClass tag of its own.
 */
using Alsaren.IUS.Common.Transfer;
#pragma warning disable 1591
namespace Alsaren.vCloud.Protocol.Messages.Client.WorkOrder
{
    class PagedCollectionRequest:ClientRequestMessage
    {
        [MessageMember(WorkOrderTagId.PageIndex)]
        public int PageIndex { get; set; }

        [MessageMember(WorkOrderTagId.PageSize)]
        public int PageSize { get; set; }
        [MessageMember(WorkOrderTagId.Keyword)]
        public string Keyword { get; set; }
    }
}
