/*
 * Adds the sending user to a chat message: the user's id, name and avatar, plus two commands.
 * TouchCommand routes to the virtual OnTouch, which does nothing here and is overridden by message
 * types that react to a touch, such as audio messages. ShowProfileCommand opens a contact profile
 * page built from the current user fields.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels.Messages
{
    internal abstract class UserMessageBaseViewModel : ChatMessageBaseViewModel
    {
        public string UserId { get; }

        private string _userName;
        public string UserName
        {
            get => _userName;
            set
            {
                if (_userName != value)
                {
                    _userName = value;
                    this.OnPropertyChanged(() => UserName);
                }
            }
        }

        private byte[] _userAvatar;
        public byte[] UserAvatar
        {
            get => _userAvatar;
            set
            {
                // The arrays are compared by reference, so assigning a different array with
                // identical bytes still raises a change notification.
                if (value == _userAvatar)
                    return;

                _userAvatar = value;
                this.OnPropertyChanged(() => UserAvatar);
            }
        }

        public ICommand TouchCommand { get; }
        public ICommand ShowProfileCommand { get; }

        protected UserMessageBaseViewModel(
            string tableId,
            string messageId,
            DateTime time,
            string userId,
            string userName,
            byte[] userAvatar) : base(tableId, messageId, time)
        {
            this.UserId = userId;
            this.UserName = userName;
            this.UserAvatar = userAvatar;
            // The command passes its argument straight to OnTouch; the audio view model reads that
            // argument as an optional auto-play flag.
            this.TouchCommand = new ButtonCommand(this.OnTouch, "");
            this.ShowProfileCommand = new RelayCommand(ShowProfileView);
        }

        private async void ShowProfileView()
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            // Reads the name and avatar at the moment of the call, so later updates to them are
            // used; sending a message is always allowed from this page.
            var contactProfilePageViewModel = new ContactProfilePageViewModel(UserId, UserName, UserAvatar,
                isCanSendMessage: true);
            await uiManager.ShowPageAsync<IContactProfilePageViewModel>(contactProfilePageViewModel);
        }

        protected virtual void OnTouch(object obj)
        {
        }
    }
}
