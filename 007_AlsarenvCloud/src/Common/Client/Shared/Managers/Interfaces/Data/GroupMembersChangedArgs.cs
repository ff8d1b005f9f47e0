/*
 * Event arguments reporting which user addresses left a group and which joined. They are passed to
 * the base collection-change type in removed-then-added order.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class GroupMembersChangedArgs : CollectionChangedArgs<LocalUserAddress>
    {
        public GroupMembersChangedArgs(IEnumerable<LocalUserAddress> removed, IEnumerable<LocalUserAddress> added) : base(removed, added)
        {
        }
    }
}
