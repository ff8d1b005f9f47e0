/*
 * Wraps a WorkOrderTagId member as a MessageTag, passing its integer value, member name and
 * TransferType.
 */
namespace Alsaren.vCloud.Protocol
{
    using Alsaren.IUS.Common.Transfer;
#pragma warning disable RECS0122
    class WorkOrderTag : MessageTag
    {
        public WorkOrderTag(WorkOrderTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }
    }
}
