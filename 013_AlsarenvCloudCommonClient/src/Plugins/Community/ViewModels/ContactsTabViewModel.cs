/*
 * Keeps two observable lists for a contacts tab, contacts in Addresses and chat groups in
 * ChatGroups, built from the contacts and group managers and kept current through their events.
 * The constructor loads both lists, subscribes to manager events, and sets ApplyRequest when an
 * unhandled friend or join-group application is pending; DoDispose removes those subscriptions.
 * List changes from manager events run on the main dispatcher, and reordering replaces Addresses
 * with a new collection sorted by pinyin name. FilterData rebuilds both lists from the managers
 * before narrowing them by the search text, and in appointment-consultation mode it removes the
 * stored member ids again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.ViewModels.Community;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ContactsTabViewModel : CommunityViewModelBase
    {
        private readonly IContactsManager _contactsManager;
        private readonly IPlatformManager _platformManager;
        private readonly IGroupManager _groupManager;
        /// <summary>
        /// Set by the constructor check and by incoming friend or join-group applications; cleared
        /// when NewFriendsCommand runs.
        /// </summary>
        private bool _applyRequest = false;
        private UserAddressViewModel _selectedAddress;
        private GroupAddressViewModel _selectedChatGroup;

        private bool _isSelectedAddress;
        /// <summary>
        /// Last non-null id list passed to LocalCanInviteMember; FilterData applies it again
        /// because reloading from the manager brings those contacts back.
        /// </summary>
        private List<string> RemoveMemberIds;

        public bool IsSelectedAddress
        {
            get
            {
                return _isSelectedAddress;
            }
            set
            {
                if(_isSelectedAddress != value)
                {
                    _isSelectedAddress = value;
                    OnPropertyChanged(() => IsSelectedAddress);
                }
            }
        }

        public ObservableCollection<UserAddressViewModel> Addresses { get; private set; }

        /// <summary>
        /// Selecting a contact clears the group selection, so at most one of the two is set; both
        /// notifications are raised so bindings to either property refresh.
        /// </summary>
        public UserAddressViewModel SelectedAddress
        {
            get => _selectedAddress;
            set
            {
                if(value!=null)
                {
                    IsSelectedAddress = true;
                }
                else
                {
                    IsSelectedAddress = false;
                }
                _selectedAddress = value;
                _selectedChatGroup = null;
                OnPropertyChanged(() => SelectedChatGroup);
                OnPropertyChanged(() => SelectedAddress);
            }
        }

        public GroupAddressViewModel SelectedChatGroup
        {
            get => _selectedChatGroup;
            // Clears the contact selection through the field, bypassing the SelectedAddress setter
            // and its IsSelectedAddress update.
            set
            {
                _selectedChatGroup = value;
                _selectedAddress = null;
                OnPropertyChanged(() => SelectedChatGroup);
                OnPropertyChanged(() => SelectedAddress);
            }
        }

        public ObservableCollection<GroupAddressViewModel> ChatGroups { get; private set; }
        public bool ApplyRequest
        {
            get { return _applyRequest; }
            set
            {
                _applyRequest = value;
                OnPropertyChanged("ApplyRequest");
            }
        }
        public ICommand NewFriendsCommand { get; }
        public ContactsTabViewModel(bool isAppointmentConsultation = false)
        {
            IsAppointmentConsultation = isAppointmentConsultation;
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Both lists must be loaded before the ApplyRequest check below, which looks up
            // senders and groups in them.
            LoadAddresses();
            LoadGroups();
            _contactsManager.AddressCollectionChanged += OnAddressCollectionChanged;
            _contactsManager.ApplyBeFriendReceived += OnApplyBeFriendReceived;
            _contactsManager.DeleteFriendReceived += OnDeleteFriendReceived;
            _contactsManager.ContactInfoUpdated += OnContactInfoUpdated;
            _groupManager.AddressCollectionChanged += OnGroupsChanged;
            _groupManager.JoinInGroupReceived += OnJoinInGroupReceived;
            // An application counts only if it is unhandled and its sender or group is not already
            // listed; for example, an unhandled request from "u1" is ignored when "u1" is already
            // in Addresses.
            ApplyRequest = _contactsManager.GetAllApplyBeFriendInfoes().Any(i => !Addresses.Any(a => a.Id == i.SenderId) && i.ApplyStatus == ApplyStatus.Unhandle) || _groupManager.GetAllApplyJoinGroupInfInfoes().Any(i => !ChatGroups.Any(g => g.Id == i.GroupId) && i.ApplyStatus == ApplyStatus.Unhandle);
            NewFriendsCommand = new ButtonCommand(OnShowNewFriends);
        }

        /// <summary>
        /// With an empty search text, the full lists are restored and sorted; otherwise they are
        /// reloaded and then narrowed, so each search starts from the complete data.
        /// </summary>
        protected override void FilterData()
        {
            if (string.IsNullOrEmpty(SearchViewModel.SearchBarText))
            {
                LoadAddresses();
                if(IsAppointmentConsultation)
                {
                    LocalCanInviteMember(RemoveMemberIds);
                }
                this.AddressesOrderByPinYinName();
                this.OnPropertyChanged(() => this.Addresses);
                LoadGroups();
                this.OnPropertyChanged(() => this.ChatGroups);
                return;
            }

            // The full list is reloaded before filtering, so a search after an earlier search
            // still finds the contacts that the earlier one hid.
            LoadAddresses();
            // Member ids are removed before filtering so that removed contacts cannot match the
            // search.
            if (IsAppointmentConsultation)
            {
                LocalCanInviteMember(RemoveMemberIds);
            }

            // The match ignores case and checks both the display name and the pinyin name, so "li"
            // finds "Li Na" and a contact whose pinyin name is "LINA". The result is ordered by
            // pinyin only, without moving "#" catalog entries to the end.
            var addresses = Addresses
                .Where(c => c.DisplayName.ToUpperInvariant().Contains(SearchViewModel.SearchBarText.ToUpperInvariant()) || c.DisplayPinYinName.ToUpperInvariant().Contains(SearchViewModel.SearchBarText.ToUpperInvariant()))
                .OrderBy(v => v.DisplayPinYinName).ToList();
            Addresses = new ObservableCollection<UserAddressViewModel>(addresses);
            this.OnPropertyChanged(() => this.Addresses);

            LoadGroups();

            // Groups are matched by display name only and keep the manager's order.
            var chatGroups = ChatGroups.Where(g => g.DisplayName.ToUpperInvariant().Contains(SearchViewModel.SearchBarText.ToUpperInvariant()));
            ChatGroups = new ObservableCollection<GroupAddressViewModel>(chatGroups);
            this.OnPropertyChanged(() => this.ChatGroups);
        }

        private void OnGroupsChanged(object sender, CollectionChangedArgs<LocalGroupAddress> e)
        {
            // Additions are applied before removals, so a group id that appears in both ends up
            // removed.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                if (e.AddedItems != null && e.AddedItems.Any())
                {
                    AddGroups(e.AddedItems);
                }
                if (e.RemovedItems != null && e.RemovedItems.Any())
                {
                    RemoveGroups(e.RemovedItems);
                }
            });
        }

        /// <summary>
        /// Existing ids are skipped. The collection is then sorted in place with Move instead of
        /// being replaced, so bound views keep the same instance. For example, [B, A] sorts to [A,
        /// B]: at i = 0, A moves from index 1 to 0.
        /// </summary>
        private void AddGroups(IEnumerable<LocalGroupAddress> groupAddresses)
        {
            foreach (var groupAddress in groupAddresses)
            {
                if (ChatGroups.FirstOrDefault(u => u.Id == groupAddress.Id) == null)
                {
                    ChatGroups.Add(new GroupAddressViewModel(groupAddress, null));
                }
            }
            var orderGroupViewModels = ChatGroups.OrderBy(g => g.DisplayPinYinName).ToList();
            for (var i = 0; i < orderGroupViewModels.Count; i++)
            {
                ChatGroups.Move(ChatGroups.IndexOf(orderGroupViewModels[i]), i);
            }
        }

        private void RemoveGroups(IEnumerable<LocalGroupAddress> groupAddresses)
        {
            var newIds = groupAddresses.Select(u => u.Id);
            // The ToList materializes the matches before removal, so ChatGroups is not changed
            // while it is being enumerated.
            var removed = ChatGroups.Where(u => newIds.Contains(u.Id)).ToList();
            foreach (var u in removed)
            {
                ChatGroups.Remove(u);
            }
        }

        public virtual void LoadAddresses()
        {
            // Each view model inherits the tab's appointment-consultation flag. The collection is
            // replaced without a property-change notification, so callers raise it or sort
            // afterward.
            var items = _contactsManager.ContactsAddresses.Select(m => new UserAddressViewModel(m)
            {
                 IsAppointmentConsultation = IsAppointmentConsultation 
            });
            Addresses = new ObservableCollection<UserAddressViewModel>(items);
        }

        /// <summary>
        /// 由本地处理人员是否可移除
        /// </summary>
        /// <param name="removeMemberIds"></param>
        public void LocalCanInviteMember(List<string> removeMemberIds)
        {
            // A null list leaves the stored list and Addresses unchanged. Otherwise the list is
            // stored for later FilterData calls, and each id found in Addresses is removed on the
            // main dispatcher before the list is sorted again.
            if(removeMemberIds == null)
            {
                return;
            }
            RemoveMemberIds = removeMemberIds;
            _platformManager.MainDispatcher.Invoke(() =>
            {
                foreach (var removeMemberId in removeMemberIds)
                {
                    var removedAddress = Addresses.FirstOrDefault(f => f.Id == removeMemberId);
                    if(removedAddress != null)
                    {
                        Addresses.Remove(removedAddress);
                    }
                    
                }
                this.AddressesOrderByPinYinName();
            });
        }

        private void LoadGroups()
        {
            // Replaces ChatGroups without raising a notification; callers raise it themselves.
            var items = _groupManager.Groups.Select(m => new GroupAddressViewModel(m)).ToList();
            ChatGroups = new ObservableCollection<GroupAddressViewModel>(items);
        }

        private void OnContactInfoUpdated(object sender, IEnumerable<IChangedContactInfo> e)
        {
            // Display-name changes update the matching contact and are collected into changedId;
            // avatar changes update in place. The list is sorted again afterward because names
            // determine the pinyin order.
            if (e.Count() > 0)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    var changedId = new List<string>();
                    foreach (var item in e)
                    {
                        var chagedDisplayName = item as ChangedContactDisplayName;
                        if (chagedDisplayName != null)
                        {
                            var userAddress = Addresses.FirstOrDefault(u => u.Id == chagedDisplayName.ContactId);
                            if (userAddress != null)
                            {
                                userAddress.UpdateDisplayName(chagedDisplayName.DisplayName);
                                changedId.Add(userAddress.Id);
                            }
                        }
                        else
                        {
                            var changedAvatar = item as ChangedContactAvatar;
                            if (changedAvatar != null)
                            {
                                var userAddress = Addresses.FirstOrDefault(u => u.Id == changedAvatar.ContactId);
                                userAddress?.UpdateUserAvatar(changedAvatar.SmallAvatar);
                            }
                        }
                    }
                    // The base implementation ignores changedId and sorts the whole list;
                    // overrides can use the ids.
                    AddressOrderByChangedName(changedId);
                });
            }
        }

        protected virtual void OnDeleteFriendReceived(object sender, string friendId)
        {
            // Removes the friend on the main dispatcher; an id that is not listed is ignored.
            _platformManager.MainDispatcher.Invoke(() =>
            {
                var userAddress = Addresses.FirstOrDefault(u => u.Id == friendId);
                if (userAddress != null)
                {
                    Addresses.Remove(userAddress);
                }
            });
        }

        private void OnApplyBeFriendReceived(object sender, ApplyBeFriendEventArgs e)
        {
            ApplyRequest = true;
        }

        private void OnJoinInGroupReceived(object sender, ApplyJoinInGroupEventArgs e)
        {
            ApplyRequest = true;
        }

        /// <summary>
        /// Only null is checked here; AddContacts and RemoveContacts switch to the main dispatcher
        /// themselves.
        /// </summary>
        private void OnAddressCollectionChanged(object sender, CollectionChangedArgs<LocalUserAddress> e)
        {
            if (e.AddedItems != null)
            {
                AddContacts(e.AddedItems);
            }
            if (e.RemovedItems != null)
            {
                RemoveContacts(e.RemovedItems);
            }
        }

        protected virtual void AddContacts(IEnumerable<LocalUserAddress> userAddresses)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                foreach (var userAddress in userAddresses)
                {
                    // Duplicate ids are skipped. The final sort replaces Addresses with a new
                    // sorted collection.
                    if (Addresses.FirstOrDefault(u => u.Id == userAddress.Id) == null)
                    {
                        Addresses.Add(new UserAddressViewModel(userAddress)
                        {
                            IsAppointmentConsultation = IsAppointmentConsultation
                        });
                    }
                }
                this.AddressesOrderByPinYinName();
            });
        }

        protected virtual void AddressOrderByChangedName(List<string> changedId)
        {
            this.AddressesOrderByPinYinName();
        }

        /// <summary>
        /// Sorts by pinyin name and then moves entries whose DisplayCatalog is "#" to the end,
        /// keeping their relative order. For example, [X(#), Anna, Bo] becomes [Anna, Bo, X]. Any
        /// exception is logged, and Addresses stays unchanged.
        /// </summary>
        protected virtual void AddressesOrderByPinYinName()
        {
            try
            {
                var list = this.Addresses.OrderBy(g => g.DisplayPinYinName).ToList();
                foreach (var item in Addresses.Where(v => v.DisplayCatalog == "#").ToList())
                {
                    // Each item comes from Addresses, so IndexOf always finds it in the sorted
                    // copy.
                    list.RemoveAt(list.IndexOf(item));
                    list.Add(item);
                }
                this.Addresses = new ObservableCollection<UserAddressViewModel>(list);
                this.OnPropertyChanged(() => this.Addresses);
            }
            catch(Exception ex)
            {
                Logger.WriteLineError($"AddressesOrderByPinYinName Error:{ex}");
            }
        }

        protected virtual void RemoveContacts(IEnumerable<LocalUserAddress> userAddresses)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // newIds is evaluated lazily against userAddresses; ToList fixes the matches
                // before any are removed.
                var newIds = userAddresses.Select(u => u.Id);
                var removed = Addresses.Where(u => newIds.Contains(u.Id)).ToList();
                foreach (var u in removed)
                {
                    Addresses.Remove(u);
                }
            });
        }

        protected override void DoDispose()
        {
            // Detaches every handler that the constructor attached. Addresses is cleared, but
            // ChatGroups is left as it is.
            _contactsManager.AddressCollectionChanged -= OnAddressCollectionChanged;
            _contactsManager.ApplyBeFriendReceived -= OnApplyBeFriendReceived;
            _contactsManager.DeleteFriendReceived -= OnDeleteFriendReceived;
            _contactsManager.ContactInfoUpdated -= OnContactInfoUpdated;
            _groupManager.JoinInGroupReceived -= OnJoinInGroupReceived;
            _groupManager.AddressCollectionChanged -= OnGroupsChanged;
            Addresses.Clear();
        }

        private async void OnShowNewFriends(object obj)
        {
            // The flag is cleared before the page opens, so the indicator resets even while the
            // page is still showing.
            ApplyRequest = false;
            await UIManager.ShowPageAsync<INewFriendsPageViewModel>();
        }
    }
}
