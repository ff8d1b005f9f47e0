/*
 * AssignTerminalTag builds a MessageTag from an AssignTerminalTagId's integer value, string form
 * and TransferType.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    class AssignTerminalTag : MessageTag
    {
        public AssignTerminalTag(AssignTerminalTagId id, TransferType type) : base((int)id, id.ToString(), type)
        {
        }
    }
}
