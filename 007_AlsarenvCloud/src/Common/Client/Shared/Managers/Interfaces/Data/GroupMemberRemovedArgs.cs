/*
 * Event arguments naming which member was removed from which group, both given as ids.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class GroupMemberRemovedArgs : EventArgs
    {
        public string GroupId { get; }

        public string MemberId { get; }

        public GroupMemberRemovedArgs(string groupId, string memberId)
        {
            GroupId = groupId;
            MemberId = memberId;
        }
    }
}
