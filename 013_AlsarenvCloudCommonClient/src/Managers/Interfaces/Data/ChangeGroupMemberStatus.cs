/*
 * Result of a group member change: a ChangeMemberStatus plus, optionally, the user ids found
 * invalid.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    public class ChangeGroupMemberStatus
    {
        public IEnumerable<string> InvalidUserIds { get; }

        public ChangeMemberStatus ChangeMemberStatus { get; }

        /// <summary>
        /// Omitting the ids leaves InvalidUserIds null, not empty.
        /// </summary>
        public ChangeGroupMemberStatus(ChangeMemberStatus changeStatus, IEnumerable<string> invalidUserIds = null)
        {
            ChangeMemberStatus = changeStatus;
            InvalidUserIds = invalidUserIds;
        }
    }
}
