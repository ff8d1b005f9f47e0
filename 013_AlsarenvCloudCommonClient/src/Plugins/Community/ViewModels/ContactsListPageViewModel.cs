/*
 * Lists device address-book entries that belong to registered users. LoadData reads the phone's
 * contacts and asks the contacts manager which phones match server users, excluding the local
 * account. It then checks which matches already have apply forms and builds one cell view model
 * per match. The full result is kept in _contactList, while Contacts holds what is displayed.
 * Searching filters _contactList by display name, clearing the search text restores it, and each
 * cell's AddContact event drives IsBusy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ContactsListPageViewModel : BasePageViewModel, IContactsListPageViewModel, ISearchViewModel
    {

        readonly IPlatformManager _platformManager;
        readonly IContactsManager _contactsManager;

        /// <summary>
        /// Master list that LoadData appends to and never clears. Contacts is always rebuilt from
        /// it as a new collection and announced with a property change rather than edited in place.
        /// </summary>
        readonly IList<ContactCellViewModel> _contactList;
        public ObservableCollection<ContactCellViewModel> Contacts { get; private set; }
        public PrimarySearchBarViewModel SearchViewModel { get; }

        public ContactsListPageViewModel()
        {
            _contactList = new List<ContactCellViewModel>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            Contacts = new ObservableCollection<ContactCellViewModel>();
            SearchViewModel = new PrimarySearchBarViewModel(OnSearch);
            SearchViewModel.PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// On Android and iOS this blocks until the read-contacts permission request finishes and
        /// returns its result; other platforms return true without asking.
        /// </summary>
        public bool GetHavePermissions()
        {
            if (_platformManager.OSType == OSType.Android || _platformManager.OSType == OSType.IOS)
            {
                return _platformManager.PermissionsHelper.RequestPermissionsReadContacts().GetAwaiter().GetResult();
            }
            return true;
        }

        /// <summary>
        /// An empty address book does nothing and leaves IsBusy untouched. Failures inside the try
        /// block are logged and leave Contacts as it was.
        /// </summary>
        public async void LoadData()
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            var contactList = (await _platformManager.ContactsHelper.GetContacts()).ToList();
            if (contactList.Any())
            {
                IsBusy = true;
                try
                {
                    // Drops the local account's own entry from the matches. IsBusy is cleared
                    // right after this call, before the apply-form lookup.
                    var serverContactInfoList = (await _contactsManager.GetUsersByPhonesAsync(contactList)).Where(s => s.UserAddress.Id != localDataManager.AccountId).ToList();
                    IsBusy = false;
                    // Apply forms are queried for the matched user ids, and the result is used as
                    // a list of ids.
                    var applys = (await _contactsManager.GetApplyForms(localDataManager.AccountId, serverContactInfoList.Select(c => c.UserAddress.Id).ToList())).ToList();
                    foreach (var contact in serverContactInfoList)
                    {
                        // Replaces the matched user's contact name with the device address-book
                        // name, paired by ContactId.
                        var findContact = contactList.FirstOrDefault(c => c.ContactId == contact.ContactId);
                        if (findContact != null)
                        {
                            contact.ContactName = findContact.ContactName;
                        }

                        var isApply = false;
                        // isApply is true when this user id is in the apply-form list. For
                        // example, ids [u1, u3] mark only the cells for u1 and u3; null or empty
                        // ids never match.
                        if (!string.IsNullOrEmpty(applys.FirstOrDefault(c => c == contact.UserAddress.Id)))
                        {
                            isApply = true;
                        }

                        var contactViewModel = new ContactCellViewModel(contact, isApply);
                        contactViewModel.AddContact += OnAddContact;
                        _contactList.Add(contactViewModel);
                    }
                    Contacts = new ObservableCollection<ContactCellViewModel>(_contactList);
                    OnPropertyChanged(() => Contacts);
                }
                catch (Exception ex)
                {
                    // A failed lookup leaves the list as it was.
                    Logger.WriteLineError($"Load phone contacts failed, ex: {ex}");
                }
                finally
                {
                    IsBusy = false;
                }
            }
        }

        void OnAddContact(object sender, bool status)
        {
            IsBusy = status;
        }

        /// <summary>
        /// Case-insensitive substring match on DisplayName using ToLower, so "ann" matches
        /// "Joanne". Empty text shows a copy of the whole list.
        /// </summary>
        private void OnSearch()
        {
            var keyword = SearchViewModel.SearchBarText;

            var list = new List<ContactCellViewModel>();
            if (!string.IsNullOrEmpty(keyword))
            {
                if (_contactList != null)
                {
                    list = _contactList.Where(c => c.DisplayName.ToLower().Contains(keyword.ToLower())).ToList();
                }
            }
            else
            {
                if (_contactList != null)
                {
                    list = _contactList.ToList();
                }
            }

            Contacts = new ObservableCollection<ContactCellViewModel>(list);
            OnPropertyChanged(() => Contacts);
        }

        /// <summary>
        /// Reacts only when SearchBarText becomes null, empty or whitespace, restoring the full
        /// list without waiting for OnSearch. Whitespace-only text therefore resets the list here,
        /// while OnSearch would filter on it.
        /// </summary>
        private void OnPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SearchBarText" && String.IsNullOrWhiteSpace(SearchViewModel.SearchBarText))
            {
                Contacts = new ObservableCollection<ContactCellViewModel>(_contactList);
                OnPropertyChanged(() => Contacts);
            }
        }

        /// <summary>
        /// Detaches from the search bar and from each cell currently held in Contacts.
        /// </summary>
        protected override void DoDispose()
        {
            SearchViewModel.PropertyChanged -= OnPropertyChanged;
            foreach (var contact in Contacts)
            {
                contact.AddContact -= OnAddContact;
            }
            base.DoDispose();
        }
    }
}
