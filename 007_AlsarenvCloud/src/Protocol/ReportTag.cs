/*
 * Wraps a ReportTagId as a MessageTag named after its enum member.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    internal class ReportTag : MessageTag
    {
        public ReportTag(ReportTagId id, TransferType type) : base((int)id, id.ToString(), type)
        {
        }
    }
}
