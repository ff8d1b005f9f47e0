/*
 * A message tag that passes an AccountTagId's numeric value, its name text and the transfer type
 * to MessageTag.
 */
using Alsaren.IUS.Common.Transfer;

namespace Alsaren.vCloud.Protocol
{
    internal class AccountTag : MessageTag
    {
        public AccountTag(AccountTagId id, TransferType type)
            : base((int)id, id.ToString(), type)
        {
        }
    }
}
