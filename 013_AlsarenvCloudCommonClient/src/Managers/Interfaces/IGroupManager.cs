/*
 * Contract for group chats held as address entries. It exposes the groups and a keyed map of
 * member lists, and can create, join, leave, dismiss and search groups. It also changes membership
 * and accepts join applications. Membership changes and incoming join requests arrive through
 * events, and the manager loads its data before the main page is shown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Client;
using System;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces
{
    /// <summary>
    /// 实现群组管理功能（每一个群组作为一个联系人）；
    /// </summary>
    public interface IGroupManager : IAddressManager<LocalGroupAddress>, IClientManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// The property type is a mutable Dictionary of Lists, so any holder of the interface can
        /// add or remove entries and members.
        /// </summary>
        Dictionary<string, List<LocalTableMember>> GroupMembers { get; }
        /// <summary>
        /// 当群聊成员发生变更时处理
        /// 对应数据：群id与成员的学者联系人间的映射关系
        /// 如果群聊成员要持久化，建议使用学者联系人的多对多映射关系，以学者为基础进行群聊成员变更操作；
        /// </summary>
        event EventHandler<GroupChangedMembersArgs> GroupMembersChanged;
        event EventHandler<ApplyJoinInGroupEventArgs> JoinInGroupReceived;
        /// <summary>
        /// 群组集合；
        /// </summary>
        IEnumerable<LocalGroupAddress> Groups { get; }
        /// <summary>
        /// 同意用户加入群聊
        /// </summary>
        /// <param name="applyJoinGroupInfo"></param>
        /// <returns></returns>
        Task<bool> AcceptJoinIntoGroupAsync(LocalApplyJoinGroupInfo applyJoinGroupInfo);

        Task<GroupDetail> GetGroupDetailAsync(string groupId);

        /// <summary>
        /// description defaults to an empty string, and the result is an ApplyResultInfo rather
        /// than the bool that AcceptJoinIntoGroupAsync returns.
        /// </summary>
        Task<ApplyResultInfo> ApplyJoinIntoGroupAsync(string groupId, string description = "");

        /// <summary>
        /// Members are given as LocalUserAddress, the same type ChangeGroupMembersAsync uses for
        /// added and removed members.
        /// </summary>
        Task<CreateGroupOutcome> CreateGroupAsync(string groupName, IEnumerable<LocalUserAddress> members);
        /// <summary>
        /// 退群
        /// </summary>
        /// <param name="groupid"></param>
        /// <returns></returns>
        Task<bool> ExitGroupAsync(string groupId);
        /// <summary>
        /// 解散群
        /// </summary>
        Task<bool> DismissGroupAsync(string groupId);

        /// <summary>
        /// 群成员改变
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="addedMembers"></param>
        /// <param name="removedMembers"></param>
        /// <returns></returns>
        Task<ChangeMemberStatus> ChangeGroupMembersAsync(string groupId, IEnumerable<LocalUserAddress> addedMembers, IEnumerable<LocalUserAddress> removedMembers);

        /// <summary>
        /// Takes only a keyword and returns LocalGroupAddress entries asynchronously.
        /// </summary>
        Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword);

        /// <summary>
        /// 获取所有群加入的申请
        /// </summary>
        /// <returns></returns>
        IEnumerable<LocalApplyJoinGroupInfo> GetAllApplyJoinGroupInfInfoes();
    }
}
