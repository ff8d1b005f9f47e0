/*
 * Keeps the client's list of groups and each group's member list in step with the server and the
 * local store. Events from VCloudClientManager.Community and MessageCenter are subscribed in the
 * constructor and detached on dispose, and they add, replace or drop groups. The public async
 * methods call the server and change local state only from what it returns. State lives in three
 * places that each change keeps together: the _groups notification list, whose changes reach the
 * base class through OncollectionChangedCallback; the GroupMembers cache keyed by group id; and
 * LocalDataManager rows, where departed members are mostly flagged IsRemoved rather than deleted.
 * GroupMembers exists only after LoadDataBeforeShowMainPage has run LoadLocalGroups.
 */
namespace Alsaren.vCloud.Common.Client.Managers.Community
{
    using Alsaren.IUS.Common.Log;

    using Alsaren.IUS.Common.Args;

    using Alsaren.vCloud.Common.Client.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Alsaren.IUS.Common;
    using Alsaren.vCloud.Common.Client.Common.Enums;
    using Alsaren.vCloud.Protocol.Infrastructures;

    /// <summary>
    /// The group manager.
    /// </summary>
    public class GroupManager : AddressManagerBase<LocalGroupAddress>, IGroupManager
    {
        /// <summary>
        /// Groups currently known to the client. Every Add, AddRange and Remove on it reaches
        /// OncollectionChangedCallback, so the base address manager sees the same changes.
        /// </summary>
        private NotificationList<LocalGroupAddress> _groups;

        /// <summary>
        /// Occurs when group members changed.
        /// </summary>
        public event EventHandler<GroupChangedMembersArgs> GroupMembersChanged;

        /// <summary>
        /// Occurs when join in group received.
        /// </summary>
        public event EventHandler<ApplyJoinInGroupEventArgs> JoinInGroupReceived;

        /// <summary>
        /// Gets or sets, the group members.
        /// </summary>
        public Dictionary<string, List<LocalTableMember>> GroupMembers { get; private set; }

        /// <summary>
        /// Gets all groups.
        /// </summary>
        public IEnumerable<LocalGroupAddress> Groups => this._groups;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupManager"/> class.
        /// </summary>
        public GroupManager()
        {
            // The list reports its changes to OncollectionChangedCallback. The handlers below all
            // read or change _groups, which is why it is created before any of them is attached.
            this._groups = new NotificationList<LocalGroupAddress>(OncollectionChangedCallback, 4);
            // Each handler attached here is detached in OnDisposeManagedResource. A handler added
            // here also needs a matching detach there, or the event source keeps this instance and
            // keeps calling it.
            VCloudClientManager.Community.GroupsLoaded += this.OnGroupLoaded;
            VCloudClientManager.Community.ApplyJoinInGroupReceived += this.OnApplyJoinInGroupReceived;
            VCloudClientManager.Community.GroupMemberRemoved += this.OnGroupMemberRemoved;
            VCloudClientManager.Community.JoinGroupAllowed += this.OnJoinGroupAllowed;
            VCloudClientManager.Community.GroupCreated += this.OnGroupCreated;
            VCloudClientManager.MessageCenter.ChatTableCreated += this.OnTableCreated;
            VCloudClientManager.Community.GroupDismissed += this.OnGroupDismissed;
        }

        private void OncollectionChangedCallback(object sender, CollectionChangedArgs<LocalGroupAddress> e)
        {
            // Hands the added and removed groups to the base class so that address-level
            // bookkeeping follows every change to _groups.
            this.OnAddressCollectionChanged(e.AddedItems, e.RemovedItems);
        }

        /// <inheritdoc />
        public void LoadDataBeforeShowMainPage()
        {
            // GroupMembers is created here, through LoadLocalGroups. Handlers and methods that
            // read GroupMembers without a null check depend on this call having run first.
            Logger.WriteLineInfo("Begin GroupManager OnLogin ");
            this.LoadLocalGroups();
            Logger.WriteLineInfo("End GroupManager OnLogin ");
        }

        private void OnJoinGroupAllowed(object sender, LocalGroupAddress e)
        {
            // A group already held is not added again, and its member entry is added only once
            // LoadLocalGroups has created GroupMembers and only if the group has none yet.
            if (this._groups.FirstOrDefault(g => g.Id == e.Id) == null)
            {
                this._groups.Add(e);
            }
            if (this.GroupMembers != null && !this.GroupMembers.ContainsKey(e.Id))
            {
                this.GroupMembers.Add(e.Id, new List<LocalTableMember>());
            }
        }

        private void OnGroupMemberRemoved(object sender, GroupMemberRemovedArgs e)
        {
            // Events for a group this manager does not hold are ignored.
            LocalGroupAddress existingGroup = this._groups.FirstOrDefault(m => m.Id == e.GroupId);

            if (existingGroup != null)
            {
                // If the removed member is the signed-in account, the user has left the group, so
                // the whole group is dropped locally. Any other member is removed only from the
                // member list.
                if (e.MemberId == LocalDataManager.AccountId)
                {
                    this.DeleteGroup(existingGroup);
                }
                else
                {
                    this.DeleteGroupMember(e.GroupId, e.MemberId);
                }
            }
        }

        /// <summary>
        /// Replaces GroupMembers with a new dictionary on each call but never clears _groups. A
        /// group already in _groups is therefore skipped and gets no entry in the new dictionary.
        /// </summary>
        private void LoadLocalGroups()
        {
            this.GroupMembers = new Dictionary<string, List<LocalTableMember>>();
            List<LocalGroupAddress> localGroups = LocalDataManager.GetAll<LocalGroupAddress>().ToList();

            // Adds are made inside the scope returned by LockOnCollectionChanged, which ends when
            // the loop finishes.
            using (this._groups.LockOnCollectionChanged())
            {
                foreach (LocalGroupAddress group in localGroups)
                {
                    if (this._groups.FirstOrDefault(g => g.Id == group.Id) == null)
                    {
                        this._groups.Add(group);

                        // Rows flagged IsRemoved are left out, because departed members stay in
                        // the store as flagged rows.
                        List<LocalTableMember> groupMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == group.Id && !m.IsRemoved).ToList();
                        this.GroupMembers.Add(group.Id, groupMembers);
                    }
                }
            }
        }

        /// <summary>
        /// Treats newGroups as the full server list. Example: local {A, B} and server {B, C} gives
        /// C added to _groups and stored, and A removed through DeleteGroup. B is left as it is.
        /// Added groups get no GroupMembers entry here.
        /// </summary>
        private void OnGroupLoaded(object sender, IList<LocalGroupAddress> newGroups)
        {
            IEnumerable<string> newGroupIds = newGroups.Select(n => n.Id);
            IEnumerable<string> oldGroupIds = this._groups.Select(m => m.Id);

            using (this._groups.LockOnCollectionChanged())
            {
                // Materialised with ToList before AddRange. oldGroupIds is a lazy view over
                // _groups, so a later evaluation would already include the added groups.
                var addedGroups = newGroups.Where(m => !oldGroupIds.Contains(m.Id)).ToList();
                if (addedGroups.Any())
                {
                    this._groups.AddRange(addedGroups);
                    LocalDataManager.StoreMany(addedGroups);
                }

                // Computed after the adds. Added groups come from newGroups, so they can never be
                // selected for deletion. ToList also copies the matches, so DeleteGroup can remove
                // them from _groups during ForEach.
                var deletedGroups = this._groups.Where(m => !newGroupIds.Contains(m.Id)).ToList();
                deletedGroups.ForEach(this.DeleteGroup);
            }
        }

        private void OnGroupCreated(object sender, LocalGroupAddress groupAddress)
        {
            // A duplicate GroupCreated event for a group already held is ignored, so neither the
            // list nor the store gets a second entry.
            string[] existingGroupIds = this._groups.Select(m => m.Id).ToArray();
            bool groupExists = existingGroupIds.Contains(groupAddress.Id);

            if (!groupExists)
            {
                this._groups.Add(groupAddress);
                LocalDataManager.Store(groupAddress);
            }
        }

        private void OnGroupDismissed(object sender, string groupId)
        {
            // Looked up by id so that DeleteGroup receives the instance actually held in _groups.
            LocalGroupAddress existingGroup = this._groups.FirstOrDefault(x => x.Id == groupId);

            // If the deleted group doesn't exist within the dataset of this manager, do nothing.
            if (existingGroup != null)
            {
                this.DeleteGroup(existingGroup);
            }
        }

        /// <summary>
        /// The get all apply join group informations.
        /// </summary>
        public IEnumerable<LocalApplyJoinGroupInfo> GetAllApplyJoinGroupInfInfoes()
        {
            // Returns every stored join request, newest first by CreateTime. CreateTime is the
            // local time at which OnApplyJoinInGroupReceived stored the request.
            return LocalDataManager.GetAll<LocalApplyJoinGroupInfo>().OrderByDescending(m => m.CreateTime);
        }

        /// <summary>
        /// Search group addresses by keyword.
        /// </summary>
        /// <param name="keyword">
        /// The keyword.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        public async Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword)
        {
            try
            {
                // Any failure is logged and turned into an empty result, so callers never see the
                // exception.
                return await VCloudClientManager.Community.SearchGroupAddress(keyword);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Search group address failed {ex}");
            }

            return new List<LocalGroupAddress>();
        }

        /// <inheritdoc />
        public async Task<bool> AcceptJoinIntoGroupAsync(LocalApplyJoinGroupInfo applyJoinGroupInfo)
        {
            // Stays false for any outcome other than AcceptApplyEnum.Success, or when an exception
            // is thrown. Either way no local state changes before the server call returns.
            bool joinGroupResult = false;

            try
            {
                var acceptApplyEnum = await VCloudClientManager.Community.AcceptJoinIntoGroupAsync(applyJoinGroupInfo.Id);
                joinGroupResult = acceptApplyEnum == AcceptApplyEnum.Success;
                if (joinGroupResult)
                {
                    // The sender is added to the members only if this group's members are loaded;
                    // otherwise the request is still marked Accept and true is returned.
                    if (applyJoinGroupInfo.GroupId != null && this.GroupMembers.ContainsKey(applyJoinGroupInfo.GroupId))
                    {
                        LocalTableMember localTableMember = new LocalTableMember()
                                                                {
                                                                    TableId =
                                                                        applyJoinGroupInfo
                                                                            .GroupId,
                                                                    MemberId =
                                                                        applyJoinGroupInfo
                                                                            .SenderId,
                                                                    SmallAvatar =
                                                                        applyJoinGroupInfo
                                                                            .SmallAvatar
                                                                };
                        this.GroupMembers[applyJoinGroupInfo.GroupId].Add(localTableMember);
                        // An existing row for the same sender and group is deleted first, so the
                        // stored row for the sender is replaced rather than doubled.
                        LocalDataManager.Delete<LocalTableMember>(
                                                                  m =>
                                                                  m.MemberId == applyJoinGroupInfo.SenderId &&
                                                                  m.TableId == applyJoinGroupInfo.GroupId);
                        LocalDataManager.Store<LocalTableMember>(localTableMember);
                        applyJoinGroupInfo.ApplyStatus = ApplyStatus.Accept;
                        LocalDataManager
                            .Store<LocalApplyJoinGroupInfo>(applyJoinGroupInfo);
                    }
                    else
                    {
                        applyJoinGroupInfo.ApplyStatus = ApplyStatus.Accept;
                        LocalDataManager
                            .Store<LocalApplyJoinGroupInfo>(applyJoinGroupInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Accept join into group async {ex}");
            }

            return joinGroupResult;
        }

        /// <summary>
        /// The get group detail async.
        /// </summary>
        public async Task<GroupDetail> GetGroupDetailAsync(string groupId)
        {
            // Stays null if the server call throws, and callers get null in that case.
            GroupDetail groupDetail = null;

            try
            {
                groupDetail = await VCloudClientManager.Community.GetGroupDetailAsync(groupId);
                if (groupDetail != null)
                {
                    // A group the server reports as deleted is dropped locally. The detail is
                    // still returned to the caller.
                    if (groupDetail.IsDeleted)
                    {
                        var deleteGroupAddress = this._groups.FirstOrDefault(m => m.Id == groupDetail.Id);
                        if (deleteGroupAddress != null)
                        {
                            this.DeleteGroup(deleteGroupAddress);
                        }
                    }
                    else
                    {
                        // For a live group the server's member list becomes the new member list
                        // through UpdateGroupMembers, which also raises GroupMembersChanged if the
                        // list differs.
                        this.UpdateGroupMembers(groupDetail.Id, groupDetail.Members);
                    }
                }
                
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Get group detail async failed {ex}");
            }

            return groupDetail;
        }

        /// <summary>
        /// Apply join into group.
        /// </summary>
        /// <param name="groupId">
        /// The group id.
        /// </param>
        /// <param name="description">
        /// The description.
        /// </param>
        public async Task<ApplyResultInfo> ApplyJoinIntoGroupAsync(
            string groupId,
            string description = "")
        {
            try
            {
                // The request is sent with ApplyType.JoinInGroup. Nothing is stored locally until
                // a join is allowed, which arrives through OnJoinGroupAllowed.
                return await VCloudClientManager.Community.ApplyAsync(Alsaren.vCloud.Protocol.Messages.Client.AddressBook.ApplyType.JoinInGroup, groupId, description);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Apply join into group async failed {ex}");
            }

            // Failure result with an empty id, returned only when the call threw.
            return new ApplyResultInfo(string.Empty, ApplyResult.Fail);
        }

        /// <summary>
        /// Create new group async.
        /// </summary>
        /// <param name="groupName">
        /// The group name.
        /// </param>
        /// <param name="members">
        /// The members.
        /// </param>
        public async Task<CreateGroupOutcome> CreateGroupAsync(string groupName, IEnumerable<LocalUserAddress> members)
        {
            // Materialises members once, so the id projection below does not enumerate a lazy
            // sequence more than once.
            var existedMembers = members as LocalUserAddress[] ?? members.ToArray();
            try
            {
                var group = await VCloudClientManager.Community.CreateGroupAsync(groupName, existedMembers.Select(m => m.Id).ToArray());
                // Only a Success outcome changes local state. Other statuses are returned
                // unchanged. The new group gets only Name and Id and no GroupMembers entry, which
                // is filled later through UpdateGroupMembers.
                if (group.CreateGroupStatus == CreateGroupStatus.Success)
                {
                    LocalGroupAddress groupAddress = new LocalGroupAddress()
                                                         {
                                                             Name = groupName,
                                                             Id = group.Id
                                                         };
                    this._groups.Add(groupAddress);

                    LocalDataManager.Store<LocalGroupAddress>(groupAddress);
                }

                return group;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Create group async failed {ex}");
            }

            return new CreateGroupOutcome(CreateGroupStatus.Fail);
        }

        /// <summary>
        /// Exit from group async.
        /// </summary>
        /// <param name="groupId">
        /// The group id.
        /// </param>
        public async Task<bool> ExitGroupAsync(string groupId)
        {
            bool exitResult = false;
            // The server is contacted only for a group held locally. For an unknown id the method
            // returns false without a call.
            var existingGroup = this._groups.FirstOrDefault(x => x.Id == groupId);

            if (existingGroup != null)
            {
                try
                {
                    exitResult = await VCloudClientManager.Community.ExitFromGroupAsync(groupId);
                    if (exitResult)
                    {
                        // Local removal waits for the server to confirm the exit, so a failed exit
                        // leaves the group in place.
                        this.DeleteGroup(existingGroup);
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Exit group async failed {ex}");
                }
            }

            return exitResult;
        }

        /// <summary>
        /// Dismiss the group with given id.
        /// </summary>
        /// <param name="groupId">The given id.</param>
        /// <returns>The task awaiter.</returns>
        public async Task<bool> DismissGroupAsync(string groupId)
        {
            // Like ExitGroupAsync, only a locally known group is sent to the server. This method
            // does not change local state itself. Local removal goes through DeleteGroup, for
            // example in OnGroupDismissed.
            if (this._groups.FirstOrDefault(m => m.Id == groupId) != null)
            {
                try
                {
                    return await VCloudClientManager.Community.DismissGroupAsync(groupId);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Dismiss group async failed {ex}");
                }
            }

            return false;
        }

        /// <summary>
        /// Change group members async.
        /// </summary>
        /// <param name="groupId">
        /// The group id.
        /// </param>
        /// <param name="addedMembers">
        /// The new members.
        /// </param>
        /// <param name="removedMembers">
        /// The removed members.
        /// </param>
        public async Task<ChangeMemberStatus> ChangeGroupMembersAsync(string groupId, IEnumerable<LocalUserAddress> addedMembers, IEnumerable<LocalUserAddress> removedMembers)
        {
            // The added members are materialised once because they are enumerated twice: for their
            // ids here and again when new rows are built.
            var addMembers = addedMembers as LocalUserAddress[] ?? addedMembers.ToArray();
            List<string> newMemberIds = addMembers.Select(m => m.Id).ToList();
            List<string> removeMemberIds = removedMembers.Select(m => m.Id).ToList();

            try
            {
                ChangeGroupMemberStatus changeGroupMemberStatus = await VCloudClientManager.Community.ChangeGroupMembersAsync(
                                                                      groupId,
                                                                      newMemberIds,
                                                                      removeMemberIds);
                // Local state changes only on Success. Any other status is returned as it is, with
                // nothing stored.
                if (changeGroupMemberStatus.ChangeMemberStatus == ChangeMemberStatus.Success)
                {
                    if (removeMemberIds.Count > 0)
                    {
                        // Join requests whose sender is among the removed members are deleted.
                        // They are matched by SenderId alone, not by GroupId.
                        foreach (var info in LocalDataManager.GetAll<LocalApplyJoinGroupInfo>().ToList())
                        {
                            if (removeMemberIds.Any((string d) => d == info.SenderId))
                            {
                                LocalDataManager.Delete<LocalApplyJoinGroupInfo>(info.Id);
                            }
                        }
                    }

                    List<LocalTableMember> allCurrentMembers = new List<LocalTableMember>();
                    // Members being added who already have a stored row for this group, for
                    // example ones flagged IsRemoved earlier, are revived by clearing the flag
                    // instead of getting a second row.
                    List<LocalTableMember> existedTableMembers = LocalDataManager.GetMany<LocalTableMember>(m => newMemberIds.Contains(m.MemberId) && m.TableId == groupId).ToList();

                    // reset existing group member
                    existedTableMembers.ForEach(
                                                m =>
                                                    {
                                                        m.IsRemoved = false;
                                                    });
                    // Example: adding u1 (stored, flagged) and u2 (never stored) while removing
                    // u3. The u1 row is revived, a new row is built for u2, and the u3 row is
                    // flagged IsRemoved. The cache then gains u1 and u2 and loses u3.
                    allCurrentMembers.AddRange(existedTableMembers);

                    // if new member does not exist at current member collection, covert new user address to table member.
                    var notExistedUsers = addMembers.Where(u => existedTableMembers.All(m => m.MemberId != u.Id))
                                      .Select(m => new LocalTableMember() { MemberId = m.Id, SmallAvatar = m.SmallAvatar, MemberName = m.DisplayName, TableId = groupId })
                                      .ToList();
                    
                    allCurrentMembers.AddRange(notExistedUsers);

                    // delete removed group member from local saved group member collection and mark IsRemoved.
                    List<LocalTableMember> deleteMembers = LocalDataManager.GetMany<LocalTableMember>(m => removeMemberIds.Contains(m.MemberId) && m.TableId == groupId).ToList();

                    foreach (var del in deleteMembers)
                    {
                        del.IsRemoved = true;
                    }

                    // Removed members keep their rows, now flagged IsRemoved. Rows for current
                    // members are stored after the removed ones.
                    LocalDataManager.StoreMany(deleteMembers);
                    LocalDataManager.StoreMany(allCurrentMembers);

                    // The cache is patched only if this group's members were loaded. Otherwise
                    // only the store changes and no event is raised.
                    if (this.GroupMembers.ContainsKey(groupId))
                    {
                        this.GroupMembers[groupId].AddRange(allCurrentMembers);
                        // Runs after the AddRange, so any removed id that was also in the list
                        // just added is taken out again.
                        this.GroupMembers[groupId].RemoveAll(m => removeMemberIds.Contains(m.MemberId));

                        // Raise the event without updated members so that all members of the group are refreshed.
                        this.GroupMembersChanged?.Invoke(this, new GroupChangedMembersArgs(groupId, null));
                    }
                }

                return changeGroupMemberStatus.ChangeMemberStatus;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Change Group Members Async {ex}");
            }

            return ChangeMemberStatus.Fail;
        }

        private void OnTableCreated(object sender, LocalChatTable e)
        {
            // Materialised once, because the same list is stored or compared below.
            List<LocalTableMember> localTableMembers = e.TableMembers.ToList();

            string groupId = e.Id;
            // For a one-to-one table, the stored members for the table id are replaced wholesale
            // and GroupMembers is not touched. Group tables go through UpdateGroupMembers, which
            // diffs and raises events.
            if (!e.IsGroup)
            {
                LocalDataManager.Delete<LocalTableMember>(m => m.TableId == groupId);
                LocalDataManager.StoreMany<LocalTableMember>(localTableMembers);
                return;
            }

            this.UpdateGroupMembers(groupId, localTableMembers);
        }

        /// <summary>
        /// Makes localTableMembers the group's member list in both cache and store, and raises
        /// GroupMembersChanged only when something differs. SequenceEqual compares order as well as
        /// element equality.
        /// </summary>
        private void UpdateGroupMembers(string groupId, List<LocalTableMember> localTableMembers)
        {
            bool sameMembers = false;
            if (!this.GroupMembers.ContainsKey(groupId))
            {
                // With no cache entry yet, the list is compared with the stored live rows instead.
                // The new list becomes the cache entry either way.
                if (LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == groupId && !m.IsRemoved).ToList().SequenceEqual(localTableMembers))
                {
                    sameMembers = true;
                }

                this.GroupMembers.Add(groupId, localTableMembers);
            }
            else if (this.GroupMembers[groupId].SequenceEqual(localTableMembers))
            {
                sameMembers = true;
            }
            

            if (!sameMembers)
            {
                // Diffs the incoming list against every stored row for the group by MemberId,
                // including flagged rows. Example: stored {u1, u2 flagged} and incoming {u2, u3}.
                // u1 is flagged removed, u3 is stored as new, and u2 has its flag cleared.
                var oldLocalTableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == groupId);
                var deleteMembers =
                    oldLocalTableMembers.Where(m => localTableMembers.All(t => t.MemberId != m.MemberId)).ToList();
                var newMembers = localTableMembers
                    .Where(x => oldLocalTableMembers.All(t => t.MemberId != x.MemberId)).ToList();

                foreach (var member in deleteMembers)
                {
                    member.IsRemoved = true;
                }

                LocalDataManager.StoreMany(deleteMembers);
                // New members are stored as the caller's objects; a returning member whose row was
                // flagged IsRemoved has the flag cleared and is stored again.
                LocalDataManager.StoreMany(newMembers);

                var returningMembers = oldLocalTableMembers
                    .Where(m => m.IsRemoved && localTableMembers.Any(t => t.MemberId == m.MemberId)).ToList();
                returningMembers.ForEach(m => m.IsRemoved = false);
                LocalDataManager.StoreMany(returningMembers);

                // Of the live stored rows, picks those whose MemberName differs from the incoming
                // entry with the same MemberId. Only these are reported in the event.
                List<LocalTableMember> updateTableMembers =
                    LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == groupId && !m.IsRemoved).ToList()
                        .Where(x => localTableMembers.FirstOrDefault(t => t.MemberId == x.MemberId && t.MemberName != x.MemberName) != null).ToList();

                foreach (LocalTableMember updateTableMember in updateTableMembers)
                {
                    foreach (LocalTableMember currentTableMember in localTableMembers)
                    {
                        if (updateTableMember.MemberId == currentTableMember.MemberId)
                        {
                            updateTableMember.MemberName = currentTableMember.MemberName;
                        }
                    }
                }

                // Each renamed row is deleted and then stored again with the new name.
                LocalDataManager.DeleteMany(updateTableMembers);
                LocalDataManager.StoreMany(updateTableMembers);

                // The cache takes the caller's list itself, so later changes to
                // GroupMembers[groupId] change that list.
                this.GroupMembers[groupId] = localTableMembers;
                
                // Unlike the null passed elsewhere to request a full refresh, this passes only the
                // renamed members. The list is empty when the only changes were joins and leaves.
                this.GroupMembersChanged?.Invoke(this, new GroupChangedMembersArgs(groupId, updateTableMembers));
            }
        }

        /// <summary>
        /// The shared removal path for leave, dismiss, server deletion and sync. It drops the
        /// group's chat table through IMessageManager, removes the group from _groups (which
        /// notifies the base class), and deletes its stored row.
        /// </summary>
        private void DeleteGroup(LocalGroupAddress existingGroup)
        {
            AppManager.Instance.GetManager<IMessageManager>().RemoveChatTable(existingGroup.Id, true);

            this._groups.Remove(existingGroup);
            LocalDataManager.Delete(existingGroup);

            // Member rows and this group's join requests are cleaned up only when the group has a
            // GroupMembers entry. For a group never loaded into the cache, only its address and
            // chat table go.
            if (this.GroupMembers.ContainsKey(existingGroup.Id))
            {
                LocalDataManager.Delete<LocalTableMember>(m => m.TableId == existingGroup.Id);

                List<LocalTableMember> groupMemberList;
                if (this.GroupMembers.TryGetValue(existingGroup.Id, out groupMemberList))
                {
                    // Only join requests for this group are deleted.
                    foreach (var info in LocalDataManager.GetAll<LocalApplyJoinGroupInfo>().ToList())
                    {
                        if (info.GroupId == existingGroup.Id)
                        {
                            LocalDataManager.Delete<LocalApplyJoinGroupInfo>(info.Id);
                        }
                    }
                }

                // Removing the entry last keeps the cache from holding members of a group that no
                // longer exists.
                this.GroupMembers.Remove(existingGroup.Id);
            }
        }

        private void DeleteGroupMember(string groupId, string memberId)
        {
            // Acts only on a loaded, cached member. For a member not in the cache, the store is
            // left alone too.
            if (this.GroupMembers.ContainsKey(groupId))
            {
                LocalTableMember groupMember =
                    this.GroupMembers[groupId].FirstOrDefault(m => m.MemberId == memberId && m.TableId == groupId);
                if (groupMember != null)
                {
                    this.GroupMembers[groupId].Remove(groupMember);
                    // Unlike UpdateGroupMembers and ChangeGroupMembersAsync, this deletes the
                    // stored row instead of flagging it IsRemoved.
                    LocalDataManager.Delete<LocalTableMember>(
                                 d => d.MemberId == groupMember.MemberId && d.TableId == groupMember.TableId);
                    // A null member list asks listeners to refresh the whole group.
                    this.GroupMembersChanged?.Invoke(this, new GroupChangedMembersArgs(groupId, null));
                }
            }
        }

        private void OnApplyJoinInGroupReceived(object sender, ApplyJoinInGroupEventArgs e)
        {
            // Saved before the event is raised, so a subscriber that reloads join requests already
            // finds this one. Storing another request with the same AppllyId replaces or adds
            // according to LocalDataManager's rules for Store.
            LocalDataManager.Store<LocalApplyJoinGroupInfo>(
                                                            new LocalApplyJoinGroupInfo()
                                                                {
                                                                    Id = e.AppllyId,
                                                                    SenderId = e.SenderId,
                                                                    CreateTime = DateTime.Now,
                                                                    GroupId = e.GroupId,
                                                                    ApplyStatus = ApplyStatus.Unhandle,
                                                                    RequestMessage = e.ApplyMessage,
                                                                    SenderName = e.SenderName,
                                                                    SmallAvatar = e.SenderSmallAvatar
                                                                });
            this.JoinInGroupReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Dispose managed resources.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            // Detaches the seven handlers attached in the constructor. Without this, the sources
            // would keep this instance and keep calling its handlers after disposal.
            VCloudClientManager.Community.GroupsLoaded -= this.OnGroupLoaded;
            VCloudClientManager.Community.ApplyJoinInGroupReceived -= this.OnApplyJoinInGroupReceived;
            VCloudClientManager.Community.GroupMemberRemoved -= this.OnGroupMemberRemoved;
            VCloudClientManager.Community.JoinGroupAllowed -= this.OnJoinGroupAllowed;
            VCloudClientManager.MessageCenter.ChatTableCreated -= this.OnTableCreated;
            VCloudClientManager.Community.GroupCreated -= this.OnGroupCreated;
            VCloudClientManager.Community.GroupDismissed -= this.OnGroupDismissed;
        }

        /// <summary>
        /// The clear cache.
        /// </summary>
        public void ClearCache()
        {
            // Only the in-memory state is cleared. Stored rows remain and are read back by the
            // next LoadLocalGroups.
            this._groups.Clear();
            // Null-conditional because GroupMembers is null until LoadLocalGroups has run.
            this.GroupMembers?.Clear();
        }
    }
}
