using System.Collections.Generic;
using Alsaren.vCloud.Protocol;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    /// <summary>
    /// 群详情
    /// </summary>
    public class GroupDetail
    {
        /// <summary>
        /// 群表是否被删除
        /// </summary>
        public bool IsDeleted { get; }

        /// <summary>
        /// 群表名字
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// 群表ID
        /// </summary>        
        public string Id { get; }

        /// <summary>
        /// 群表创始人
        /// </summary>
        public LocalUserAddress Creator { get; }

        /// <summary>
        /// 群成员
        /// </summary>
        public List<LocalTableMember> Members { get; }

        /// <summary>
        /// 群详情构造器
        /// </summary>
        /// <param name="id">群表ID</param>
        /// <param name="name">群表名称</param>
        /// <param name="creator">群表创始人</param>
        /// <param name="members">群成员</param>
        /// <param name="isDelete">群表是否被删除</param>
        public GroupDetail(string id, string name, LocalUserAddress creator, List<LocalTableMember> members, bool isDelete = false)
        {
            // Members is stored as passed, so a null list stays null. Only the deleted-group
            // constructor guarantees an empty list.
            this.Id = id;
            this.Name = name;
            this.Creator = creator;
            this.Members = members;
            this.IsDeleted = isDelete;
        }

        /// <summary>
        /// 被删除的或解散的群详情的构造器
        /// </summary>
        /// <param name="isDeleted">True</param>
        public GroupDetail(bool isDeleted)
        {
            // For deleted or dissolved groups. Id, Name and Creator stay null, while Members is an
            // empty list so callers can still enumerate it.
            this.IsDeleted = isDeleted;
            this.Members = new List<LocalTableMember>();
        }
    }
}
