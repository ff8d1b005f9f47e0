/*
 * Sends a join request, either to another user as a friend request or to a group, with a
 * verification message the user can edit. The constructor prefills that message from a translated
 * format and the current account's display name, and picks the page title from the group flag.
 * Sending checks the client connection, calls the contacts or group manager, turns the returned
 * ApplyResult into a translated hint, and closes the page. When the other side has already sent a
 * request, the user is asked instead whether to accept it.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels
{
    public class ApplyFriendPageViewModel : BasePageViewModel, IApplyFriendPageViewModel
    {
        private readonly IContactsManager _contactsManager;
        private readonly IGroupManager _groupManager;
        private readonly IAccountManager _accountManager;

        /// <summary>
        /// Chooses between the group path and the friend path in OnSendExcute, and picks the title
        /// key.
        /// </summary>
        private readonly bool _isGroup;
        private readonly string _id;
        private readonly string _groupName;
        private string _sendVerifyMessage;

        private string _applyResultTip;

        public ICommand SendCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand ClearVerifyMessageCommand { get; }

        public string SendVerifyMessage
        {
            set
            {
                if (_sendVerifyMessage == value) return;
                _sendVerifyMessage = value;
                OnPropertyChanged(nameof(SendVerifyMessage));
            }
            get => _sendVerifyMessage;
        }

        private string _titleText;

        public string TitleText
        {
            get => _titleText;
            set
            {
                if (_titleText == value) return;
                _titleText = value;
                OnPropertyChanged(nameof(TitleText));
            }
        }

        public ApplyFriendPageViewModel(string id, bool isGroup = false, string groupName = "")
        {
            _id = id;
            _isGroup = isGroup;
            _groupName = groupName;
            _sendVerifyMessage = "";
            _contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            _groupManager = AppManager.Instance.GetManager<IGroupManager>();
            SendCommand = new ButtonCommand(OnSendExcute, "Send");
            DeleteCommand = new ButtonCommand(OnDeleteExcute, "");
            ClearVerifyMessageCommand = new RelayCommand(() => SendVerifyMessage = null);
            TitleText = TranslateHelper.Translate(isGroup ? "ApplyGroup" : "ApplyFriend");
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var nickName = _accountManager.CurrentAccountDetail.DisplayName;

            // Assigning through the property raises a change notification, so a bound editor shows
            // the prefilled text.
            SendVerifyMessage =
                string.Format(TranslateHelper.Translate("AddFriendsVerifyMessageFormat"), nickName);
        }

        private async void OnSendExcute(object obj)
        {
            // While disconnected, only the NetWarn hint is shown and the page stays open; every
            // later path ends by closing it.
            if (AppManager.Instance.GetManager<IvCloudClientManager>().IsConnected == false)
            {
                AppManager.Instance.GetManager<IUIManager>().ShowHintMessage("NetWarn");
                return;
            }
            IsBusy = true;
            ApplyResultInfo result;
            if (_isGroup)
            {
                // For groups, the translated prefix, formatted with the group name, goes before
                // the user's text; friend requests send the user's text as it is.
                var verifyMessage = string.Format(TranslateHelper.Translate("ApplyGroupVerifyMessageFormat"),
                    _groupName) + _sendVerifyMessage;
                result = await _groupManager.ApplyJoinIntoGroupAsync(_id, verifyMessage);
            }
            else
            {
                result = await _contactsManager.ApplyContactAsync(_id, _sendVerifyMessage);
            }

            IsBusy = false;
            // ApplyAlreadyRequestByOther has no case here because it is handled below with a
            // dialog instead of a hint.
            switch (result.Result)
            {
                case ApplyResult.ApplyAlreadyExist:
                    _applyResultTip = TranslateHelper.Translate("ApplyAlreadyExist");
                    break;
                case ApplyResult.Fail:
                    _applyResultTip = TranslateHelper.Translate("ApplyFail");
                    break;
                case ApplyResult.Success:
                    _applyResultTip = TranslateHelper.Translate("SendSuccess");
                    break;
                case ApplyResult.NetWarn:
                    _applyResultTip = TranslateHelper.Translate("NetWarn");
                    break;
            }
            var ui = AppManager.Instance.GetManager<IUIManager>();
            if (result.Result == ApplyResult.ApplyAlreadyRequestByOther)
            {
                var answer = await ui.ShowMessageBoxAsync("Prompt", "ApplyAlreadyRequestByOther");
                if (answer == Alsaren.IUS.Common.Client.Enums.MessageBoxResult.Yes)
                {
                    // Only the apply id from the result is needed to accept the pending request
                    // from the other side.
                    var auditData = new LocalApplyFriendInfo()
                    {
                        Id = result.ApplyId
                    };
                    IsBusy = true;
                    await _contactsManager.AcceptBeFriendAsync(auditData);
                    IsBusy = false;
                }
            }
            else
                ui.ShowHintMessage(_applyResultTip);

            OnClosedRequest();
        }

        private void OnDeleteExcute(object obj)
        {
            // Clears the message to an empty string, while ClearVerifyMessageCommand sets it to
            // null.
            SendVerifyMessage = string.Empty;
        }
    }
}
