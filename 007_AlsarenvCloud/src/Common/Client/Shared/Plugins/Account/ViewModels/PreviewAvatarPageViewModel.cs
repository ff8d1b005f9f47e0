/*
 * Previews a gallery image as the new avatar and, on confirmation, uploads that file through the
 * account manager.
 */
using System.Windows.Input;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels
{
    internal class PreviewAvatarPageViewModel : AvatarPageBaseViewModel, IPreviewAvatarPageViewModel
    {
        private readonly string _filePath;
        public ICommand ConfirmCommand { get; }
        public PreviewAvatarPageViewModel(string filePath)
        {
            _filePath = filePath;
            ConfirmCommand = new RelayCommand(OnConfirm);
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // The preview is loaded from the same path that OnConfirm later uploads.
            Avatar = platformManager.ImageHelper.LoadGalleryImage(filePath);
        }

        private async void OnConfirm()
        {
            IsBusy = true;
            var reslut = await AccountManager.ChangeAccountAvatarAsync(_filePath);
            // The hint tells the user which outcome occurred, and the page closes either way once
            // IsBusy is cleared.
            UiManager.ShowHintMessage(!reslut ? "ModifyAvatarFail" : "ModifyAvatarSuccess");
            IsBusy = false;
            OnClosedRequest();
        }
    }
}
