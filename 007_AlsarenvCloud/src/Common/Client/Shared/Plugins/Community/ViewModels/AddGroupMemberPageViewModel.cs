/*
 * Lets the user pick contacts for a chat group, in one of two modes chosen by the constructor. The
 * parameterless constructor creates a new group from the checked contacts and a group name. The
 * groupId constructor lists only contacts not already in that group and adds the checked ones to
 * it. Both constructors wrap each contact in a UserAddressViewModel, hook its PropertyChanged, and
 * fill Contacts and Addresses with the same wrappers. Both point CompleteCommand and
 * ConfirmCommand at one handler, which reads the Checked flags from ContactList, sets IsBusy
 * around the awaited call, and closes the page when the call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels
{
    /// <summary>
    /// 添加成员页面的ViewModel
    /// </summary>
    internal sealed class AddGroupMemberPageViewModel : OperationGroupMemberBaseViewModel, IAddGroupMemberPageViewModel
    {
        private readonly IUIManager _uiManager;
        /// <summary>
        /// Assigned only by the groupId constructor when groupId is non-null, and read only by
        /// OnAddMemberExecute.
        /// </summary>
        private readonly string _groupId;

        /// <summary>
        /// OnCompleteExecute reads this field directly, so a null or empty name blocks group
        /// creation and shows the EnterChatGroupName hint.
        /// </summary>
        private string _groupName;
        public string GroupName
        {
            get { return _groupName; }
            set {
                if (_groupName == value) return;
                _groupName = value;
                OnPropertyChanged(nameof(GroupName));
            }
        }

        /// <summary>
        /// True when there are no candidate contacts. In the groupId mode this also happens when
        /// every contact is already a member of the group.
        /// </summary>
        private bool _hasNoFriends;
        public bool HasNoFriends
        {
            get { return _hasNoFriends; }
            set {
                if (_hasNoFriends == value) return;
                _hasNoFriends = value;
                OnPropertyChanged(nameof(HasNoFriends));
            }
        }
        #region Commands

        /// <summary>
        /// Bound to OnCompleteExecute or OnAddMemberExecute depending on the constructor. It stays
        /// null when the groupId constructor receives null.
        /// </summary>
        public ICommand CompleteCommand { get; }

        #endregion //Commands

        #region Constructs

        /// <summary>
        /// 新建群页面使用
        /// </summary>
        public AddGroupMemberPageViewModel()
        {
            // Only the new-group constructor sets IsAddGroupMember.
            IsAddGroupMember = true;
            IsDeleteStatus = false;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            CompleteCommand = new RelayCommand(OnCompleteExecute);
            // In this mode every contact is offered, with no filtering.
            ContactList = ContactsManager.ContactsAddresses.Select(c => new UserAddressViewModel(c)).ToList();
            foreach (var item in ContactList)
            {
                item.PropertyChanged += OnContactPropertyChanged;
            }
            // Contacts and Addresses are separate collections built over the same wrapper objects,
            // so a Checked change on an item is visible through both.
            Contacts = new ObservableCollection<UserAddressViewModel>(ContactList);
            Addresses = new ObservableCollection<IAddressViewModel>(ContactList);
            HasNoFriends = !ContactList.Any();
            // Runs the same handler as CompleteCommand, with the translated "Send" label.
            ConfirmCommand = new ButtonCommand(OnCompleteExecute, TranslateHelper.Translate("Send"));
        }
        /// <summary>
        /// 聊天室成员页面的添加按钮进入页面，不可添加重复成员
        /// </summary>
        /// <param name="groupId">对应聊天室纪录GroupTable中的Id</param>
        public AddGroupMemberPageViewModel(string groupId)
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            IsDeleteStatus = false;
            // With a null groupId, no list or commands are built and the page asks to close right
            // away.
            if (groupId != null)
            {
                _groupId = groupId;
                CompleteCommand = new RelayCommand(OnAddMemberExecute);
                var existMemberIds = new List<string>();
                // A missing key or a null member list leaves existMemberIds empty, so every
                // contact is shown.
                if (GroupManager.GroupMembers.ContainsKey(groupId))
                {
                    var groupMembers = GroupManager.GroupMembers[groupId];
                    if (groupMembers != null)
                    {
                        existMemberIds = GroupManager.GroupMembers[groupId].Select(c => c.MemberId).ToList();
                    }
                }
                //不显示已经在群里的成员
                ContactList = ContactsManager.ContactsAddresses.Where(c => !existMemberIds.Contains(c.Id)).Select(c => new UserAddressViewModel(c)).ToList();
                //Observable集合方便绑定
                Addresses = new ObservableCollection<IAddressViewModel>(ContactList);
                //监听Checked属性
                foreach (var item in ContactList)
                {
                    item.PropertyChanged += OnContactPropertyChanged;
                }
                Contacts = new ObservableCollection<UserAddressViewModel>(ContactList);
                HasNoFriends = !ContactList.Any();
                ConfirmCommand = new ButtonCommand(OnAddMemberExecute, TranslateHelper.Translate("Send"));
            }
            else
            {
                OnClosedRequest();
            }
        }

        protected override void GetFilterData()
        {
            base.GetFilterData();
            // After the base filtering, Addresses is cleared and refilled from Contacts, so it
            // holds the same items in the same order.
            Addresses.Clear();
            foreach (var uservm in Contacts)
            {
                Addresses.Add(uservm);
            }
        }
        #endregion //Constructs

        #region Event Handlers

        private async void OnCompleteExecute(object obj)
        {
            try
            {
                //获取选中的成员
                var checkedContacts = ContactList.Where(c => c.Checked).Select(c => c.Address).ToList();
                if (checkedContacts.Any())
                {
                    // The name is checked only after at least one contact is selected, so an empty
                    // selection reports GroupMemberIsRequired first.
                    if (string.IsNullOrEmpty(_groupName))
                    {
                        _uiManager.ShowHintMessage("EnterChatGroupName");
                    }
                    else
                    {
                        IsBusy = true;
                        var createGroupOutcome = await GroupManager.CreateGroupAsync(_groupName, checkedContacts);
                        // IsBusy is reset before the status is examined. If an exception is
                        // thrown, the catch block resets it instead.
                        IsBusy = false;
                        if (createGroupOutcome.CreateGroupStatus == CreateGroupStatus.Success)
                        {
                            OnClosedRequest();
                        }
                        else
                        {
                            // For any status other than Success, the enum name itself is passed as
                            // the hint key.
                            _uiManager.ShowHintMessage(createGroupOutcome.CreateGroupStatus.ToString());
                        }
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
                _uiManager.ShowHintMessage("Error");
                Logger.WriteLineError($"Create group failed: {e}");
            }
        }


        private async void OnAddMemberExecute(object o)
        {
            try
            {
                //获取选中的成员
                var checkedContacts = ContactList.Where(c => c.Checked).Select(c => c.Address).ToList();
                if (checkedContacts.Any())
                {
                    IsBusy = true;
                    // Passes the checked addresses plus an empty LocalUserAddress list. Any status
                    // other than Success leaves the page open without a hint.
                    var status = await GroupManager.ChangeGroupMembersAsync(_groupId, checkedContacts, new List<LocalUserAddress>());
                    IsBusy = false;
                    if (status == ChangeMemberStatus.Success)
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
        #endregion //Event Handlers
    }
}
