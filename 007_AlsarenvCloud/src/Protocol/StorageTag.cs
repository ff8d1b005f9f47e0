/*
 * Wraps a StorageTagId as a MessageTag named after its enum member.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    internal class StorageTag : MessageTag
    {
        public StorageTag(StorageTagId id, TransferType type) : base((int)id, id.ToString(), type)
        {
        }
    }
}
