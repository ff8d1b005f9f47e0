/*
 * Page view model for changing the user's avatar. The constructor starts loading the full-size
 * avatar, falling back to the small avatar bytes on failure, and subscribes to account detail
 * updates until disposal. ChangeCommand opens a single-pick gallery; picking images records the
 * first path and opens a preview page for it. When the account manager later reports an Avatar
 * item update, the avatar is reloaded from that recorded path. The picked path is therefore shared
 * state between the pick handler and the update handler.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels.Albume;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    class AlterAvatarPageViewMode : AvatarPageBaseViewModel, IAlterAvatarPageViewModel
    {
        /// <summary>
        /// Holds the small avatar passed in, kept separately from Avatar, which holds the full-size
        /// image once loaded.
        /// </summary>
        private byte[] _smallAvatarBytes;
        public byte[] SmallAvatarBytes
        {
            get => _smallAvatarBytes;
            set
            {
                if (_smallAvatarBytes == value)
                {
                    return;
                }

                _smallAvatarBytes = value;
                OnPropertyChanged(() => SmallAvatarBytes);
            }
        }

        public ICommand ChangeCommand { get; }

        /// <summary>
        /// Path of the most recently picked gallery image; it stays null until the user picks one.
        /// </summary>
        private string _selectFilePath;

        public AlterAvatarPageViewMode(string avatarImageToken, byte[] smallAvatar)
        {
            SmallAvatarBytes = smallAvatar;
            ChangeCommand = new RelayCommand(OnChange);
            // Not awaited, so the constructor returns while the avatar is still loading and IsBusy
            // is still true.
            SetUserAvatar(avatarImageToken, smallAvatar);

            AccountManager.AccountDetailUpdated += OnAccountDetailUpdated;
        }

        protected override void DoDispose()
        {
            // Must mirror the subscription in the constructor so the account manager stops calling
            // into a disposed page.
            AccountManager.AccountDetailUpdated -= OnAccountDetailUpdated;

            base.DoDispose();
        }

        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs args)
        {
            // Only Avatar items react; other item types in the same update are ignored.
            foreach (var item in args.Items)
            {
                switch (item.AccountItemType)
                {
                    case AccountItemType.Avatar:
                        var tmp = AppManager.Instance.GetManager<IPlatformManager>();
                        // Reads the picked file, not the server copy, so it shows the image the
                        // user chose.
                        Avatar = tmp.ImageHelper.LoadGalleryImage(_selectFilePath);
                        break;
                    default:
                        break;
                }
            }
        }

        private async void OnChange()
        {
            // The false argument is passed to the gallery view model before subscribing to
            // ImagesPicked.
            var vm = new GalleryPageViewModel(false);
            vm.ImagesPicked += OnImagePicked;
            await UiManager.ShowPageAsync<IGalleryPageViewModel>(vm);
        }

        private async void OnImagePicked(object sender, global::System.Collections.Generic.IEnumerable<string> e)
        {
            var files = e?.ToList();
            // Empty or null picks are ignored; with several files only the first is used.
            if (files != null && files.Any())
            {
                _selectFilePath = files[0];
                await UiManager.ShowPageAsync<IPreviewAvatarPageViewModel>(new PreviewAvatarPageViewModel(_selectFilePath));
            }
        }

        private async void SetUserAvatar(string imageToken, byte[] smallAvatar)
        {
            try
            {
                IsBusy = true;
                // Asks the account manager for the avatar using the token plus the small avatar.
                Avatar = await AccountManager.GetAccountAvatarAsync(imageToken, smallAvatar);
            }
            catch (Exception ex)
            {
                // On any error the small avatar is shown instead, so the page still has an image.
                Avatar = smallAvatar;
                Logger.WriteLineError($"Get original avatar error:{ex}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
