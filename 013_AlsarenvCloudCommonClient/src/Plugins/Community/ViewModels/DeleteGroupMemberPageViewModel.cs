/*
 * Builds a page that lists a group's members, minus the signed-in account, as checkable entries
 * and removes the checked ones from the group. The constructor reads members from the group
 * manager's GroupMembers cache keyed by group id, wraps each in a UserAddressViewModel, hooks its
 * property changes and fills both Contacts and Addresses from that one list. Deleting sends the
 * checked addresses to ChangeGroupMembersAsync and closes the page only when the call reports
 * Success.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    internal sealed class DeleteGroupMemberPageViewModel : OperationGroupMemberBaseViewModel,IDeleteGroupMemberPageViewModel
    {
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Set only when the constructor gets a non-null id; every member change request sends it.
        /// </summary>
        private readonly string _groupId;
        public ICommand DeleteCommand { get; }

        public DeleteGroupMemberPageViewModel(string groupId)
        {
            this._uiManager = AppManager.Instance.GetManager<IUIManager>();
            IsDeleteStatus = true;

            // A null group id leaves nothing to list, so the page asks to close at once and no
            // commands or collections are built.
            if (groupId != null)
            {
                this._groupId = groupId;
                DeleteCommand = new RelayCommand(OnDeleteExecute);
                string accountId = AppManager.Instance.GetManager<ILocalDataManager>().AccountId;
                var groupMemberList = new List<LocalTableMember>();
                // A group missing from the cache, or cached with a null list, falls back to an
                // empty list, so the filter below yields no entries.
                if (GroupManager.GroupMembers.ContainsKey(groupId))
                {
                    List<LocalTableMember> groupMemberListTemp = GroupManager.GroupMembers[groupId];
                    if (groupMemberListTemp != null)
                    {
                        groupMemberList = groupMemberListTemp;
                    }
                }
                // The current account is filtered out so the user cannot select themselves;
                // members A, B and the user's own id give two entries.
                this.ContactList = groupMemberList.Where(c => c.MemberId != accountId).Select(
                    c => new UserAddressViewModel(new LocalUserAddress { Id = c.MemberId, Name = c.MemberName,SmallAvatar=c.SmallAvatar})).ToList();
                foreach (var contact in ContactList)
                {
                    // Routes each entry's property changes, such as its Checked state, to the base
                    // handler.
                    contact.PropertyChanged += this.OnContactPropertyChanged;
                }
                Contacts = new ObservableCollection<UserAddressViewModel>(this.ContactList);
                Addresses = new ObservableCollection<IAddressViewModel>(this.ContactList);
                ConfirmCommand = new ButtonCommand(OnDeleteExecute, TranslateHelper.Translate("Delete"));
            }
            else
            {
                this.OnClosedRequest();
            }
        }

        /// <summary>
        /// After the base filtering, Addresses is rebuilt from Contacts so both show the same
        /// entries in the same order.
        /// </summary>
        protected override void GetFilterData()
        {
            base.GetFilterData();
            Addresses.Clear();
            foreach (var item in Contacts)
            {
                Addresses.Add(item);
            }
        }

        private async void OnDeleteExecute(object obj)
        {

            try
            {
                this.IsBusy = true;
                // Checks are read from ContactList, the full list built in the constructor, not
                // from the displayed collections.
                var members = this.ContactList.Where(c => c.Checked).Select(c => c.Address).ToList();
                if (members.Any())
                {
                    foreach (var member in members)
                    {
                        Logger.WriteLineInfo("delete member in group,member name:"+member?.Name);
                    }
                    // An empty first list and the checked addresses as the second request only
                    // removals; any status but Success leaves the page open.
                    ChangeMemberStatus hintEnum =
                        await this.GroupManager.ChangeGroupMembersAsync(_groupId,
                            new List<LocalUserAddress>(), members);
                    if (hintEnum == ChangeMemberStatus.Success)
                    {
                        this.OnClosedRequest();
                    }
                }
                else
                {
                    // With nothing checked, a hint is shown and no request is sent.
                    this._uiManager.ShowHintMessage("GroupMemberIsRequired");
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged and the page stays open; the finally block clears
                // IsBusy either way.
                Logger.WriteLineError(string.Format("Delete group member failed: {0}", ex));
            }
            finally
            {
                this.IsBusy = false;
            }
        }
    }
}
