/*
 * Declares the community feature. It covers contacts and groups: searching, friend and group
 * applications and accepting them, deleting friends, creating groups, changing members, leaving
 * and dismissing groups, user and group details, and matching local contacts to users. Incoming
 * notices, such as applications, deletions, new members and dismissals, arrive as events.
 */
using System;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using System.Collections.Generic;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Protocol.Messages.Client.AccountAssign;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces
{
    public interface ICommunity : IFeature
    {
        event EventHandler<IList<LocalUserAddress>> ContactsLoaded;
        event EventHandler<IList<LocalGroupAddress>> GroupsLoaded;
        event EventHandler<ApplyBeFriendEventArgs> ApplyBeFriendReceived;
        event EventHandler<ApplyJoinInGroupEventArgs> ApplyJoinInGroupReceived;
        event EventHandler<string> DeleteFriendReceived;
        event EventHandler<LocalUserAddress> CreateFriendshipReceived;
        event EventHandler<GroupMemberRemovedArgs> GroupMemberRemoved;
        event EventHandler<LocalGroupAddress> JoinGroupAllowed;
        event EventHandler<LocalGroupAddress> GroupCreated;
        event EventHandler<string> GroupDismissed;

        /// <summary>
        /// Search users and groups by keyword, and return the matches as sequences.
        /// </summary>
        Task<IEnumerable<LocalUserAddress>> SearchUserAddress(string keyword);

        Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword);

        Task<AcceptApplyEnum> AcceptJoinIntoGroupAsync(string applyId);

        Task<AcceptApplyEnum> AcceptBeFriendAsync(string applyId);

        /// <summary>
        /// One method covers every ApplyType, taking the target id and a description.
        /// </summary>
        Task<ApplyResultInfo> ApplyAsync(ApplyType applyType, string targetId, string description);

        Task<bool> DeleteFriendAsync(string friendId);

        Task<UserDetail> GetUserDetailAsync(string userId);

        /// <summary>
        /// The blocking counterpart of GetUserDetailAsync, which returns the detail directly.
        /// </summary>
        UserDetail GetUserDetail(string userId);

        Task<GroupDetail> GetGroupDetailAsync(string groupId);

        /// <summary>
        /// Returns void, so through this interface the loaded lists reach callers only via
        /// ContactsLoaded and GroupsLoaded.
        /// </summary>
        void LoadAllAddresses();

        Task<bool> ExitFromGroupAsync(string groupId);

        Task<bool> DismissGroupAsync(string groupId);

        /// <summary>
        /// Adds and removes members in one call, taking a separate id sequence for each.
        /// </summary>
        Task<ChangeGroupMemberStatus> ChangeGroupMembersAsync(string groupId, IEnumerable<string> newMemberIds, IEnumerable<string> removeMemberIds);

        Task<CreateGroupOutcome> CreateGroupAsync(string groupName, string[] userIds);

        Task<IEnumerable<ContactInfo>> GetUserByLocalContact(IEnumerable<ContactInfo> contacts);
        /// <summary>
        /// Also returns void, so its results can only come back through the declared events.
        /// </summary>
        void LoadSystemMessages();

        Task<IEnumerable<string>> GetApplyForms(string accountId, IEnumerable<string> contactIds);
    }
}
