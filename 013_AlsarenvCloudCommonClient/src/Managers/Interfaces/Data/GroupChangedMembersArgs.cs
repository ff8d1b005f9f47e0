/*
 * Event data for a group whose members changed: the group id and the changed members, both fixed
 * at construction and exposed read-only.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
   public class GroupChangedMembersArgs:EventArgs
    {
        /// <summary>
        /// 群表ID
        /// </summary>
        public string GroupId { get; }

        /// <summary>
        /// 改变的群组成员对象
        /// </summary>
        public List<LocalTableMember> ChangedMemberList { get; }

        /// <summary>
        /// The list is kept by reference, so later changes by the caller show through
        /// ChangedMemberList.
        /// </summary>
        public GroupChangedMembersArgs(string groupId, List<LocalTableMember> changedMemberList)
        {
            this.GroupId = groupId;
            this.ChangedMemberList = changedMemberList;
        }
    }
}
