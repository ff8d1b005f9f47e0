/*
 * Detail-list row for the account avatar. It shows the image bytes stored in the detail item and
 * offers a command that opens the avatar-change page with the current account's avatar token and
 * small avatar. Visitors get a no-authority hint instead, and any exception while opening the page
 * is logged rather than thrown.
 */
using System;
using System.Windows.Input;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    public class AvatarViewModel : DetailItemViewModel
    {
        private byte[] _imageBytes;

        public byte[] ImageBytes
        {
            get => _imageBytes;
            set
            {
                if (_imageBytes == value)
                {
                    return;
                }

                _imageBytes = value;
                OnPropertyChanged(() => ImageBytes);
            }
        }

        public ICommand ChangeAvatarCommand { get; private set; }

        public AvatarViewModel(AccountDetailItem accountDetailItem) : base(accountDetailItem)
        {
            // Read once at construction; this row does not update itself when the avatar changes
            // later.
            ImageBytes = accountDetailItem.GetValue<byte[]>();
            ChangeAvatarCommand = new RelayCommand(OnChangeAvatar);
        }

        private async void OnChangeAvatar()
        {
            try
            {
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                var uiManager = AppManager.Instance.GetManager<IUIManager>();
                // Visitors stop here, before any account detail is read.
                if (accountManager.IsVisitor)
                {
                    uiManager.ShowHintMessage(TranslateHelper.Translate("NoAuthority"));
                    return;
                }

                var detail = accountManager.CurrentAccountDetail;
                // Details are read from the account manager at click time, not from this row's
                // ImageBytes.
                await uiManager.ShowPageAsync<IAlterAvatarPageViewModel>(new AlterAvatarPageViewMode(detail.AvatarImageToken, detail.SmallAvatar));
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnChangeAvatar ex {e}");
            }
        }
    }
}
