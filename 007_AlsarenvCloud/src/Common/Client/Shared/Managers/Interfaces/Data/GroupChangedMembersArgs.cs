/*
 * Event argument naming a group by id and listing the members that changed in it.
 */
using System;
using System.Collections.Generic;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 群组成员变化消息参数
    /// </summary>
   public class GroupChangedMembersArgs : EventArgs
    {
        /// <summary>
        /// 群组Id
        /// </summary>
        public string GroupId { get; }

        /// <summary>
        /// 变化的成员列表
        /// </summary>
        public List<LocalTableMember> ChangedMemberList { get; }

        /// <summary>
        /// The list is kept by reference, so later changes to it by the raiser are visible to
        /// handlers.
        /// </summary>
        public GroupChangedMembersArgs(string groupId, List<LocalTableMember> changedMemberList)
        {
            GroupId = groupId;
            ChangedMemberList = changedMemberList;
        }
    }
}
