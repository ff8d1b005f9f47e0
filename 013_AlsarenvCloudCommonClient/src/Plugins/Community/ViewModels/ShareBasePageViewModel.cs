/*
 * Builds a searchable, checkable list of group and contact addresses for sharing, and drives a
 * confirm panel. A change to the search text triggers InitializeFilterData, which clears Addresses
 * and refills it with groups first, then contacts. Any entry whose Id is already in
 * CheckedAddresses is reused instead of being recreated, so checks survive a new filter. New
 * entries are wired to OnPropertyChanged, which keeps CheckedAddresses in step with each Checked
 * flag and refreshes SelectedAddressDescription. Subclasses supply the send action by overriding
 * OnExecuteSend, and DoDispose detaches the manager and search handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    /// <summary>
    /// Base page for choosing share targets; derived pages override OnExecuteSend and may override
    /// InitializeFilterData or CreateGroups to change what is listed.
    /// </summary>
    public class ShareBasePageViewModel : BasePageViewModel, IUserSelectViewModel
    {
        private bool _isShareVisible;
        private string _leaveMessage;
        private bool _isSelectAll;
        private readonly IContactsManager _contactsManager;
        private readonly IGroupManager _groupManager;
        private readonly IPlatformManager _platformManager;

        /// <summary>
        /// Rebuilt on every filter pass, so it holds only the entries that match the current search
        /// text.
        /// </summary>
        public ObservableCollection<IAddressViewModel> Addresses { get; private set; }
        /// <summary>
        /// Holds the selection across filter passes, keyed by Id, with at most one entry per Id; it
        /// is the source that rebuilds reuse.
        /// </summary>
        public ObservableCollection<IAddressViewModel> CheckedAddresses { get; private set; }
        public string HeaderDescription { get; protected set; }
        public bool IsShareVisible
        {
            get => _isShareVisible;
            set
            {
                _isShareVisible = value;
                OnPropertyChanged(() => IsShareVisible);
            }
        }
        public string LeaveMessage
        {
            get => _leaveMessage;
            set
            {
                _leaveMessage = value;
                OnPropertyChanged(() => LeaveMessage);
            }
        }
        public bool IsSelectAll
        {
            get => _isSelectAll;
            set
            {
                _isSelectAll = value;
                IsSelectAllChange(_isSelectAll);
                OnPropertyChanged(() => IsSelectAll);
            }
        }

        /// <summary>
        /// Recomputed on every read; with three checked addresses the translated format receives 3.
        /// </summary>
        public string SelectedAddressDescription =>
            string.Format(TranslateHelper.Translate("SelectedAddressDescriptionFormat"), CheckedAddresses.Count);

        public ICommand ConfirmCommand { get; }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        public ICommand SendShareCommand { get; }
        public ICommand CancelShareCommand { get; }

        public ICommand ShowShareCommand { get; }

        public bool IsDeleteStatus { get; set; }

        public bool IsAddGroupMember { get; set; }

        /// <summary>
        /// Resolves the managers from AppManager and subscribes to their events; DoDispose removes
        /// these subscriptions.
        /// </summary>
        protected ShareBasePageViewModel()
        {
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            HeaderDescription = TranslateHelper.Translate("ForwardTo");
            Addresses = new ObservableCollection<IAddressViewModel>();
            CheckedAddresses = new ObservableCollection<IAddressViewModel>();
            SendShareCommand = new ButtonCommand(OnExecuteSend, TranslateHelper.Translate("Send"));
            CancelShareCommand = new ButtonCommand(OnExecuteCancel, TranslateHelper.Translate("Cancel"));
            ShowShareCommand = new ButtonCommand(OnExecuteShow, "");
            // ConfirmCommand is the same object as SendShareCommand, so confirming runs
            // OnExecuteSend.
            ConfirmCommand = SendShareCommand;
            // The search bar gets InitializeFilterData as a callback; text changes also reach it
            // through OnSearchTextPropertyChanged.
            SearchViewModel = new PrimarySearchBarViewModel(InitializeFilterData);
            SearchViewModel.PropertyChanged += OnSearchTextPropertyChanged;
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _contactsManager.ContactInfoUpdated += OnContactInfoUpdated;
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            _groupManager.GroupMembersChanged += OnGroupMembersChanged;
        }

        /// <summary>
        /// Only a change to SearchBarText rebuilds the list; other search bar property changes are
        /// ignored.
        /// </summary>
        private void OnSearchTextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SearchViewModel.SearchBarText))
                InitializeFilterData();
        }

        protected virtual void InitializeFilterData()
        {
            Addresses.Clear();
            CreateGroups();
            CreateContacts();
        }

        /// <summary>
        /// Applies the value to every entry currently in Addresses only, so entries hidden by the
        /// active filter keep their state.
        /// </summary>
        private void IsSelectAllChange(bool value)
        {
            foreach (var p in Addresses)
            {
                if (p is GroupAddressViewModel groupAddressViewModel)
                {
                    groupAddressViewModel.Checked = value;
                    continue;
                }

                if (p is UserAddressViewModel userAddressViewModel) userAddressViewModel.Checked = value;
            }
        }

        protected virtual void CreateGroups()
        {
            // A null or empty search shows all groups; otherwise matching is a case-insensitive
            // substring test on both uppercased strings, so "ab" matches "Lab Group".
            var filterGroups = string.IsNullOrEmpty(SearchViewModel.SearchBarText)
                ? _groupManager.Groups
                : _groupManager.Groups.Where(g =>
                    g.DisplayName.ToUpperInvariant().Contains(SearchViewModel.SearchBarText.ToUpperInvariant()));
            foreach (var group in filterGroups)
            {
                // Reusing the checked instance keeps its existing Checked handler and avoids a
                // second subscription.
                var checkedAddress = CheckedAddresses.FirstOrDefault(x => x.Id == group.Id);
                if (checkedAddress == null)
                {
                    // The limit check goes in as a delegate, so it reads the live CheckedAddresses
                    // count each time it is called.
                    var source = new GroupAddressViewModel(group, IsLargerThanMaxSelectedCount);
                    source.PropertyChanged += OnPropertyChanged;
                    Addresses.Add(source);
                }
                else
                {
                    Addresses.Add(checkedAddress);
                }
            }
        }

        /// <summary>
        /// Group and user entries follow the same rule: when checked, they are added unless their
        /// Id is already present; when unchecked, whatever entry has that Id is removed.
        /// </summary>
        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IAddressViewModel.Checked))
            {
                if (sender is GroupAddressViewModel groupViewModel)
                {
                    if (groupViewModel.Checked)
                    {
                        // The Id test keeps a reused entry from being added twice when its Checked
                        // flag is raised again.
                        if (!CheckedAddresses.Any(v => v.Id == groupViewModel.Id))
                            CheckedAddresses.Add(groupViewModel);
                    }
                    else
                    {
                        var removeGroupViewModel = CheckedAddresses.FirstOrDefault(v => v.Id == groupViewModel.Id);
                        if (removeGroupViewModel != null)
                            CheckedAddresses.Remove(removeGroupViewModel);
                    }
                }

                if (sender is UserAddressViewModel userViewModel)
                {
                    if (userViewModel.Checked)
                    {
                        if (!CheckedAddresses.Any(v => v.Id == userViewModel.Id))
                            CheckedAddresses.Add(userViewModel);
                    }
                    else
                    {
                        var removeGroupViewModel = CheckedAddresses.FirstOrDefault(v => v.Id == userViewModel.Id);
                        if (removeGroupViewModel != null)
                            CheckedAddresses.Remove(removeGroupViewModel);
                    }
                }

                // Raised for every Checked change, including one that leaves CheckedAddresses
                // unchanged.
                OnPropertyChanged(() => SelectedAddressDescription);
            }
        }

        /// <summary>
        /// Returns false and shows the limit hint once five or more addresses are checked, and true
        /// otherwise.
        /// </summary>
        protected bool IsLargerThanMaxSelectedCount()
        {
            // An AdmissionAccess login skips the limit completely.
            if (_platformManager.LoginSource == LoginSource.AdmissionAccess) return true;

            // The test is >=, so with 5 already checked the call returns false, and with 4 it
            // returns true.
            if (CheckedAddresses.Count >= 5)
            {
                AppManager.Instance.GetManager<IUIManager>()
                    .ShowHintMessage(TranslateHelper.Translate("LimitSharedCount"));
                return false;
            }

            return true;
        }

        private void CreateContacts()
        {
            var filterContacts = string.IsNullOrEmpty(SearchViewModel.SearchBarText)
                ? _contactsManager.ContactsAddresses
                : _contactsManager.ContactsAddresses.Where(u =>
                    u.DisplayName.ToUpperInvariant().Contains(SearchViewModel.SearchBarText.ToUpperInvariant()));
            foreach (var contact in filterContacts)
            {
                var checkedAddress = CheckedAddresses.FirstOrDefault(x => x.Id == contact.Id);
                if (checkedAddress == null)
                {
                    var source = new UserAddressViewModel(contact, IsLargerThanMaxSelectedCount);
                    source.PropertyChanged += OnPropertyChanged;
                    Addresses.Add(source);
                }
                else
                {
                    Addresses.Add(checkedAddress);
                }
            }
        }


        /// <summary>
        /// The base only sets IsBusy; overrides perform the actual send.
        /// </summary>
        protected virtual void OnExecuteSend(object o)
        {
            IsBusy = true;
        }

        private void OnExecuteCancel(object o)
        {
            IsShareVisible = false;
        }

        private void OnExecuteShow(object o)
        {
            // With nothing checked, the page closes instead of opening the share panel.
            if (CheckedAddresses.Count <= 0)
            {
                OnClosedRequest();
                return;
            }

            IsShareVisible = true;
        }

        #region Manager register

        private void OnGroupMembersChanged(object sender, GroupChangedMembersArgs e)
        {
        }


        private void OnContactInfoUpdated(object sender, IEnumerable<IChangedContactInfo> e)
        {
        }

        #endregion
        protected override void DoDispose()
        {
            base.DoDispose();
            // Detaching from the long-lived managers stops their events from reaching a disposed
            // page.
            _contactsManager.ContactInfoUpdated -= OnContactInfoUpdated;
            _groupManager.GroupMembersChanged -= OnGroupMembersChanged;
            if (SearchViewModel != null)
            {
                SearchViewModel.PropertyChanged -= OnSearchTextPropertyChanged;
            }
            // Nulling the collections means no list or selection member may run after disposal.
            CheckedAddresses = null;
            Addresses = null;
        }

    }
}
