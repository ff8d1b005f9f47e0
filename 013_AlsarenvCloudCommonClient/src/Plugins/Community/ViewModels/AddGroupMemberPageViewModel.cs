/*
 * Lets the user pick contacts for a chat group, either to create a new group or to add members to
 * an existing one. The parameterless constructor lists every contact and wires both commands to
 * group creation. The groupId constructor lists only contacts not already in that group and wires
 * both commands to adding members. Each contact row is a UserAddressViewModel whose Checked flag
 * marks it as selected, and both execute methods gather the addresses of checked rows before
 * calling GroupManager. Contacts and Addresses are both filled from ContactList, and GetFilterData
 * keeps Addresses in step with Contacts.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public sealed class AddGroupMemberPageViewModel : OperationGroupMemberBaseViewModel, IAddGroupMemberPageViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly string _groupId;
        private string _groupName;
        private bool _hasNoFriends;
        public string GroupName
        {
            get => _groupName;
            set
            {
                if (_groupName == value) return;
                _groupName = value;
                OnPropertyChanged(nameof(GroupName));
            }
        }

        public bool HasNoFriends
        {
            get => _hasNoFriends;
            set
            {
                if (_hasNoFriends == value) return;
                _hasNoFriends = value;
                OnPropertyChanged(nameof(HasNoFriends));
            }
        }

        public ICommand CompleteCommand { get; }

        public AddGroupMemberPageViewModel()
        {
            IsAddGroupMember = true;
            IsDeleteStatus = false;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            CompleteCommand = new RelayCommand(OnCompleteExecute);
            // One row view model per contact address; this is the list the execute methods scan
            // for checked rows.
            ContactList = ContactsManager.ContactsAddresses.Select(c => new UserAddressViewModel(c)).ToList();
            // Subscribing each row sends its property changes, including Checked, to the inherited
            // OnContactPropertyChanged handler.
            foreach (var item in ContactList)
                item.PropertyChanged += OnContactPropertyChanged;
            Contacts = new ObservableCollection<UserAddressViewModel>(ContactList);
            Addresses = new ObservableCollection<IAddressViewModel>(ContactList);

            // True only when there are no contacts at all; for example, zero contacts gives
            // HasNoFriends = true.
            HasNoFriends = ContactList.Any() == false;

            ConfirmCommand = new ButtonCommand(OnCompleteExecute, TranslateHelper.Translate("Send"));
        }

        public AddGroupMemberPageViewModel(string groupId)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            IsDeleteStatus = false;
            // A null id cannot identify a group, so the page asks to close and leaves ContactList,
            // Contacts, Addresses and both commands unset.
            if (groupId != null)
            {
                _groupId = groupId;
                CompleteCommand = new RelayCommand(OnAddMemberExecute);
                var existMemberIds = new List<string>();
                // Ids of current members; if the group has no cached member entry, or the entry is
                // null, the list stays empty and every contact is offered.
                if (GroupManager.GroupMembers.ContainsKey(groupId) && GroupManager.GroupMembers[groupId] != null)
                    existMemberIds = GroupManager.GroupMembers[groupId].Select(c => c.MemberId).ToList();
                // Example: with contacts A, B and C, where A is already a member, only B and C get
                // rows.
                ContactList = ContactsManager.ContactsAddresses.Where(c => existMemberIds.Contains(c.Id) == false)
                    .Select(c => new UserAddressViewModel(c)).ToList();
                Addresses = new ObservableCollection<IAddressViewModel>(ContactList);
                foreach (var item in ContactList)
                    item.PropertyChanged += OnContactPropertyChanged;

                Contacts = new ObservableCollection<UserAddressViewModel>(ContactList);

                HasNoFriends = ContactList.Any() == false;

                ConfirmCommand = new ButtonCommand(OnAddMemberExecute, TranslateHelper.Translate("Send"));
            }
            else
            {
                OnClosedRequest();
                return;
            }
        }

        protected override void GetFilterData()
        {
            // After the base step, Addresses is cleared and refilled from Contacts, so it shows
            // exactly what Contacts holds, in the same order.
            base.GetFilterData();
            Addresses.Clear();
            foreach (var item in Contacts)
            {
                Addresses.Add(item);
            }
        }

        private async void OnCompleteExecute(object obj)
        {
            try
            {
                // Addresses of every row whose Checked flag is set.
                var members = ContactList.Where(c => c.Checked).Select(c => c.Address).ToList();
                // Members are checked before the name, so with nothing selected and a blank name
                // the user sees GroupMemberIsRequired, not EnterChatGroupName.
                if (members.Any())
                {
                    if (string.IsNullOrWhiteSpace(_groupName))
                    {
                        _uiManager.ShowHintMessage("EnterChatGroupName");
                        return;
                    }
                    IsBusy = true;
                    var result = await GroupManager.CreateGroupAsync(_groupName, members);
                    IsBusy = false;
                    if (result.CreateGroupStatus == CreateGroupStatus.Success)
                    {
                        OnClosedRequest();
                    }
                    else
                    {
                        // Any status other than success is shown by passing its enum name as the
                        // hint message key.
                        _uiManager.ShowHintMessage(result.CreateGroupStatus.ToString());
                    }
                }
                else
                {
                    _uiManager.ShowHintMessage("GroupMemberIsRequired");
                }
            }
            catch (Exception e)
            {
                // The exception may arrive after IsBusy was set, so it is cleared here; catching
                // inside this async void method keeps the exception from leaving the handler.
                IsBusy = false;
                _uiManager.ShowHintMessage("Error");
                Logger.WriteLineError($"Create group failed: {e}");
            }
        }

        private async void OnAddMemberExecute(object o)
        {
            try
            {
                var members = ContactList.Where(c => c.Checked).Select(c => c.Address).ToList();
                if (members.Any())
                {
                    IsBusy = true;
                    // Selected members go in the second argument and an empty list in the third;
                    // on success the page closes.
                    var result = await GroupManager.ChangeGroupMembersAsync(_groupId, members,
                        new List<LocalUserAddress>());
                    IsBusy = false;
                    // Any other status keeps the page open and shows no hint.
                    if (result == ChangeMemberStatus.Success)
                    {
                        OnClosedRequest();
                    }
                }
                else
                {
                    _uiManager.ShowHintMessage("GroupMemberIsRequired");
                }
            }
            catch (Exception e)
            {
                IsBusy = false;
                _uiManager.ShowHintMessage("ERROR");
                Logger.WriteLineError($"Add group member failed: {e}");
            }
        }
    }
}
