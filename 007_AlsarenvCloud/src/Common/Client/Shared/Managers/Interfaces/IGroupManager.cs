/*
 * Declares the group manager. It is an address manager for LocalGroupAddress and also one of the
 * managers that load data before the main page is shown. It creates groups, applies to join them,
 * accepts join applications, exits, dismisses, changes members and searches groups. It exposes a
 * per-group member map next to GroupMembersChanged and JoinInGroupReceived.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Client;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Interfaces;


namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface IGroupManager : IAddressManager<LocalGroupAddress>, IClientManager, ILoadDataBeforeShowMainPageManager
    {
        /// <summary>
        /// Each string key maps to a list of members. The property is get-only, but the Dictionary
        /// and its lists can still be changed.
        /// </summary>
        Dictionary<string, List<LocalTableMember>> GroupMembers { get; }

        event EventHandler<GroupChangedMembersArgs> GroupMembersChanged;
        event EventHandler<ApplyJoinInGroupEventArgs> JoinInGroupReceived;

        IEnumerable<LocalGroupAddress> Groups { get;}

        /// <summary>
        /// Returns only a bool, while ApplyJoinIntoGroupAsync returns a fuller ApplyResultInfo.
        /// </summary>
        Task<bool> AcceptJoinIntoGroupAsync(LocalApplyJoinGroupInfo applyJoinGroupInfo);

        /// <summary>
        /// 获取单个组的详情
        /// </summary>
        Task<GroupDetail> GetGroupDetailAsync(string groupId);

        /// <summary>
        /// 对指定组进行申请加入
        /// </summary>
        Task<ApplyResultInfo> ApplyJoinIntoGroupAsync(string groupId, string description = "");

        /// <summary>
        /// Members are passed as user addresses, and the result comes back as a CreateGroupOutcome,
        /// not a bool.
        /// </summary>
        Task<CreateGroupOutcome> CreateGroupAsync(string groupName, IEnumerable<LocalUserAddress> members);

        Task<bool> ExitGroupAsync(string groupId);

        /// <summary>
        /// 解散组
        /// </summary>
        /// <param name="groupId">group id</param>
        Task<bool> DismissGroupAsync(string groupId);

        /// <summary>
        /// 改变房间成员
        /// </summary>
        /// <param name="groupId">group id</param>
        Task<ChangeMemberStatus> ChangeGroupMembersAsync(string groupId, IEnumerable<LocalUserAddress> addedMembers, IEnumerable<LocalUserAddress> removedMembers);

        /// <summary>
        /// Returns a Task even though the name has no Async suffix.
        /// </summary>
        Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword);

        IEnumerable<LocalApplyJoinGroupInfo> GetAllApplyJoinGroupInfInfoes();
    }
}
