/*
 * Event data naming the group and the member removed from it, both ids set once in the
 * constructor.
 */
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
   public class GroupMemberRemovedArgs:EventArgs
    {

        /// <summary>
        /// 群表ID
        /// </summary>
        public string GroupId { get;}

        /// <summary>
        /// 群成员ID
        /// </summary>
        public string MemberId { get; }

        public GroupMemberRemovedArgs(string groupId, string memberId)
        {
            this.GroupId = groupId;
            this.MemberId = memberId;
        }
    }
}
