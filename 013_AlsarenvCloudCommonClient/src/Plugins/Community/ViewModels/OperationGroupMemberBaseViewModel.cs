/*
 * Base for pages that pick group members from a list of contacts. Checking a contact adds it to
 * CheckedAddresses and unchecking removes it, matched by Id. The select-all state is kept in step,
 * so select-all turns on once every address is checked and turns off when one is unchecked,
 * without clearing the rest. Search bar text changes rebuild Contacts from ContactList by display
 * name. Derived classes supply ContactList and Addresses and hook each contact to
 * OnContactPropertyChanged, which DoDispose unhooks for ContactList.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public abstract class OperationGroupMemberBaseViewModel : BasePageViewModel, IUserSelectViewModel
    {
        private bool _isSelectAll;
        /// <summary>
        /// When false, clearing IsSelectAll leaves individual checks alone unless every address is
        /// checked. OnContactPropertyChanged clears it just before setting IsSelectAll itself.
        /// </summary>
        private bool _isSelectAllFlag;

        protected IGroupManager GroupManager;
        protected IContactsManager ContactsManager;
        protected IList<UserAddressViewModel> ContactList;
        public Common.ViewModels.PrimarySearchBarViewModel SearchViewModel { get; }
        public ObservableCollection<UserAddressViewModel> Contacts { get; protected set; }
        public string HeaderDescription { get; }
        public ICommand ConfirmCommand { get; protected set; }
        public ObservableCollection<IAddressViewModel> Addresses { get; protected set; }
        public ObservableCollection<IAddressViewModel> CheckedAddresses { get; protected set; }

        public bool IsDeleteStatus { get; set; }
        public bool IsAddGroupMember { get; set; }

        public bool IsSelectAll
        {
            get => _isSelectAll;
            set
            {
                if (_isSelectAll!=value)
                {
                    _isSelectAll = value;
                    OnPropertyChanged(() => IsSelectAll);
                    // Trace: three of five addresses are checked and the flag is false, so the
                    // setter returns and the three stay checked. If all five are checked, or the
                    // flag is true, every contact is unchecked.
                    if (!_isSelectAll)
                    {
                        if (Addresses.All(v => v.Checked))
                        {
                            _isSelectAllFlag = true;
                        }
                        if (!_isSelectAllFlag)
                        {
                            return;
                        }
                    }
                    _isSelectAllFlag = true;
                    foreach (var userViewModel in Addresses)
                    {
                        // Only UserAddressViewModel entries are toggled; other IAddressViewModel
                        // kinds keep their state.
                        if (userViewModel is UserAddressViewModel contact)
                        {
                            contact.Checked = IsSelectAll;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows 0 when CheckedAddresses is null.
        /// </summary>
        public string SelectedAddressDescription => string.Format(Alsaren.IUS.Common.Utilities.TranslateHelper.Translate("SelectedAddressDescriptionFormat"), CheckedAddresses?.Count ?? 0);
        protected OperationGroupMemberBaseViewModel()
        {
            GroupManager = AppManager.Instance.GetManager<IGroupManager>();
            ContactsManager = AppManager.Instance.GetManager<IContactsManager>();

            SearchViewModel = new Common.ViewModels.PrimarySearchBarViewModel(GetFilterData);
            // Filtering runs through the search bar's callback and again whenever SearchBarText
            // changes.
            SearchViewModel.PropertyChanged += OnSearchTextPropertyChanged;

            CheckedAddresses = new ObservableCollection<IAddressViewModel>();
        }

        private void OnSearchTextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SearchBarText")
            {
                GetFilterData();
            }
        }
        protected virtual void GetFilterData()
        {
            // With no source contacts, Contacts is left exactly as it was.
            if (ContactList == null || !ContactList.Any())
            {
                return;
            }
            var keyword = SearchViewModel.SearchBarText;
            if (string.IsNullOrWhiteSpace(keyword))
            {
                Contacts = new ObservableCollection<UserAddressViewModel>(ContactList);
            }
            else
            {
                // Both sides are lowercased, so the keyword "AB" matches the display name "xabc".
                var res = ContactList.Where(c => c.DisplayName.ToLower().Contains(keyword.ToLower())).ToList();
                Contacts = new ObservableCollection<UserAddressViewModel>(res);
            }
            // A new collection replaces the old one, so bindings need this notification to pick it
            // up.
            OnPropertyChanged(() => Contacts);
        }
        protected void OnContactPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Checked")
            {
                if (sender is UserAddressViewModel userViewModel)
                {
                    if (userViewModel.Checked)
                    {
                        // The Id check keeps a contact from entering CheckedAddresses twice.
                        if (!CheckedAddresses.Any(v => v.Id == userViewModel.Id))
                        {
                            CheckedAddresses.Add(userViewModel);
                        }

                        // Compares against every address, not just the filtered ones. For example,
                        // checking the fifth of five addresses turns IsSelectAll on.
                        if (CheckedAddresses.Count == Addresses.Count)
                        {
                            _isSelectAllFlag = false;
                            IsSelectAll = true;
                        }
                    }
                    else
                    {
                        // The flag is cleared first so that setting IsSelectAll to false leaves
                        // the other checked contacts alone.
                        _isSelectAllFlag = false;
                        IsSelectAll = false;
                        var removeItem = CheckedAddresses.FirstOrDefault(v => v.Id == userViewModel.Id);
                        if (removeItem!=null)
                        {
                            CheckedAddresses.Remove(removeItem);
                        }
                    }
                }
                OnPropertyChanged(() => SelectedAddressDescription);
            }
        }
        protected override void DoDispose()
        {
            base.DoDispose();
            // ContactList may never have been set, so it is null-checked before unhooking.
            if (ContactList != null)
            {
                foreach (var item in ContactList)
                {
                    item.PropertyChanged -= OnContactPropertyChanged;
                }
            }
            SearchViewModel.PropertyChanged -= OnSearchTextPropertyChanged;
        }
    }
}
