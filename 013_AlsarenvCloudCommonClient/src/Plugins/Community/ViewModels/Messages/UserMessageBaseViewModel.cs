/*
 * Base for messages sent by another user. It adds the sender's id, name and avatar to the chat
 * message fields, and exposes two commands. TouchCommand calls the virtual OnTouch, which does
 * nothing unless a subclass overrides it. ShowProfileCommand opens the sender's contact profile
 * page.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels.Messages
{
    using Managers;
    using Managers.Interfaces;
    using global::System;
    using global::System.Windows.Input;
    using Alsaren.IUS.Common.Client.ViewModels;

    public abstract class UserMessageBaseViewModel : ChatMessageBaseViewModel
    {
        private string _userName;

        private byte[] _userAvatar;

        public string UserId { get; }

        public string UserName
        {
            get => _userName;

            set
            {
                if (_userName == value)
                {
                    return;
                }

                _userName = value;
                OnPropertyChanged(() => UserName);
            }
        }

        public byte[] UserAvatar
        {
            get => _userAvatar;

            set
            {
                // The comparison is by array reference, so a new avatar array always raises a
                // change even when its bytes match the old one.
                if (value == _userAvatar) return;

                _userAvatar = value;
                OnPropertyChanged(() => UserAvatar);
            }
        }

        public ICommand TouchCommand { get; }

        public ICommand ShowProfileCommand { get; }

        protected UserMessageBaseViewModel(string tableId, string messageId, DateTime time, string userId, string userName, byte[] userAvatar) :
            base(tableId, messageId, time)
        {
            UserId = userId;
            UserName = userName;
            UserAvatar = userAvatar;
            TouchCommand = new ButtonCommand(OnTouch);
            ShowProfileCommand = new RelayCommand(ShowProfileView);
        }

        /// <summary>
        /// The profile page gets the name and avatar as they are at the moment of the click, so
        /// later changes to them do not reach an open page.
        /// </summary>
        private async void ShowProfileView()
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            var viewModel = new ContactProfilePageViewModel(UserId, UserName, UserAvatar);
            await uiManager.ShowPageAsync<IContactProfilePageViewModel>(viewModel);
        }

        /// <summary>
        /// Receives TouchCommand's parameter; the audio view model reads it as an optional
        /// auto-play flag.
        /// </summary>
        protected virtual void OnTouch(object obj)
        {
        }
    }
}
