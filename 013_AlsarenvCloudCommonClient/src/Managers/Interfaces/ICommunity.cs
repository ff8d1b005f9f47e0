using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Plugins.Community.Models;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Community;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{ 
    /// <summary>
    /// Represents the system community
    /// </summary>
    public interface ICommunity : IFeature
    {
        /// <summary>
        /// Raised when LoadAllAddresses has loaded the contacts.
        /// </summary>
        event EventHandler<IList<LocalUserAddress>> ContactsLoaded;
        /// <summary>
        /// Raised when LoadAllAddresses has loaded the groups.
        /// </summary>
        event EventHandler<IList<LocalGroupAddress>> GroupsLoaded;

        /// <summary>
        /// Raised for an incoming friend request; it is accepted with AcceptBeFriendAsync.
        /// </summary>
        event EventHandler<ApplyBeFriendEventArgs> ApplyBeFriendReceived;
        /// <summary>
        /// Raised for an incoming group join request; it is accepted with AcceptJoinIntoGroupAsync.
        /// </summary>
        event EventHandler<ApplyJoinInGroupEventArgs> ApplyJoinInGroupReceived;
        event EventHandler<string> DeleteFriendReceived; //string friendId
        /// <summary>
        /// Raised when a friendship is established, with the new contact.
        /// </summary>
        event EventHandler<LocalUserAddress> CreateFriendshipReceived;
        /// <summary>
        /// Raised when members are removed from a group.
        /// </summary>
        event EventHandler<GroupMemberRemovedArgs> GroupMemberRemoved;
        /// <summary>
        /// Raised when a request to join a group is approved.
        /// </summary>
        event EventHandler<LocalGroupAddress> JoinGroupAllowed;
        /// <summary>
        /// Raised when a group is created.
        /// </summary>
        event EventHandler<LocalGroupAddress> GroupCreated;
        event EventHandler<string> GroupDismissed; //string groupId

        /// <summary>
        /// 搜索联系人
        /// </summary>
        /// <param name="keyword">关键字</param>
        /// <returns>联系人列表</returns>
        Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword);

        /// <summary>
        ///  搜索群
        /// </summary>
        /// <param name="keyword">关键字</param>
        /// <returns>群列表</returns>
        Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword);

        /// <summary>
        /// 同意入群邀请
        /// </summary>
        /// <param name="applyId">申请Id</param>
        Task<AcceptApplyEnum> AcceptJoinIntoGroupAsync(string applyId);

        /// <summary>
        /// 同意添加好友
        /// </summary>
        /// <param name="applyId">申请Id</param>
        Task<AcceptApplyEnum> AcceptBeFriendAsync(string applyId);

        /// <summary>
        /// 添加对应
        /// </summary>
        /// <param name="applyType">对应类型</param>
        /// <param name="targetId">对应Id(用户或组)</param>
        /// <param name="description">描述</param>
        /// <returns>是否请求成功</returns>
        Task<ApplyResultInfo> ApplyAsync(ApplyType applyType, string targetId, string description);

        /// <summary>
        /// 删除好友
        /// </summary>
        /// <param name="friendId">好友Id</param>
        /// <returns>删除结果</returns>
        Task<bool> DeleteFriendAsync(string friendId);

        /// <summary>
        /// 获取用户详细信息
        /// </summary>
        /// <param name="userId">用户Id</param>
        Task<UserDetail> GetUserDetailAsync(string userId);

        /// <summary>
        /// Blocking counterpart of GetUserDetailAsync.
        /// </summary>
        UserDetail GetUserDetail(string userId);

        /// <summary>
        /// 获取用户群详细信息
        /// </summary>
        Task<GroupDetail> GetGroupDetailAsync(string groupId);

        /// <summary>
        /// Loads contacts and groups; results arrive through ContactsLoaded and GroupsLoaded rather
        /// than a return value.
        /// </summary>
        void LoadAllAddresses();

        /// <summary>
        /// 退出群
        /// </summary>
        /// <param name="groupId">群Id</param>
        /// <returns>退出结果是否成功</returns>
        Task<bool> ExitFromGroupAsync(string groupId);

        /// <summary>
        /// 解散群组 dismiss
        /// </summary>
        /// <param name="groupId">群Id</param>
        /// <returns>解散结果是否成功</returns>
        Task<bool> DismissGroupAsync(string groupId);

        /// <summary>
        /// 修改群成员
        /// </summary>
        /// <param name="groupId">群id</param>
        /// <param name="newMemberIds">新成员ids</param>
        /// <param name="removeMemberIds">删除成员ids</param>
        Task<ChangeGroupMemberStatus> ChangeGroupMembersAsync(string groupId,
            IEnumerable<string> newMemberIds, IEnumerable<string> removeMemberIds);

        /// <summary>
        /// 创建群
        /// </summary>
        /// <param name="groupName">群名称</param>
        /// <param name="userIds">成员Id</param>
        /// <returns>创建结果</returns>
        Task<CreateGroupOutcome> CreateGroupAsync(string groupName, string[] userIds);

        /// <summary>
        /// 获取本地联系人列表中所在的成员
        /// </summary>
        Task<IEnumerable<ContactInfo>> GetUserByLocalContact(IEnumerable<ContactInfo> contacts);

        /// <summary>
        /// LoadSystemMessage
        /// </summary>
        void LoadSystemMessages();


        /// <summary>
        /// Fetches application forms for the given contacts of an account.
        /// </summary>
        Task<IEnumerable<string>> GetApplyForms(string accountId, IEnumerable<string> contactIds);
    }
}
