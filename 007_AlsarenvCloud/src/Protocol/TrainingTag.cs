/*
 * TrainingTag passes a TrainingTagId's integer value and name to MessageTag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    internal class TrainingTag : MessageTag
    {
        public TrainingTag(TrainingTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }
    }
}
