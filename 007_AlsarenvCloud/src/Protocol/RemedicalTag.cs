/*
 * Wraps a RemedicalTagId as a MessageTag, using its integer value and enum member name.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    class RemedicalTag : MessageTag
    {
        public RemedicalTag( RemedicalTagId id, TransferType type)
            : base( (int)id, id.ToString(), type)
        { }
    }    
}
