/*
 * Makes a MessageTag from a TerminalTagId's integer value, name and TransferType.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    class TerminalTag : MessageTag
    {
        public TerminalTag(TerminalTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        { }
    }
}
