/*
 * Immutable result of creating a group, always holding a status. One constructor adds the new
 * group id, another the removed user ids, the third neither; anything a constructor does not set
 * stays null.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class CreateGroupOutcome
    {
        public CreateGroupOutcome(CreateGroupStatus createGroupStatus, string id)
        {
            CreateGroupStatus = createGroupStatus;
            Id = id;
        }

        public CreateGroupOutcome(CreateGroupStatus createGroupStatus, IEnumerable<string> removedUserIds)
        {
            CreateGroupStatus = createGroupStatus;
            RemovedUserIds = removedUserIds;
        }

        public CreateGroupOutcome(CreateGroupStatus createGroupStatus)
        {
            CreateGroupStatus = createGroupStatus;
        }

        public string Id { get; }

        public CreateGroupStatus CreateGroupStatus { get; }

        public IEnumerable<string> RemovedUserIds { get; }

    }
}
