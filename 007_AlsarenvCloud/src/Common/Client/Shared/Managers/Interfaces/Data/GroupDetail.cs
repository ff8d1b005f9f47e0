/*
 * Immutable snapshot of a group: id, name, creator, members and a deleted flag.
 */
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public class GroupDetail
    {

        public GroupDetail(string id, string name, LocalUserAddress creator, List<LocalTableMember> members, bool isDelete = false)
        {
            Id = id;
            Name = name;
            Creator = creator;
            Members = members;
            IsDeleted = isDelete;
        }

        /// <summary>
        /// Builds a flag-only instance with an empty member list, so Members is not null here,
        /// while Id, Name and Creator stay null.
        /// </summary>
        public GroupDetail(bool isDeleted)
        {
            IsDeleted = isDeleted;
            Members = new List<LocalTableMember>();
        }

        public bool IsDeleted { get; }

        public string Name { get; }

        public string Id { get; }

        public LocalUserAddress Creator { get; }

        public List<LocalTableMember> Members { get; }
    }
}
