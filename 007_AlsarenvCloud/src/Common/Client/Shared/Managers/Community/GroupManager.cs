/*
 * Keeps the client's chat groups and each group's member list in step across three places: an
 * in-memory notifying list of groups, a dictionary of member lists keyed by group id, and the
 * local store reached through LocalDataManager. The constructor subscribes to community and
 * message-center events, and those handlers apply server-side changes locally. The public async
 * methods call the community service and, on success, make the matching local changes themselves.
 * LoadDataBeforeShowMainPage must run first, because it creates the GroupMembers dictionary that
 * several paths index without a null check. Member diffs go through UpdateGroupMembers, and each
 * single-group removal goes through DeleteGroup, which also removes the group's chat table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.CollectionExtention;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Shared.Common.Enums;
using Alsaren.vCloud.Common.Client.Shared.ManagedConnections.SignalR.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Messages.Client.AddressBook;
using System.Linq.Expressions;


namespace Alsaren.vCloud.Common.Client.Shared.Managers.Community
{
    /// <summary>
    /// Group list changes reach the base class through the collection callback, and member list
    /// changes are announced through GroupMembersChanged.
    /// </summary>
    public class GroupManager : AddressManagerBase<LocalGroupAddress>, IGroupManager, ILoadDataBeforeShowMainPageManager
    {

        /// <summary>
        /// Raised with null as its member argument after adds, removes or single removals, and with
        /// the renamed members after a diff in UpdateGroupMembers.
        /// </summary>
        public event EventHandler<GroupChangedMembersArgs> GroupMembersChanged;

        public event EventHandler<ApplyJoinInGroupEventArgs> JoinInGroupReceived;

        /// <summary>
        /// Built with OncollectionChangedCallback, so adds and removes on this list are reported to
        /// the base class.
        /// </summary>
        private NotificationList<LocalGroupAddress> _groups;

        /// <summary>
        /// Cached member lists keyed by group id. It stays null until LoadLocalGroups runs, and
        /// each call replaces it with a new dictionary.
        /// </summary>
        public Dictionary<string, List<LocalTableMember>> GroupMembers { get; private set; }



        public IEnumerable<LocalGroupAddress> Groups
        {
            get
            {
                return _groups;
            }
        }

        public GroupManager()
        {
            // The list must exist before the handlers below are attached, because every handler
            // reads or changes it.
            _groups = new NotificationList<LocalGroupAddress>(OncollectionChangedCallback);

            // Each handler attached here is detached in OnDisposeManagedResource.
            VCloudClientManager.Community.GroupsLoaded += OnGroupLoaded;
            VCloudClientManager.Community.ApplyJoinInGroupReceived += OnApplyJoinInGroupReceived;
            VCloudClientManager.Community.GroupMemberRemoved += OnGroupMemberRemoved;
            VCloudClientManager.Community.JoinGroupAllowed += OnJoinGroupAllowed;
            VCloudClientManager.Community.GroupCreated += OnGroupCreated;
            VCloudClientManager.MessageCenter.ChatTableCreated += OnTableCreated;
            VCloudClientManager.Community.GroupDismissed += OnGroupDismissed;
        }

        private void OncollectionChangedCallback(object sender, Alsaren.IUS.Common.Args.CollectionChangedArgs<LocalGroupAddress> e)
        {
            // Passes only the added and removed items to the base class, which works from those
            // two sets rather than the whole list.
            OnAddressCollectionChanged(e.AddedItems, e.RemovedItems);
        }

        public void LoadDataBeforeShowMainPage()
        {
            Logger.WriteLineInfo("Begin GroupManager OnLogin ");

            LoadLocalGroups();

            Logger.WriteLineInfo("End GroupManager OnLogin ");
        }

        private void OnJoinGroupAllowed(object sender, LocalGroupAddress e)
        {
            // A group already held is not added again, and its member entry is added only once
            // LoadLocalGroups has created GroupMembers and only if the group has none yet.
            if (_groups.FirstOrDefault(g => g.Id == e.Id) == null)
            {
                _groups.Add(e);
            }
            if (GroupMembers != null && !GroupMembers.ContainsKey(e.Id))
            {
                GroupMembers.Add(e.Id, new List<LocalTableMember>());
            }
        }

        private void OnGroupMemberRemoved(object sender, GroupMemberRemovedArgs e)
        {
            var group = _groups.FirstOrDefault(m => m.Id == e.GroupId);
            if (null != group)
            {
                // When the local account is the member removed, the whole group is dropped
                // locally, including its chat table and cached members. Removing anyone else only
                // touches that member's entry.
                if (e.MemberId == LocalDataManager.AccountId)
                {
                    DeleteGroup(group);
                }
                else
                {
                    DeleteGroupMember(e.GroupId, e.MemberId);
                }
            }
        }



        private void LoadLocalGroups()
        {
            // Replacing the dictionary drops every member list cached so far, including lists for
            // groups that the loop below skips.
            GroupMembers = new Dictionary<string, List<LocalTableMember>>();
            var existedGroups = LocalDataManager.GetAll<LocalGroupAddress>().ToList();

            // Every add in the loop happens while the scope returned by LockOnCollectionChanged is
            // held; disposing it at the end of the block ends that scope.
            using (_groups.LockOnCollectionChanged())
            {
                foreach (var group in existedGroups)
                {
                    // Groups already in memory are skipped, so a repeated load neither duplicates
                    // a group nor reloads its members.
                    var existingGroup = _groups.FirstOrDefault(g => g.Id == group.Id);
                    if (null == existingGroup)
                    {
                        _groups.Add(group);

                        // Only stored member rows not flagged as removed are cached. Removal is
                        // kept as a flag on the row rather than by deleting it.
                        var groupMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == group.Id && !m.IsRemoved).ToList();
                        GroupMembers.Add(group.Id, groupMembers);
                    }
                }
            }
        }

        private void OnGroupLoaded(object sender, IList<LocalGroupAddress> newGroups)
        {
            // This is the full server list. Any local group whose id is missing from it is
            // deleted.
            var newGroupIds = newGroups.Select(n => n.Id);
            // This query is deferred over _groups. The ToList on the added groups evaluates it
            // before AddRange, so the new groups do not yet count as old.
            var oldGroupIds = _groups.Select(m => m.Id);

            using (_groups.LockOnCollectionChanged())
            {
                // Example: local groups g1 and g2, server sends g2 and g3. g3 is added and stored,
                // then g1 is found missing and deleted.
                var addedGroups = newGroups.Where(m => !oldGroupIds.Contains(m.Id)).ToList();

                if (addedGroups.Any())
                {
                    _groups.AddRange(addedGroups);
                    LocalDataManager.StoreMany(addedGroups);
                }

                // This runs after the adds. The new groups appear in the server list, so they are
                // never removed here. ToList copies the list because DeleteGroup removes from
                // _groups while the loop runs.
                var removedGroups = _groups.Where(m => !newGroupIds.Contains(m.Id)).ToList();
                removedGroups.ForEach(DeleteGroup);
            }


        }

        private void OnGroupCreated(object sender, LocalGroupAddress groupAddress)
        {
            var allExistedIds = _groups.Select(m => m.Id);
            // Duplicate create events are ignored, so a group is stored only once.
            if (!allExistedIds.Contains(groupAddress.Id))
            {
                _groups.Add(groupAddress);
                LocalDataManager.Store(groupAddress);
            }
        }

        /// <summary>
        /// Groups that are unknown locally are ignored.
        /// </summary>
        private void OnGroupDismissed(object sender, string groupId)
        {
            var existingGroup = _groups.FirstOrDefault(x => x.Id == groupId);
            if (null != existingGroup)
            {
                DeleteGroup(existingGroup);
            }
        }

        public IEnumerable<LocalApplyJoinGroupInfo> GetAllApplyJoinGroupInfInfoes()
        {
            // Returns stored join requests for all groups, newest CreateTime first.
            return LocalDataManager.GetAll<LocalApplyJoinGroupInfo>().OrderByDescending(m => m.CreateTime);
        }

        /// <summary>
        /// Any failure is logged and returns an empty list, so callers see the same result as a
        /// search with no matches.
        /// </summary>
        public async Task<IEnumerable<LocalGroupAddress>> SearchGroupAddress(string keyword)
        {
            try
            {
                return await VCloudClientManager.Community.SearchGroupAddress(keyword);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Search group address failed {e}");
            }

            return new List<LocalGroupAddress>();
        }

        public async Task<bool> AcceptJoinIntoGroupAsync(LocalApplyJoinGroupInfo applyJoinGroupInfo)
        {
            var joinGroupResult = false;
            try
            {
                // Only AcceptApplyEnum.Success counts as accepted. Any other status returns false
                // and leaves local data unchanged.
                joinGroupResult = await VCloudClientManager.Community.AcceptJoinIntoGroupAsync(applyJoinGroupInfo.Id) == AcceptApplyEnum.Success;

                if (joinGroupResult)
                {
                    // The accepted sender is only recorded when the group's member list is cached;
                    // otherwise the request is still stored as accepted and true is returned.
                    if (applyJoinGroupInfo.GroupId != null && GroupMembers.ContainsKey(applyJoinGroupInfo.GroupId))
                    {
                        var localTableMember = new LocalTableMember
                        {
                            TableId = applyJoinGroupInfo.GroupId,
                            MemberId = applyJoinGroupInfo.SenderId,
                            SmallAvatar = applyJoinGroupInfo.SmallAvatar
                        };
                        GroupMembers[applyJoinGroupInfo.GroupId].Add(localTableMember);

                        // Deleting any stored row for this sender in this group before storing the
                        // new one leaves a single row for that pair.
                        LocalDataManager.Delete<LocalTableMember>(m =>
                            m.MemberId == applyJoinGroupInfo.SenderId && m.TableId == applyJoinGroupInfo.GroupId);
                        LocalDataManager.Store(localTableMember);

                        applyJoinGroupInfo.ApplyStatus = ApplyStatus.Accept;
                        LocalDataManager.Store(applyJoinGroupInfo);
                    }
                    else
                    {
                        applyJoinGroupInfo.ApplyStatus = ApplyStatus.Accept;
                        LocalDataManager.Store(applyJoinGroupInfo);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Accept join into group async {e}");
            }

            return joinGroupResult;
        }

        /// <summary>
        /// Returns the server detail even when it marks the group deleted. Returns null when the
        /// call throws.
        /// </summary>
        public async Task<GroupDetail> GetGroupDetailAsync(string groupId)
        {
            GroupDetail groupDetail = null;
            try
            {
                groupDetail = await VCloudClientManager.Community.GetGroupDetailAsync(groupId);

                if (null != groupDetail)
                {
                    // A group deleted on the server is removed locally when it is held. Otherwise
                    // its member list is reconciled through UpdateGroupMembers.
                    if (groupDetail.IsDeleted)
                    {
                        var existingGroup = _groups.FirstOrDefault(m => m.Id == groupDetail.Id);
                        if (existingGroup != null)
                        {
                            DeleteGroup(existingGroup);
                        }

                        
                    }
                    else
                        UpdateGroupMembers(groupDetail.Id, groupDetail.Members);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Get group detail async failed {e}");
            }

            return groupDetail;
        }

        public async Task<ApplyResultInfo> ApplyJoinIntoGroupAsync(string groupId, string description = "")
        {
            try
            {
                // Failures are logged and reported as ApplyResult.Fail with an empty string.
                return await VCloudClientManager.Community.ApplyAsync(ApplyType.JoinGroup, groupId, description);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Apply join into group async failed {e}");
            }

            return new ApplyResultInfo(string.Empty, ApplyResult.Fail);
        }

        public async Task<CreateGroupOutcome> CreateGroupAsync(string groupName, IEnumerable<LocalUserAddress> members)
        {
            // Uses the sequence directly when it is already an array; otherwise it is copied into
            // one before the id projection.
            var localUserAddresses = members as LocalUserAddress[] ?? members.ToArray();
            try
            {
                var createGroupOutcome =
                    await VCloudClientManager.Community.CreateGroupAsync(groupName,
                        localUserAddresses.Select(m => m.Id).ToArray());
                if (createGroupOutcome.CreateGroupStatus == CreateGroupStatus.Success)
                {
                    // Only the name and the id returned by the server are kept locally. Members
                    // are not cached here.
                    var newGroup = new LocalGroupAddress
                    {
                        Name = groupName,
                        Id = createGroupOutcome.Id
                    };
                    _groups.Add(newGroup);
                    LocalDataManager.Store(newGroup);
                }

                // Non-success outcomes are returned as they are, with no local change. A thrown
                // exception becomes CreateGroupStatus.Fail.
                return createGroupOutcome;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Create group async failed {e}");
            }
            return new CreateGroupOutcome(CreateGroupStatus.Fail);
        }

        public async Task<bool> ExitGroupAsync(string groupId)
        {
            var exitResult = false;
            // Groups not held locally return false without calling the server.
            var existingGroup = _groups.FirstOrDefault(m => m.Id == groupId);
            if (existingGroup != null)
            {
                try
                {
                    exitResult = await VCloudClientManager.Community.ExitFromGroupAsync(groupId);
                    // The group is removed locally only when the server confirms the exit.
                    if(exitResult)
                        DeleteGroup(existingGroup);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Exit group async failed {e}");
                }
            }

            return exitResult;
        }

        public async Task<bool> DismissGroupAsync(string groupId)
        {
            // Only groups held locally are sent to the server. The group stays in the list here;
            // in this class only the GroupDismissed handler removes a dismissed group.
            var existingGroup = _groups.FirstOrDefault(m => m.Id == groupId);
            if (null != existingGroup)
            {
                try
                {
                    return await VCloudClientManager.Community.DismissGroupAsync(groupId);
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Dismiss group async failed {e}");
                }
            }

            return false;
        }

        public async Task<ChangeMemberStatus> ChangeGroupMembersAsync(string groupId, IEnumerable<LocalUserAddress> addedMembers, IEnumerable<LocalUserAddress> removedMembers)
        {
            // Copies the added members to an array once, because they are read twice: for their
            // ids and again when new rows are built.
            var localUserAddresses = addedMembers as LocalUserAddress[] ?? addedMembers.ToArray();
            var newMemberIds = localUserAddresses.Select(m => m.Id).ToList();
            var removeMemberIds = removedMembers.Select(m => m.Id).ToList();
            try
            {
                var changeGroupMembersStatus =
                    await VCloudClientManager.Community.ChangeGroupMembersAsync(groupId, newMemberIds, removeMemberIds);

                if (changeGroupMembersStatus.ChangeMemberStatus == ChangeMemberStatus.Success)
                {
                    if (removeMemberIds.Count > 0)
                    {
                        // Join requests from removed members are deleted for every group, because
                        // only SenderId is compared, not GroupId.
                        var existedLocalApplyJoinGroupInfos = LocalDataManager.GetAll<LocalApplyJoinGroupInfo>().ToList();
                        foreach (var info in existedLocalApplyJoinGroupInfos)
                        {
                            if (removeMemberIds.Any(d => d == info.SenderId))
                            {
                                LocalDataManager.Delete<LocalApplyJoinGroupInfo>(info.Id);
                            }
                        }
                    }

                    // Gathers the rows for the added members: existing rows are reused with their
                    // removed flag cleared, and members without a row get a new one.
                    var allExistedTableMembers = new List<LocalTableMember>();

                    //get all the existed members
                    var existedTableMembers =
                        LocalDataManager.GetMany<LocalTableMember>(
                            m => newMemberIds.Contains(m.MemberId) && m.TableId == groupId).ToList();

                    //set exited members remove status to false
                    existedTableMembers.ForEach(m => m.IsRemoved = false);
                    allExistedTableMembers.AddRange(existedTableMembers);

                    //get unsaved members
                    var notSavedTableMembers =
                        localUserAddresses.Where(u => existedTableMembers.All(m => m.MemberId != u.Id))
                            .Select(m => new LocalTableMember
                            {
                                MemberId = m.Id,
                                SmallAvatar = m.SmallAvatar,
                                MemberName = m.DisplayName,
                                TableId = groupId
                            });
                    allExistedTableMembers.AddRange(notSavedTableMembers);

                    // Rows for removed members are kept and flagged as removed rather than
                    // deleted, as elsewhere in this class.
                    var deletedLocalTableMembers =
                        LocalDataManager.GetMany<LocalTableMember>(
                            m => removeMemberIds.Contains(m.MemberId) && m.TableId == groupId).ToList();

                    foreach (var deletedLocalTableMember in deletedLocalTableMembers)
                    {
                        deletedLocalTableMember.IsRemoved = true;
                    }
                    LocalDataManager.StoreMany(deletedLocalTableMembers);


                    // Stores both the reused rows and the new ones in one call.
                    LocalDataManager.StoreMany(allExistedTableMembers);

                    // The cache is updated only for groups already cached. Adds are applied before
                    // the removal filter, so a member who is both added and removed ends up
                    // absent.
                    if (GroupMembers.ContainsKey(groupId))
                    {
                        GroupMembers[groupId].AddRange(allExistedTableMembers);
                        GroupMembers[groupId].RemoveAll(m => removeMemberIds.Contains(m.MemberId));
                        GroupMembersChanged?.Invoke(this, new GroupChangedMembersArgs(groupId, null));
                    }
                }

                return changeGroupMembersStatus.ChangeMemberStatus;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Change Group Members Async {e}");
            }

            return ChangeMemberStatus.Fail;
        }

        private void OnTableCreated(object sender, LocalChatTable e)
        {
            // Copies the table's members to a list, which UpdateGroupMembers needs.
            var tableMembers = e.TableMembers.ToList();

            var groupId = e.Id;
            // For non-group tables the stored rows are replaced wholesale. Group tables go through
            // the diff in UpdateGroupMembers, which keeps the removed flags.
            if (!e.IsGroup)
            {
                LocalDataManager.Delete<LocalTableMember>(m => m.TableId == groupId);
                LocalDataManager.StoreMany(tableMembers);
            }
            else
            {
                UpdateGroupMembers(groupId, tableMembers);
            }
        }

        /// <summary>
        /// Caches the incoming list as the group's member list and, when it differs from what was
        /// known, makes the stored rows match it and raises GroupMembersChanged.
        /// </summary>
        private void UpdateGroupMembers(string groupId, List<LocalTableMember> localTableMembers)
        {
            var needNotify = false;
            // With no cached list, the incoming list is compared to the stored active rows, then
            // cached straight away before any diff.
            if (!GroupMembers.ContainsKey(groupId))
            {
                var existedTableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == groupId && !m.IsRemoved).ToList();
                // SequenceEqual compares element by element in order, so a change in count, order
                // or element equality counts as a difference.
                if (!existedTableMembers.SequenceEqual(localTableMembers))
                {
                    needNotify = true;
                }

                GroupMembers.Add(groupId, localTableMembers);
            }
            else
            {
                var existedTableMembers = GroupMembers[groupId];

                if (!existedTableMembers.SequenceEqual(localTableMembers))
                {
                    needNotify = true;
                }
            }

            if (needNotify)
            {
                // Example: stored A, B, and C flagged removed; incoming A, C, D. B is flagged
                // removed, D is inserted, C has its flag cleared, then the active rows A, C and D
                // are read back and checked for name changes.
                var oldLocalTableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == groupId);

                var deletedLocalTableMembers =
                    oldLocalTableMembers.Where(
                        m => localTableMembers.All(t => t.MemberId != m.MemberId)).ToList();

                // Members with no stored row at all are inserted; members whose stored row is
                // flagged as removed have the flag cleared and are stored again below.
                var addLocalTableMembers =
                    localTableMembers.Where(x => oldLocalTableMembers.All(t => t.MemberId != x.MemberId)).ToList();

                foreach (var deletedLocalTableMember in deletedLocalTableMembers)
                {
                    deletedLocalTableMember.IsRemoved = true;
                }
                LocalDataManager.StoreMany(deletedLocalTableMembers);
                LocalDataManager.StoreMany(addLocalTableMembers);

                var reAddedLocalTableMembers =
                    oldLocalTableMembers.Where(
                        m => m.IsRemoved && localTableMembers.Any(t => t.MemberId == m.MemberId)).ToList();
                reAddedLocalTableMembers.ForEach(m => m.IsRemoved = false);
                LocalDataManager.StoreMany(reAddedLocalTableMembers);

                var allNewTableMembers = LocalDataManager.GetMany<LocalTableMember>(m => m.TableId == groupId && !m.IsRemoved).ToList();

                // Selects stored active rows whose id is in the incoming list with a different
                // MemberName.
                var needUpdatTableMembers =
                    allNewTableMembers.Where(
                        m => localTableMembers.FirstOrDefault(t => t.MemberId == m.MemberId && t.MemberName != m.MemberName) != null).ToList();

                foreach (var member in needUpdatTableMembers)
                {
                    foreach (var localTableMember in localTableMembers)
                    {
                        if (member.MemberId == localTableMember.MemberId)
                        {
                            member.MemberName = localTableMember.MemberName;
                        }
                    }
                }
                // Rows with a changed name are deleted and then stored again with the copied name.
                LocalDataManager.DeleteMany(needUpdatTableMembers);
                LocalDataManager.StoreMany(needUpdatTableMembers);

                // The incoming list replaces the cached one, and the renamed rows are passed with
                // the event.
                GroupMembers[groupId] = localTableMembers;
                GroupMembersChanged?.Invoke(this, new GroupChangedMembersArgs(groupId, needUpdatTableMembers));
            }
        }

        private void DeleteGroup(LocalGroupAddress existingGroup)
        {

            //quit group chat
            var messageManager = AppManager.Instance.GetManager<IMessageManager>();
            messageManager.RemoveChatTable(existingGroup.Id, true);

            _groups.Remove(existingGroup);

            LocalDataManager.Delete(existingGroup);

            // Stored member rows and join requests for the group are cleared only when the group
            // has a cached member list.
            if (GroupMembers.ContainsKey(existingGroup.Id))
            {
                
                // Deletes every stored row for the group, including rows flagged as removed.
                LocalDataManager.Delete<LocalTableMember>(m => m.TableId == existingGroup.Id);
                if (GroupMembers.TryGetValue(existingGroup.Id, out var localTableMemberList))
                {
                    var existedLocalApplyJoinGroupInfos = LocalDataManager.GetAll<LocalApplyJoinGroupInfo>().ToList();

                    foreach (var info in existedLocalApplyJoinGroupInfos)
                    {
                        // Deletes join requests for this group only.
                        if (info.GroupId == existingGroup.Id)
                        {
                            LocalDataManager.Delete<LocalApplyJoinGroupInfo>(info.Id);
                        }
                    }    
                }
                // The cached member list is dropped last.
                GroupMembers.Remove(existingGroup.Id);
            }
        }

        private void DeleteGroupMember(string groupId, string memberId)
        {
            // Groups without a cached list are ignored, and so are their stored rows.
            if (GroupMembers.ContainsKey(groupId))
            {
                var groupMember = GroupMembers[groupId].FirstOrDefault(m => m.MemberId == memberId && m.TableId == groupId);
                if (null != groupMember)

                {
                    GroupMembers[groupId].Remove(groupMember);
                    // The row is deleted from the store, not flagged as removed as in the other
                    // member paths.
                    LocalDataManager.Delete<LocalTableMember>(d => d.MemberId == groupMember.MemberId && d.TableId == groupMember.TableId);
                    GroupMembersChanged?.Invoke(this, new GroupChangedMembersArgs(groupId, null));
                }
            }
        }

        private void OnApplyJoinInGroupReceived(object sender, ApplyJoinInGroupEventArgs e)
        {
            // Each incoming request is stored as unhandled, with the local clock as its time,
            // before the event is passed on to subscribers.
            LocalDataManager.Store(new LocalApplyJoinGroupInfo
            {
                Id = e.AppllyId,
                SenderId = e.SenderId,
                CreateTime = DateTime.Now,
                GroupId = e.GroupId,
                ApplyStatus = ApplyStatus.Unhandle,
                RequestMessage = e.ApplyMessage,
                SenderName = e.SenderName,
                SmallAvatar = e.SenderSmallAvatar,
            });
            JoinInGroupReceived?.Invoke(this, e);
        }

        protected override void OnDisposeManagedResource()
        {
            // Detaches every handler attached in the constructor.
            VCloudClientManager.Community.GroupsLoaded -= OnGroupLoaded;
            VCloudClientManager.Community.ApplyJoinInGroupReceived -= OnApplyJoinInGroupReceived;
            VCloudClientManager.Community.GroupMemberRemoved -= OnGroupMemberRemoved;
            VCloudClientManager.Community.JoinGroupAllowed -= OnJoinGroupAllowed;
            VCloudClientManager.MessageCenter.ChatTableCreated -= OnTableCreated;
            VCloudClientManager.Community.GroupCreated -= OnGroupCreated;
            VCloudClientManager.Community.GroupDismissed -= OnGroupDismissed;
        }

        public void ClearCache()
        {
            _groups.Clear();
            // GroupMembers can still be null here if LoadLocalGroups has not run yet.
            GroupMembers?.Clear();
        }
    }
}
