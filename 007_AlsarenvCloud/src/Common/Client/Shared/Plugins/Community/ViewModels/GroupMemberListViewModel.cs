/*
 * Keeps the bound list of member tiles for one group in step with the group manager. FillDatas
 * compares a new member list with the tiles it holds and adds or removes the difference.
 * Collection changes go through the main dispatcher. The manager's GroupMembersChanged event
 * renames existing tiles and, for this group, runs FillDatas again. AddButtons appends add/delete
 * operation tiles on mobile logins, and DoDispose detaches from the manager.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Models;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Log;
using System;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class GroupMemberListViewModel : ViewModel
    {
        readonly IGroupManager _groupManager;
        readonly IPlatformManager _platformManager;
        /// <summary>
        /// Shadow list of the member tiles this view model created; FillDatas diffs against it, so
        /// the operation tiles added by AddButtons are never in it and never removed by a diff.
        /// </summary>
        readonly List<GroupMemberBaseViewModel> _groupMemberViewModels;
        readonly string _groupId;
        int _rowNumber; 

        public int RowNumber
        {
            get { return _rowNumber; }
            set
            {
                _rowNumber = value;
                OnPropertyChanged("RowNumber");
            }
        }

        public ObservableCollection<GroupMemberBaseViewModel> GroupMembers {get; }

        /// <summary>
        /// Subscribes to the group manager here, so DoDispose must run to stop the manager from
        /// calling back into a discarded instance.
        /// </summary>
        public GroupMemberListViewModel(string groupId)
        {
            _groupId = groupId;
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _groupMemberViewModels = new List<GroupMemberBaseViewModel>();
            GroupMembers = new ObservableCollection<GroupMemberBaseViewModel>();
            _groupManager.GroupMembersChanged += OnGroupMemberChanged;
        }

        /// <summary>
        /// Diffs by MemberId: with tiles for A and B and an incoming list of B and C, C is added, A
        /// is removed and B is left untouched. An empty list removes every member tile.
        /// </summary>
        public void FillDatas(List<LocalTableMember> localTableMembers)
        {
            Logger.WriteLineInfo($"FillDatas {DateTime.Now}");
            var ids = _groupMemberViewModels.Select(c => c.MemberId).ToList();
            List<string> localMemberIds = localTableMembers.Select(x => x.MemberId).ToList();
            List<LocalTableMember> addMembers = localTableMembers.Where(t => !ids.Contains(t.MemberId)).ToList();
            List<GroupMemberBaseViewModel> removeGroups = _groupMemberViewModels.Where(t => !localMemberIds.Contains(t.MemberId)).ToList();
            foreach (LocalTableMember addMember in addMembers)
            {
                // Also skips members whose id is already in the bound collection, even when the
                // shadow list lacks it.
                if(GroupMembers.Any(m => m.MemberId == addMember.MemberId))
                {
                    continue;
                }
                GroupMemberViewModel addGroupMemberViewModel = new GroupMemberViewModel(addMember);
                _groupMemberViewModels.Add(addGroupMemberViewModel);
                // The shadow list changes on the calling thread, while the bound collection
                // changes on the main dispatcher.
                _platformManager.MainDispatcher.Invoke(()=>
                {
                    GroupMembers.Add(addGroupMemberViewModel);
                });
            }

            if (removeGroups.Any())
            {
                foreach (var groupMemberBaseViewModel in removeGroups)
                {
                    _groupMemberViewModels.Remove(groupMemberBaseViewModel);
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        GroupMembers.Remove(groupMemberBaseViewModel);
                    });
                }
                // RowNumber is set only when something was removed; a call that only adds members
                // leaves it unchanged.
                RowNumber = GroupMembers.Count;
            }
        }

        /// <summary>
        /// Only a MobileDevice login gets the Add tile followed by the Delete tile; every call
        /// appends another pair.
        /// </summary>
        public void AddButtons()
        {
            if (_platformManager.LoginSource == LoginSource.MobileDevice)
            {
                var groupOperationButtons = new List<GroupOperationButton>
                {
                    new GroupOperationButton()
                    {
                        Icon = LoadImageHelper.LoadImageBytes("AddMember"),
                        ButtonType = ButtonTypeEnum.Add,
                        GroupId = _groupId
                    },
                    new GroupOperationButton()
                    {
                        Icon = LoadImageHelper.LoadImageBytes("DeleteMember"),
                        ButtonType = ButtonTypeEnum.Delete,
                        GroupId = _groupId
                    }
                };
                foreach (var groupOperationButton in groupOperationButtons)
                {
                    GroupMembers.Add(new GroupMemberButtonViewModel(groupOperationButton));
                }

            }
        }

        /// <summary>
        /// Name changes in ChangedMemberList are applied to matching member tiles of this list
        /// whatever GroupId the event carries; operation tiles are skipped by the type check.
        /// </summary>
        void OnGroupMemberChanged(object sender, GroupChangedMembersArgs e)
        {
            if (e.ChangedMemberList != null)
            {
                foreach (var localTableMember in e.ChangedMemberList)
                {
                    var groupMember = GroupMembers.FirstOrDefault(v => v.MemberId == localTableMember.MemberId);
                    if(groupMember != null)
                    {
                        if (groupMember is GroupMemberViewModel memberViewModel)
                        {
                            memberViewModel.DisplayName = localTableMember.MemberName;
                        }
                    }
                }
            }
            // Only events for this list's group trigger a full re-diff against the manager's
            // current member list for the group.
            if (e.GroupId == _groupId)
            {
                FillDatas(_groupManager.GroupMembers[_groupId]);
            }
        }

        /// <summary>
        /// Unsubscribing first keeps a late event from refilling the lists after they are cleared.
        /// </summary>
        protected override void DoDispose()
        {
            _groupManager.GroupMembersChanged -= OnGroupMemberChanged;
            _groupMemberViewModels.Clear();
            GroupMembers.Clear();
            base.DoDispose();
        }
    }
}
