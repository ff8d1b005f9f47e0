/*
 * Backs a profile page for one user id. The constructor looks the id up in the contacts manager's
 * address list and shows or hides commands depending on whether the user is the local account or
 * already a contact. It then fills the phone, region, hospital and avatar fields. Server detail
 * passed in is applied directly; otherwise the contacts manager's stored detail is applied through
 * the main dispatcher. The ContactInfoUpdated subscription keeps the avatar's names current for
 * this id until DoDispose removes it. Command handlers re-check contact membership at click time,
 * and the delete and clear-history commands ask for confirmation first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.vCloud.Common.Client.ViewModels;
namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ContactProfilePageViewModel : ProfilePageBaseViewModel, IContactProfilePageViewModel
    {

        private readonly string _contactId;
        private readonly IContactsManager _contactsManager;
        private readonly IMessageManager _messageManager;
        private readonly IUIManager _uiManager;
        private readonly Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager _platformManager;

        /// <summary>
        /// Set from the contacts list in the constructor, so it stays null for someone who is not a
        /// contact; UpdateLocalUserDetail later replaces it with the detail's address.
        /// </summary>
        private LocalUserAddress _contact;
        /// <summary>
        /// Name given to the avatar as its actual name. It is chosen in the constructor and
        /// replaced by full-name change events.
        /// </summary>
        private string _actualName;
        public ButtonCommand ApplyFriendCommand { get; }
        public ContactAvatarViewModel ContactAvatarViewModel { get; }
        public KeyValueItemViewModel Phone { get; }
        public KeyValueItemViewModel Region { get; }
        public KeyValueItemViewModel Hospital { get; }


        public ContactProfilePageViewModel(string id, string displayName, byte[] smallAvatar, bool hideSendButton = false, UserDetail userDetailFromServer = null)
        {
            // Visible by default; hidden below when the id is the local account or an existing
            // contact.
            ApplyFriendCommand = new ButtonCommand(OnApplyFriend, "ApplyFriend") { IsVisible = true };
            _contactId = id;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _platformManager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>();
            _contactsManager.ContactInfoUpdated += OnContactInfoUpdated;
            // Null when the id is not in the local contacts list; that decides which command set
            // is shown below.
            _contact = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == id);
            ContactAvatarViewModel = new ContactAvatarViewModel();
            Phone = new KeyValueItemViewModel("Phone", string.Empty);
            Region = new KeyValueItemViewModel("Region", string.Empty);
            Hospital = new KeyValueItemViewModel("Hospital", string.Empty);

            // Hides apply-friend on the user's own profile, whether or not that id is also in the
            // contacts list.
            if (AppManager.Instance.GetManager<ILocalDataManager>().AccountId == _contactId)
            {
                ApplyFriendCommand.IsVisible = false;
            }
                
            // An existing contact gets send, delete and clear-history commands and loses
            // apply-friend, and the fields start from the stored address. Anyone else has those
            // three commands hidden.
            if (_contact!=null)
            {
                SendMessageCommand.IsVisible = true;
                DeleteCommand.IsVisible = true;
                ClearChatMessagesCommand.IsVisible = true;
                ApplyFriendCommand.IsVisible = false;
                Phone.Value = _contact.Phone;
                Region.Value = GetResionDisplayName(_contact.Region);
                Hospital.Value = _contact.Hospital;
                // Fallback order for the shown name. For example, a blank FullName and a NickName
                // of "Sam" give "Sam"; blank or whitespace FullName and NickName fall through to
                // Name.
                if (!string.IsNullOrWhiteSpace(_contact.FullName))
                {
                    _actualName = _contact.FullName;
                }
                else if (!string.IsNullOrWhiteSpace(_contact.NickName))
                {
                    _actualName = _contact.NickName;
                }
                else
                {
                    _actualName = _contact.Name;
                }
                ContactAvatarViewModel.ActualName = _actualName;
            }
            else
            {
                SendMessageCommand.IsVisible = false;
                DeleteCommand.IsVisible = false;
                ClearChatMessagesCommand.IsVisible = false;
            }
            // Set after the contact branch from the caller's arguments; UpdateLocalUserDetail
            // below may overwrite both.
            ContactAvatarViewModel.DisplayName = displayName;
            ContactAvatarViewModel.SmallAvatar = smallAvatar;
            // Server detail takes precedence. Otherwise the stored detail is fetched synchronously
            // here and applied through MainDispatcher.Invoke.
            if (userDetailFromServer != null)
            {
                UpdateLocalUserDetail(userDetailFromServer);
            }
            else
            {

                var localUserDetail = _contactsManager.GetUserDetail(id);
                AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>().MainDispatcher.Invoke(() =>
                {
                    UpdateLocalUserDetail(localUserDetail);
                });
            }

            // Applied last so it overrides the send visibility set for an existing contact.
            if (hideSendButton)
            {
                SendMessageCommand.IsVisible = false;
            }
        }

        /// <summary>
        /// Runs the whole loop through MainDispatcher.Invoke. Only entries whose ContactId equals
        /// this page's id are used: display-name changes update DisplayName, full-name changes
        /// update ActualName, and any other change type is ignored.
        /// </summary>
        void OnContactInfoUpdated(object sender, IEnumerable<IChangedContactInfo> e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                foreach (var info in e)
                {
                    if ((info is ChangedContactDisplayName changedDisplayName))
                    {
                        if (_contactId == changedDisplayName.ContactId)
                        {
                            ContactAvatarViewModel.DisplayName = changedDisplayName.DisplayName;
                        }
                    }
                    else if (info is ChangedContactFullName changedFullName)
                    {
                        if (_contactId == changedFullName.ContactId)
                        {
                            _actualName = changedFullName.FullName;                          
                            ContactAvatarViewModel.ActualName = _actualName;
                        }
                    }
                }
            });

        }

        /// <summary>
        /// A null detail changes nothing. Send is enabled only when the user is not marked deleted
        /// and the send command is already visible; IsVisible itself is not touched here. An empty
        /// SmallAvatar falls back to the default user avatar.
        /// </summary>
        private void UpdateLocalUserDetail(UserDetail userDetail)
        {
            if (userDetail != null)
            {
                _contact = userDetail.LocalUserAddress;
                if (!userDetail.IsDeleted && SendMessageCommand.IsVisible)
                {
                    SendMessageCommand.IsEnabled = true;
                }
                LocalUserAddress localUserAddress = userDetail.LocalUserAddress;
                Phone.Value = localUserAddress.Phone;
                Region.Value = GetResionDisplayName(localUserAddress.Region);
                Hospital.Value = localUserAddress.Hospital;
                if (localUserAddress.SmallAvatar.Any())
                {
                    ContactAvatarViewModel.SmallAvatar = localUserAddress.SmallAvatar;
                }
                else
                {
                    ContactAvatarViewModel.SmallAvatar = LoadImageHelper.LoadDefaultUserAvatar();
                }
                ContactAvatarViewModel.DisplayName = localUserAddress.DisplayName;
                ContactAvatarViewModel.AvatarImageToken = localUserAddress.AvatarImageToken;
            }
        }

        /// <summary>
        /// Converts a stored region of three "|"-separated parts into display names. Text without
        /// "|", or with other than exactly three parts, is returned unchanged. When the country
        /// name matches either of the two literal China names, province and city are looked up with
        /// the China helpers and all three parts are kept. Any other country keeps only country and
        /// city, so "A|B|C" becomes countryName|cityName with B dropped.
        /// </summary>
        private string GetResionDisplayName(string region)
        {
            if (!string.IsNullOrEmpty(region) && region.Contains("|"))
            {
                var locations = region.Split(new[] { "|" }, StringSplitOptions.None);
                if (locations.Length == 3)
                {
                    var countryName = RegionHelper.GetCountryName(locations[0]);
                    if (countryName == "中国" || countryName == "China")
                    {
                        var provinceName = RegionHelper.GetChinaProvinceName(locations[1]);
                        var cityName = RegionHelper.GetChinaCityName(locations[1], locations[2]);
                        region = countryName + "|" + provinceName + "|" + cityName;
                    }
                    else
                    {
                        var cityName = RegionHelper.GetOtherCountryCityName(locations[0], locations[2]);
                        region = countryName + "|" + cityName;
                    }
                }
            }
            return region;
        }

        /// <summary>
        /// Re-reads the contacts list at click time instead of using _contact. A non-contact gets
        /// the apply-friend page for this id; a contact only gets the AlreadyFriend hint.
        /// </summary>
        async void OnApplyFriend(object obj)
        {
            var contact = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == _contactId);
            if (contact == null)
            {
                await _uiManager.ShowPageAsync<IApplyFriendPageViewModel>(new ApplyFriendPageViewModel(_contactId,false,""));
            }
            else
            {
                _uiManager.ShowHintMessage("AlreadyFriend");
            }
        }

        /// <summary>
        /// Uses the same membership check as OnApplyFriend, and IsBusy covers only the create call.
        /// On Fail, an existing local chat with this friend is opened instead. Failing that, the
        /// hint separates a lost client connection from any other failure.
        /// </summary>
        protected override async void OnSendMessage(object obj)
        {
            var contact = _contactsManager.ContactsAddresses.FirstOrDefault(m => m.Id == _contactId);
            if (contact == null)
            {
                _uiManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                return;
            }
            IsBusy = true;
            var result = await _messageManager.CreateOneToOneChatAsync(contact);
            IsBusy = false;
            switch (result.CreateChatTableStatus)
            {
                case CreateChatTableStatus.Success:
                    Logger.WriteLineDebug($"ShowChatTablePage of OnSendMessage begin ChatTable:{result.ChatTable.Name}");
                    await ChatTablePageCreator.ShowChatTablePage(result.ChatTable);
                    Logger.WriteLineDebug($"ShowChatTablePage of OnSendMessage end ChatTable:{result.ChatTable.Name}");
                    break;
                case CreateChatTableStatus.HasInvalidUsers:
                    _uiManager.ShowHintMessage("HasInvalidUsers");
                    break;
                case CreateChatTableStatus.NotFriends:
                    _uiManager.ShowHintMessage("NotExistingInFriendsListOfOther");
                    break;
                case CreateChatTableStatus.Fail:
                    var localChatTable = _contactsManager.GetChatTablebyfriendId(contact.Id);
                    if (localChatTable != null)
                    {                        
                        await ChatTablePageCreator.ShowChatTablePage(localChatTable);
                    }
                    else
                    {
                       var client = AppManager.Instance.GetManager<IvCloudClientManager>();
                        if (!client.IsConnected)
                        {
                            _uiManager.ShowHintMessage("NetworkDisconnection");
                        }
                        else
                        {
                            _uiManager.ShowHintMessage("CreateChatTableFailed");
                        }
                    }                                                                         
                    break;
            }
        }

        /// <summary>
        /// Opens the add-group-member page with a fresh view model; nothing about this contact is
        /// passed to it.
        /// </summary>
        protected override async void OnAddMember(object o)
        {
            await _uiManager.ShowPageAsync<IAddGroupMemberPageViewModel>(new AddGroupMemberPageViewModel());
        }
        /// <summary>
        /// Calls RemoveFriendRelatedChat for this id only when the user answers Yes.
        /// </summary>
        protected override async void OnClearChatMessages(object obj)
        {
            if (await _uiManager.ShowMessageBoxAsync("Prompt", "ConfirmClearChatMessage", MessageBoxButtonEnum.YesNo) == Alsaren.IUS.Common.Client.Enums.MessageBoxResult.Yes)
                _contactsManager.RemoveFriendRelatedChat(_contactId, false);
        }

        /// <summary>
        /// Closes the page only when DeleteContactAsync returns true. Any exception is logged and
        /// IsBusy is cleared so the page does not stay busy.
        /// </summary>
        protected override async void OnDeleteFriend(object obj)
        {
            try
            {
                if (await _uiManager.ShowMessageBoxAsync("Prompt", "ConfirmDeleteFriend", MessageBoxButtonEnum.YesNo) == Alsaren.IUS.Common.Client.Enums.MessageBoxResult.Yes)
                {
                    IsBusy = true;
                    var result = await _contactsManager.DeleteContactAsync(_contactId);
                    IsBusy = false;
                    if (result)
                        OnClosedRequest();
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Logger.WriteLineError(string.Format("Delete friend error : {0}", ex));
            }
        }

        /// <summary>
        /// Removes the ContactInfoUpdated handler added in the constructor, so the manager stops
        /// calling into this disposed page.
        /// </summary>
        protected override void DoDispose()
        {
            _contactsManager.ContactInfoUpdated -= OnContactInfoUpdated;
            base.DoDispose();
        }
    }
}
