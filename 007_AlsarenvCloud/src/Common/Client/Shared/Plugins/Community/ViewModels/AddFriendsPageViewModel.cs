/*
 * A page where the user looks up people and groups by keyword. From a result the user can ask to
 * add a contact or join a group, start a one-to-one or group chat, or open a profile from a
 * scanned account QR code. Text typed in the search bar reaches the property-changed handler,
 * which shows or hides the result view, and the search bar calls GetFilterData. GetFilterData
 * queries the contacts and group managers, wraps each hit in an address view model and publishes a
 * fresh SearchResult collection. SelectedAddress is state shared by the apply, send-message and
 * group-chat handlers, and changing it re-evaluates both add commands. Managers are resolved once
 * from AppManager in the constructor, and DoDispose detaches the search bar handler.
 */
using Rg.Plugins.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    internal class AddFriendsPageViewModel : BasePageViewModel, IAddFriendsPageViewModel
    {
        /// <summary>
        /// Resolved once in the constructor from the AppManager singleton and reused by every
        /// handler below.
        /// </summary>
        private readonly IContactsManager _contactsManager;
        private readonly IGroupManager _groupManager;
        private readonly IUIManager _uiManager;
        private readonly ILocalDataManager _localDataManager;
        private bool _isSearchResultViewVisible;
        private bool _isLoading;
        private bool _isSearchResultEmpty;
        private bool _isQrCodeInvalid;
        private IAddressViewModel _selectedAddress;
        private string _sendVerifyMessage;
        /// <summary>
        /// Scratch list rebuilt on every search; SearchResult is then built from it, so this list
        /// itself is never bound.
        /// </summary>
        private IList<IAddressViewModel> _addressViewModels;

        /// <summary>Opened while booking a consultation: touching a found user opens no profile.</summary>
        public bool IsAppointmentConsultation { get; set; }

        /// <summary>
        /// Set by the search bar handler to true whenever the bar holds non-blank text; it raises a
        /// change only when the value actually flips.
        /// </summary>
        public bool IsSearchResultViewVisible
        {
            get => _isSearchResultViewVisible;
            set
            {
                if (_isSearchResultViewVisible != value)
                {
                    _isSearchResultViewVisible = value;

                    OnPropertyChanged(nameof(IsSearchResultViewVisible));
                }
            }
        }

        /// <summary>
        /// Guards against overlapping searches: GetFilterData returns at once while this is true.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                }
            }
        }

        /// <summary>
        /// Reset to false at the start of each search and set true only when the user search and
        /// the group search both return nothing.
        /// </summary>
        public bool IsSearchResultEmpty
        {
            get => _isSearchResultEmpty;
            private set
            {
                if (_isSearchResultEmpty != value)
                {
                    _isSearchResultEmpty = value;
                    OnPropertyChanged(nameof(IsSearchResultEmpty));
                }
            }
        }

        /// <summary>
        /// Callers can only read this; the setter raises a change only on a real change of value.
        /// </summary>
        public bool IsQrCodeInvalid
        {
            get => _isQrCodeInvalid;
            private set
            {
                if (_isQrCodeInvalid != value)
                {
                    _isQrCodeInvalid = value;
                    OnPropertyChanged(nameof(IsQrCodeInvalid));
                }
            }
        }

        /// <summary>
        /// Cleared in place when the search text goes blank, but replaced by a new instance after
        /// each search, so views rely on the explicit change notification raised then.
        /// </summary>
        public ObservableCollection<IAddressViewModel> SearchResult { get; private set; }

        /// <summary>
        /// Unlike the boolean properties, this always raises a change, even for the same value, and
        /// re-queries both add commands, whose CanExecute depends only on a selection being
        /// present.
        /// </summary>
        public IAddressViewModel SelectedAddress
        {
            get => _selectedAddress;
            set
            {
                _selectedAddress = value;

                OnPropertyChanged(() => SelectedAddress);
                AddFriendCommand.OnCanExecuteChanged();
                AddGroupCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Built with GetFilterData as its search callback, so searches run through that method.
        /// </summary>
        public PrimarySearchBarViewModel SearchViewModel { get; }

        public ICommand ShowQrCodeCommand { get; }
        public ICommand ShowMobileContactCommand { get; }
        public ButtonCommand AddFriendCommand { get; }
        public ButtonCommand AddGroupCommand { get; }

        /// <summary>
        /// Prefilled by the constructor. ClearVerifyMessageCommand sets it to null, and
        /// OnApplyAsync treats null as an empty message.
        /// </summary>
        public string SendVerifyMessage
        {
            get => _sendVerifyMessage;
            set
            {
                _sendVerifyMessage = value;

                OnPropertyChanged(() => SendVerifyMessage);
            }
        }

        public ICommand ClearVerifyMessageCommand { get; }
        public ICommand SendMessageCommand { get; }
        public ICommand StartGroupChatCommand { get; }

        /// <summary>
        /// The friend and group add commands share OnApplyAsync. That handler branches on the type
        /// of the selected entry, not on which command fired.
        /// </summary>
        public AddFriendsPageViewModel()
        {
            _addressViewModels = new List<IAddressViewModel>();
            SearchResult = new ObservableCollection<IAddressViewModel>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            SearchViewModel = new PrimarySearchBarViewModel(GetFilterData);
            // Removed again in DoDispose.
            SearchViewModel.PropertyChanged += OnPropertyChanged;

            ShowMobileContactCommand = new ButtonCommand(OnShowMobileContact, string.Empty);
            AddFriendCommand = new ButtonCommand(OnApplyAsync, "ApplyFriend", CanAddCommandExecuted);
            AddGroupCommand = new ButtonCommand(OnApplyAsync, "ApplyGroup", CanAddCommandExecuted);
            ClearVerifyMessageCommand = new RelayCommand(() => SendVerifyMessage = null);
            SendMessageCommand = new ButtonCommand(OnSendMessage, "SendMessage");
           StartGroupChatCommand = new ButtonCommand(OnStartGroupChat, "SendMessage");
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // Needs a signed-in account, since CurrentAccountDetail is dereferenced without a
            // check.
            string accountName = accountManager.CurrentAccountDetail.DisplayName;


            // The display name fills the {0} slot of the translated format, so the default request
            // message names the current user.
            SendVerifyMessage = string.Format(TranslateHelper.Translate("AddFriendsVerifyMessageFormat"), accountName);
        }

        /// <summary>
        /// Scanning one's own account shows a hint and stops before any search. Otherwise the
        /// scanned name is searched and the hit whose Id equals the scanned id is taken, so a name
        /// shared by several users still resolves to the exact account. No match shows
        /// AccountNotExist.
        /// </summary>
        public async void OnScanAccountQrcode(string accountId, string accountName)
        {
            IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();

            if (_localDataManager.AccountId == accountId)
            {
                uiManager.ShowHintMessage("TipYourSelf");
                return;
            }

            LocalUserAddress userAddress;

            try
            {
                // The finally block clears IsBusy on every path, including the return from the
                // catch.
                IsBusy = true;
                var userAddressList = await _contactsManager.SearchUserAddress(accountName);
                userAddress = userAddressList.FirstOrDefault(x => x.Id == accountId);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Scan account qrcode search error : {e}");
                // A failed search is only logged; the user gets no hint in this case.
                return;
            }
            finally
            {
                IsBusy = false;
            }

            if (userAddress != null)
            {
                byte[] avatar;
                // An empty avatar array falls back to the bundled default avatar.
                if (userAddress.SmallAvatar.Any())
                {
                    avatar = userAddress.SmallAvatar;
                }
                else
                {
                    avatar = LoadImageHelper.LoadDefaultUserAvatar();

                }
                await uiManager.ShowPageAsync<IContactProfilePageViewModel>(new ContactProfilePageViewModel(accountId, accountName, avatar, false));
            }
            else
            {
                uiManager.ShowHintMessage("AccountNotExist");
            }
        }

        /// <summary>
        /// Returns the profile stored for the last login, or null when the config item or its
        /// profile is absent.
        /// </summary>
        private AccountProfile GetLastLoginProfile()
        {
            ILocalDataManager db = AppManager.Instance.GetManager<ILocalDataManager>();
            var profileConfig = db.AccountProfileConfig.AccountProfileItem;
            if (profileConfig?.ProfileOfLastLogin != null)
            {
                return profileConfig.ProfileOfLastLogin;
            }
            return null;
        }

        /// <summary>
        /// Opens a chat for the selected group only if it is among the groups the user already
        /// belongs to; otherwise nothing happens. If the selected entry is not a group address, the
        /// cast yields null and the resulting exception is caught and logged.
        /// </summary>
        private async void OnStartGroupChat(object obj)
        {
            try
            {
                var group = _groupManager.Groups
                                   .FirstOrDefault(d => d.Id == (SelectedAddress.GetAddress() as LocalGroupAddress).Id);
                if (group != null)
                {
                    // The page closes before the group detail is fetched. A null detail leaves the
                    // user with the page closed and no chat opened.
                    OnClosedRequest();
                    IsBusy = true;
                    GroupDetail groupDetail = await _groupManager.GetGroupDetailAsync(group.Id);
                    IsBusy = false;
                    IMessageManager messageManager = AppManager.Instance.GetManager<IMessageManager>();
                    if (groupDetail != null)
                    {
                        LocalChatTable chatTable = messageManager.CreateGroupChat(groupDetail);
                        await ChatTablePageCreator.ShowChatTablePage(chatTable);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Start Group Chat error : {e}");
            }
        }

        /// <summary>
        /// Acts only when a user entry of either kind is selected; a group selection does nothing.
        /// The create-chat status maps to a hint key, except on success.
        /// </summary>
        private async void OnSendMessage(object obj)
        {
            try
            {
                IMessageManager messageManager = AppManager.Instance.GetManager<IMessageManager>();

                if (SelectedAddress is UserAddressViewModel || SelectedAddress is FindUserAddressViewModel)
                {
                    IsBusy = true;
                    var result = await messageManager.CreateOneToOneChatAsync(SelectedAddress.GetAddress() as LocalUserAddress);
                    // An exception from the create call skips this reset; the catch clears IsBusy.
                    IsBusy = false;

                    switch (result.CreateChatTableStatus)
                    {
                        case CreateChatTableStatus.Success:
                            OnClosedRequest();

                            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                            // On success the page always closes, but the chat page is opened only
                            // for the personal-computer login source.
                            if (platformManager.LoginSource == Protocol.Infrastructures.LoginSource.PersonalComputer)
                            {
                                await ChatTablePageCreator.ShowChatTablePage(result.ChatTable);
                            }

                            break;
                        case CreateChatTableStatus.HasInvalidUsers:
                            _uiManager.ShowHintMessage("HasInvalidUsers");
                            break;
                        case CreateChatTableStatus.NotFriends:
                            _uiManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                            break;
                        case CreateChatTableStatus.Fail:
                            _uiManager.ShowHintMessage("CreateChatTableFailed");
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                IsBusy = false;
                Logger.WriteLineError($"On SendMessage in addfriendPageView error : {e}");
            }
        }

        /// <summary>
        /// Enables both add commands whenever anything is selected, whether or not it is already a
        /// contact or joined group.
        /// </summary>
        private bool CanAddCommandExecuted(object arg)
        {
            return SelectedAddress != null;
        }

        /// <summary>
        /// When offline, shows NetWarn and returns before IsBusy is set and without closing the
        /// page. Line breaks in the request message become spaces; for example, with a newline of
        /// "\n", "Hi\nthere" is sent as "Hi there".
        /// </summary>
        private async void OnApplyAsync(object obj)
        {
            try
            {
                var ivCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();

                if (!ivCloudClientManager.IsConnected)
                {
                    _uiManager.ShowHintMessage("NetWarn");
                    return;
                }

                IsBusy = true;
                ApplyResultInfo result;
                string verifyMessage = (_sendVerifyMessage ?? string.Empty).Replace(global::System.Environment.NewLine, " ");

                if (SelectedAddress is GroupAddressViewModel)
                {
                    // A group request puts the translated text naming the group first, then
                    // appends the user's message with no separator.
                    string groupmessage = string.Format(TranslateHelper.Translate("ApplyGroupVerifyMessageFormat"), (SelectedAddress as GroupAddressViewModel).Name);
                    string sendAddgroupVerifyMessage = groupmessage + verifyMessage;

                    result = await _groupManager.ApplyJoinIntoGroupAsync(SelectedAddress.Id, sendAddgroupVerifyMessage);
                }
                else
                {
                    result = await _contactsManager.ApplyContactAsync(SelectedAddress.Id, verifyMessage);
                }
                // IsBusy is cleared here on the normal path; an exception from either apply call
                // is cleared in the catch.
                IsBusy = false;
                // ApplyFail is the default tip, so any result the switch does not name falls back
                // to it.
                string applyResultTip = TranslateHelper.Translate("ApplyFail");
                switch (result.Result)
                {
                    case ApplyResult.ApplyAlreadyExist:
                        if (SelectedAddress is GroupAddressViewModel)
                        {
                            applyResultTip = TranslateHelper.Translate("ApplyGroupAlreadyExist");
                        }
                        else
                        {
                            applyResultTip = TranslateHelper.Translate("ApplyAlreadyExist");
                        }
                        break;
                    case ApplyResult.Fail:
                        applyResultTip = TranslateHelper.Translate("ApplyFail");
                        break;
                    case ApplyResult.Success:
                        applyResultTip = TranslateHelper.Translate("SendSuccess");
                        break;
                    // This result shows no tip; it gets the accept-or-decline prompt after the
                    // switch.
                    case ApplyResult.ApplyAlreadyRequestByOther:
                    default:
                        break;
                }
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                // When the other side has already sent a request, the user is asked instead of
                // shown a hint. Yes accepts that request using the returned ApplyId; No just
                // closes the page.
                if (result.Result == ApplyResult.ApplyAlreadyRequestByOther)
                {
                    var showResult = await _uiManager.ShowMessageBoxAsync("Prompt", "ApplyAlreadyRequestByOther", MessageBoxButtonEnum.YesNo);

                    if (showResult == MessageBoxResult.Yes)
                    {
                        LocalApplyFriendInfo acceptBeFriendInfo = new LocalApplyFriendInfo()
                        {
                            Id = result.ApplyId
                        };
                        IsBusy = true;
                        await _contactsManager.AcceptBeFriendAsync(acceptBeFriendInfo);
                        IsBusy = false;
                    }
                }
                else
                {
                    uiManager.ShowHintMessage(applyResultTip);
                }
                // Reached after every apply outcome; the offline return and the catch both leave
                // the page open.
                OnClosedRequest();
            }
            catch (Exception e)
            {
                // Any exception clears the busy state and shows the generic failure hint.
                IsBusy = false;
                _uiManager.ShowHintMessage(TranslateHelper.Translate("ApplyFail"));
                Logger.WriteLineError($" ApplyResult friends or group error : {e}");
            }
            
        }

        /// <summary>
        /// The returned task is not awaited, so the handler returns before the page is shown.
        /// </summary>
        private void OnShowMobileContact(object obj)
        {
            _uiManager.ShowPageAsync<IContactsListPageViewModel>();
        }

        /// <summary>
        /// Reacts only to SearchBarText. Blank text hides the result view and clears the results,
        /// and non-blank text only shows the view, since the search itself runs through
        /// GetFilterData.
        /// </summary>
        private void OnPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SearchViewModel.SearchBarText))
            {
                IsSearchResultViewVisible = !string.IsNullOrWhiteSpace(SearchViewModel.SearchBarText);

                if (string.IsNullOrWhiteSpace(SearchViewModel.SearchBarText))
                {
                    SearchResult?.Clear();
                }
            }
        }

        /// <summary>
        /// Runs the user search and then the group search, one after the other, with the search bar
        /// disabled meanwhile. Each hit becomes an address view model; HasGroup marks group
        /// entries. HasBeenAdded comes from matching the id against current contacts or joined
        /// groups.
        /// </summary>
        private async void GetFilterData()
        {
            try
            {
                string keyword = SearchViewModel.SearchBarText;
                IsSearchResultEmpty = false;

                // Only a null or empty keyword stops here; whitespace-only text is still searched,
                // although the handler above hides the result view for it.
                if (string.IsNullOrEmpty(keyword))
                {
                    SearchResult.Clear();
                    return;
                }

                if (IsLoading == true)
                {
                    return;
                }
                IsLoading = true;

                SearchViewModel.IsEnabled = false;
                SearchResult.Clear();
                _addressViewModels.Clear();
                var userAddressList = await _contactsManager.SearchUserAddress(keyword);
                var groupAddressList = await _groupManager.SearchGroupAddress(keyword);

                foreach (var address in userAddressList)
                {
                    // Overwrites the region on the returned address objects with its display name
                    // before they are wrapped.
                    address.Region = RegionHelper.GetResionDisplayName(address.Region);

                    // A user with no nickname and no full name, for example NickName "" and
                    // FullName " ", gets UserAddressViewModel, which also carries the consultation
                    // flag; any other user gets FindUserAddressViewModel.
                    if (string.IsNullOrWhiteSpace(address.NickName) && string.IsNullOrWhiteSpace(address.FullName))
                    {
                        UserAddressViewModel userAddressViewModel = new UserAddressViewModel(address) { IsAppointmentConsultation = IsAppointmentConsultation };
                        userAddressViewModel.HasGroup = false;
                        _addressViewModels.Add(userAddressViewModel);
                    }
                    else
                    {
                        FindUserAddressViewModel findUserAddressViewModel = new FindUserAddressViewModel(address);
                        findUserAddressViewModel.HasGroup = false;
                        _addressViewModels.Add(findUserAddressViewModel);
                    }
                }

                foreach (var groupAddress in groupAddressList)
                {
                    GroupAddressViewModel groupAddressViewModel = new GroupAddressViewModel(groupAddress);
                    groupAddressViewModel.HasGroup = true;
                    _addressViewModels.Add(groupAddressViewModel);
                }

                // For example, 0 users and 2 groups leaves this false; only 0 of both sets it
                // true.
                IsSearchResultEmpty = !_addressViewModels.Any();
                foreach (var address in _addressViewModels)
                {
                    if (!address.HasGroup)
                    {
                        // Each entry is a linear scan over the cached contacts or groups, so the
                        // cost grows with results times list size.
                        address.HasBeenAdded = _contactsManager.ContactsAddresses.FirstOrDefault(d => d.Id == address.Id) != null;
                    }
                    else
                    {
                        address.HasBeenAdded = _groupManager.Groups.FirstOrDefault(d => d.Id == address.Id) != null;
                    }
                }

                // Replaced rather than refilled, so the property change must be raised explicitly
                // for bindings to pick up the new collection.
                SearchResult = new ObservableCollection<IAddressViewModel>(_addressViewModels);
                OnPropertyChanged(() => SearchResult);

                // These two lines run on success. If either search throws, the catch logs it
                // and resets IsLoading and the search bar so later searches still run.
                IsLoading = false;
                SearchViewModel.IsEnabled = true;
            }
            catch (Exception e)
            {
                IsLoading = false;
                SearchViewModel.IsEnabled = true;
                Logger.WriteLineError($"Search friends error : {e}");
            }
        }

        protected override void DoDispose()
        {
            // The search bar's event holds a reference to this view model; detaching stops its
            // property changes reaching it after disposal.
            SearchViewModel.PropertyChanged -= OnPropertyChanged;
            base.DoDispose();
        }
    }
}
