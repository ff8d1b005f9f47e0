/*
 * Shows a gallery image chosen by file path as a candidate avatar and, when confirmed, submits
 * that same file as the account's new avatar. The constructor loads the preview through the
 * platform image helper into Avatar and binds ConfirmCommand to the confirm handler.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System.Windows.Input;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels
{
    internal class PreviewAvatarPageViewModel : AvatarPageBaseViewModel, IPreviewAvatarPageViewModel
    {
        private readonly string _filePath;

        public ICommand ConfirmCommand { get; }

        public PreviewAvatarPageViewModel(string filePath)
        {
            _filePath = filePath;

            ConfirmCommand = new RelayCommand(OnConfirm, null);

            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            Avatar = platformManager.ImageHelper.LoadGalleryImage(filePath);
        }

        /// <summary>
        /// IsBusy stays set while the change request awaits. The true or false result picks which
        /// hint key is shown. Busy is then cleared and the page asks to close whether the change
        /// succeeded or failed.
        /// </summary>
        private async void OnConfirm()
        {
            IsBusy = true;

            var result = await AccountManager.ChangeAccountAvatarAsync(_filePath);
            var text = result ? "ModifyAvatarSuccess" : "ModifyAvatarFail";
            UiManager.ShowHintMessage(text);

            IsBusy = false;

            OnClosedRequest();
        }
    }
}
