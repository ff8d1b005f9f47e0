/*
 * Collection-change event data for group members, passing the removed and added users straight to
 * the base class.
 */
using System.Collections.Generic;
using Alsaren.IUS.Common.Args;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class GroupMembersChangedArgs : CollectionChangedArgs<LocalUserAddress>
    {
        public GroupMembersChangedArgs(IEnumerable<LocalUserAddress> removed, IEnumerable<LocalUserAddress> added) : base(removed, added)
        {

        }

    }
}
