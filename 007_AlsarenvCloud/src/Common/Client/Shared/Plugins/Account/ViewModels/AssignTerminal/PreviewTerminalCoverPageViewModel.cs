/*
 * A modal page that previews an image picked from the gallery as a terminal cover. It loads the
 * image bytes when constructed, and on confirm passes the path to the account manager and closes
 * the page.
 */
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Xamarin.Forms;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    class PreviewTerminalCoverPageViewModel : ModalPageViewModel, IPreviewTerminalCoverPageViewModel
    {
        private readonly string _path;
        private byte[] _imageData;
        public ButtonCommand ConfirmCommand { get; }
        public byte[] ImageData
        {
            get => _imageData;
            set
            {
                if (_imageData != value)
                {
                    _imageData = value;
                    OnPropertyChanged(nameof(ImageData));
                }
            }
        }

        /// <summary>
        /// The image is read synchronously in the constructor, so ImageData is set before the view
        /// binds to it.
        /// </summary>
        public PreviewTerminalCoverPageViewModel(string imagePath)
        {
            _path = imagePath;
            ConfirmCommand = new ButtonCommand(OnConfirm);
            var platform = AppManager.Instance.GetManager<IPlatformManager>();
            ImageData = platform.ImageHelper.LoadGalleryImage(_path);
        }

        /// <summary>
        /// The cover call is not awaited, so IsBusy is cleared as soon as the call returns. The
        /// page then asks to close, whatever the call did.
        /// </summary>
        private void OnConfirm(object obj)
        {
            var accountManager = AppManager.Instance.GetManager<IAccountManager>();
            IsBusy = true;
            accountManager.PreviewTermianlCover(_path, false);
            IsBusy = false;
            OnClosedRequest();
        }

    }
}
