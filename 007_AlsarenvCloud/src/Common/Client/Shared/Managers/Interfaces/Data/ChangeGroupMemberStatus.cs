/*
 * Pairs a ChangeMemberStatus result with the ids of the users it reports as invalid.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class ChangeGroupMemberStatus
    {
        public IEnumerable<string> InvalidUserIds { get; }

        public ChangeMemberStatus ChangeMemberStatus { get; }

        /// <summary>
        /// invalidUserIds defaults to null, so readers of InvalidUserIds must handle null as well
        /// as an empty sequence.
        /// </summary>
        public ChangeGroupMemberStatus(ChangeMemberStatus changeStatus, IEnumerable<string> invalidUserIds = null)
        {
            ChangeMemberStatus = changeStatus;
            InvalidUserIds = invalidUserIds;
        }
    }
}
