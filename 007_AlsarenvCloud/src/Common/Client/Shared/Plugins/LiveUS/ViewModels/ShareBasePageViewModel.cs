/*
 * Drives a share picker that lists groups and contacts, lets the user tick recipients, and keeps
 * the ticked ones in a separate collection. Addresses is rebuilt from the group and contact
 * managers whenever the search text changes. The rebuild reuses the view models already in
 * CheckedAddresses, so ticks survive filtering. Every Checked change on an address view model
 * passes through one handler, which adds or removes it by Id in CheckedAddresses and refreshes the
 * count text. The show and cancel commands toggle the share panel, and derived classes supply the
 * real send by overriding OnExecuteSend.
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
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Common;

namespace Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels
{
    public class ShareBasePageViewModel : BasePageViewModel, IUserSelectViewModel, ISearchViewModel
    {
        #region Member

        /// <summary>
        /// Whether the share panel is open; OnExecuteShow sets it and OnExecuteCancel clears it.
        /// </summary>
        private bool _isShareVisible;

        /// <summary>
        /// Free text sent along with the share; derived classes read it when sending.
        /// </summary>
        private string _leaveMessage;

        private bool _isSelectAll;

        private readonly IContactsManager _contactsManager;

        private readonly IGroupManager _groupManager;

        private readonly IPlatformManager _platformManager;
        #endregion
        #region Contructor

        protected ShareBasePageViewModel():base()
        {
            // The managers are fetched before InitializeFilterData runs at the end, because
            // building the list reads the group and contact managers and the selection limit check
            // reads the platform manager.
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            HeaderDescription = TranslateHelper.Translate("ForwardTo");

            Addresses = new ObservableCollection<IAddressViewModel>();
            CheckedAddresses = new ObservableCollection<IAddressViewModel>();
            SendShareCommand = new ButtonCommand(OnExecuteSend, TranslateHelper.Translate("Send"), null);
            CancelShareCommand = new ButtonCommand(OnExecuteCancel, TranslateHelper.Translate("Cancel"), null);
            ShowShareCommand = new ButtonCommand(OnExecuteShow, "",null);
            // Confirm and Send are the same command instance, so both route to the overridable
            // OnExecuteSend.
            ConfirmCommand = SendShareCommand;
            // The search bar gets InitializeFilterData as its callback and, separately, a
            // PropertyChanged listener that reruns it when SearchBarText changes.
            SearchViewModel = new PrimarySearchBarViewModel(InitializeFilterData);
            SearchViewModel.PropertyChanged += OnSearchTextPropertyChanged;
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _contactsManager.ContactInfoUpdated += OnContactInfoUpdated;

            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            _groupManager.GroupMembersChanged += OnGroupMembersChanged;
            // Runs last, once both collections, the search view model and the managers exist, so
            // the list is filled when construction ends.
            InitializeFilterData();
        }      

        #endregion

        #region  Property

        public ObservableCollection<IAddressViewModel> Addresses { get; private set; }
        public ObservableCollection<IAddressViewModel> CheckedAddresses { get; private set; }

        public string HeaderDescription { get;protected set; }

        public bool IsShareVisible
        {
            get { return _isShareVisible; }
            set
            {
                _isShareVisible = value;
                OnPropertyChanged(() => IsShareVisible);
            }
        }
        public string LeaveMessage
        {
            get { return _leaveMessage; }
            set
            {
                _leaveMessage = value;
                OnPropertyChanged(() => LeaveMessage);
            }
        }
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                _isSelectAll = value;
                // Pushes the value onto every listed address. Each Checked change then raises the
                // handler that updates CheckedAddresses, so this property does not touch that
                // collection itself.
                IsSelectAllChange(_isSelectAll);
                OnPropertyChanged(() => IsSelectAll);
            }
        }
        public string SelectedAddressDescription
        {
            get
            {
                // Computed on each read from the checked count; the Checked handler raises a
                // change for this name so the text refreshes.
                return string.Format(TranslateHelper.Translate("SelectedAddressDescriptionFormat"), CheckedAddresses.Count);
            }
        }
        public ICommand ConfirmCommand
        {
            get;
        }

        public PrimarySearchBarViewModel SearchViewModel { get; }

        public bool IsDeleteStatus { get; set; }

        public ICommand SendShareCommand
        {
            get;
        }

        public ICommand CancelShareCommand
        {
            get;
        }
        public ICommand ShowShareCommand
        {
            get;
        }

        public bool IsAddGroupMember { get; set; }

        #endregion
        #region Methods
        private void OnSearchTextPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SearchBarText")
            {
                InitializeFilterData();
            }
        }

        /// <summary>
        /// Clearing first leaves the list holding only what matches the current search. Groups are
        /// added before contacts, so groups always come first.
        /// </summary>
        private void InitializeFilterData()
        {
            Addresses.Clear();
            CreateGroups();
            CreateContacts();
        }

        private void IsSelectAllChange(bool value)
        {
            // Addresses that are neither group nor user view models are left unchanged.
            foreach (var address in Addresses)
            {
                GroupAddressViewModel groupAddressViewModel = address as GroupAddressViewModel;
                if (groupAddressViewModel != null)
                {
                    groupAddressViewModel.Checked = value;
                    continue;
                }
                UserAddressViewModel userAddressViewModel = address as UserAddressViewModel;
                if (userAddressViewModel != null)
                {
                    userAddressViewModel.Checked = value;
                    continue;
                }
            }
        }

        private void CreateGroups()
        {
            // With search text set, matching is a case-insensitive substring test on DisplayName:
            // text "ab" matches "Lab Team" because both sides are upper-cased before Contains.
            IEnumerable<LocalGroupAddress> groups = string.IsNullOrEmpty(SearchViewModel.SearchBarText) ? _groupManager.Groups : _groupManager.Groups.Where(g => g.DisplayName.ToUpperInvariant().Contains(SearchViewModel.SearchBarText.ToUpperInvariant()));
            foreach (LocalGroupAddress group in groups)
            {
                // A group whose Id is already checked reuses that view model, so its tick and its
                // existing handler carry across searches; only new view models get a handler here.
                var checkedUser = CheckedAddresses.FirstOrDefault(x => x.Id == group.Id);
                if (checkedUser == null)
                {
                    // IsLargerThanMaxSelectedCount is handed to the view model as its selection
                    // limit check.
                    GroupAddressViewModel groupViewmModel = new GroupAddressViewModel(group, IsLargerThanMaxSelectedCount);
                    groupViewmModel.PropertyChanged += OnPropertyChanged;
                    Addresses.Add(groupViewmModel);
                }
                else
                {
                    Addresses.Add(checkedUser);
                }
            }
        }

        /// <summary>
        /// Only Checked changes are handled. The Id checks keep CheckedAddresses free of duplicates
        /// when a tick is raised again, and removal matches by Id rather than by instance.
        /// </summary>
        private void OnPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                GroupAddressViewModel groupViewModel = sender as GroupAddressViewModel;
                if (groupViewModel != null)
                {
                    if (groupViewModel.Checked)
                    {
                        if (!CheckedAddresses.Any(v => v.Id == groupViewModel.Id))
                        {
                            CheckedAddresses.Add(groupViewModel);
                        }
                    }
                    else
                    {
                        var checkGroup = CheckedAddresses.FirstOrDefault(v => v.Id == groupViewModel.Id);
                        if (checkGroup != null)
                        {
                            CheckedAddresses.Remove(checkGroup);
                        }
                    }
                }

                UserAddressViewModel userViewModel = sender as UserAddressViewModel;
                if (userViewModel != null)
                {
                    if (userViewModel.Checked)
                    {
                        if (!CheckedAddresses.Any(v => v.Id == userViewModel.Id))
                        {
                            CheckedAddresses.Add(userViewModel);
                        }
                    }
                    else
                    {
                        var checkAddress = CheckedAddresses.FirstOrDefault(v => v.Id == userViewModel.Id);
                        if (checkAddress != null)
                        {
                            CheckedAddresses.Remove(checkAddress);
                        }
                    }
                }
                // Raised for every Checked change, even one that left CheckedAddresses as it was.
                OnPropertyChanged(() => SelectedAddressDescription);
            }

        }
        /// <summary>
        /// On a PersonalComputer login this returns true without counting. Otherwise it returns
        /// false and shows a hint once five or more are checked: with four checked it returns true,
        /// with five it returns false.
        /// </summary>
        private bool IsLargerThanMaxSelectedCount()
        {
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                return true;
            }
            if (CheckedAddresses.Count >= 5)
            {
                IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage(TranslateHelper.Translate("LimitSharedCount"));
                return false;
            }
            return true;
        }

        private void CreateContacts()
        {
            // Same filtering and reuse rules as CreateGroups, applied to contacts.
            IEnumerable<LocalUserAddress> contacts = string.IsNullOrEmpty(SearchViewModel.SearchBarText) ? _contactsManager.ContactsAddresses : _contactsManager.ContactsAddresses.Where(u => u.DisplayName.ToUpperInvariant().Contains(SearchViewModel.SearchBarText.ToUpperInvariant()));
            foreach (LocalUserAddress contact in contacts)
            {
                var checkedUser = CheckedAddresses.FirstOrDefault(x => x.Id == contact.Id);
                if (checkedUser == null)
                {
                    UserAddressViewModel userViewModel = new UserAddressViewModel(contact, IsLargerThanMaxSelectedCount);
                    userViewModel.PropertyChanged += OnPropertyChanged;
                    Addresses.Add(userViewModel);
                }
                else
                {
                    Addresses.Add(checkedUser);
                }
            }
        }

        /// <summary>
        /// Only marks the page busy; derived classes override it to do the actual send.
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
            // With nothing checked, the page is closed instead of the share panel being opened.
            if (CheckedAddresses.Count > 0)
            {
                IsShareVisible = true;
            }
            else
            {
                OnClosedRequest();
            }
        }

        void OnGroupMembersChanged(object sender, GroupChangedMembersArgs e)
        {
        }

        private void OnContactInfoUpdated(object sender, IEnumerable<IChangedContactInfo> e)
        {
           
        }
        #endregion
        #region Base
        /// <summary>
        /// Detaches the handlers attached in the constructor; handlers on the individual address
        /// view models stay attached. Both collections are set to null afterwards, so any later
        /// read of Addresses or CheckedAddresses gets null.
        /// </summary>
        protected override void DoDispose()
        {
            base.DoDispose();
            _contactsManager.ContactInfoUpdated -= OnContactInfoUpdated;
            _groupManager.GroupMembersChanged -= OnGroupMembersChanged;
            if (SearchViewModel != null)
                SearchViewModel.PropertyChanged -= OnSearchTextPropertyChanged;
            CheckedAddresses = null;
            Addresses = null;
        }
        #endregion
    }
}
