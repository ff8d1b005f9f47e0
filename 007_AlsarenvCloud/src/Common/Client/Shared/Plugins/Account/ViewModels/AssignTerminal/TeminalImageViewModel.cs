/*
 * Shows the terminal cover image with two hint texts and a button that opens the
 * recommended-poster picker. It starts from the default terminal avatar and listens to the account
 * manager's cover-changed event. A named recommended poster replaces the image from local
 * resources. Otherwise the Small image among the event items is applied on the main dispatcher,
 * and the hints switch to the changed-image message. The subscription made in the constructor is
 * removed in DoDispose, so the account manager stops calling this view model once it is disposed.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;
using TranslateHelper = Alsaren.IUS.Common.Utilities.TranslateHelper;

namespace Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels.AssignTerminal
{
    public class TeminalImageViewModel : ViewModel

    {
        private readonly IAccountManager _accountManager;

        private readonly IPlatformManager _platformManager;

        private readonly IUIManager _uiManager;

        public string ChangeImageNote
        {
            get => _changeImageNote;
            set
            {
                if (value != _changeImageNote)
                {
                    _changeImageNote = value;
                    OnPropertyChanged(nameof(ChangeImageNote));
                }
            }
        }

        private string _changeImageNote;

        public string ImageSizeNote
        {
            get => _imageSizeNote;
            set
            {
                if (value != _imageSizeNote)
                {
                    _imageSizeNote = value;
                    OnPropertyChanged(nameof(ImageSizeNote));
                }
            }
        }

        private string _imageSizeNote;

        public byte[] ImageData
        {
            get => _imageData;
            set
            {
                // Compares array references, not contents, so assigning a new array with identical
                // bytes still raises a change notification.
                if (!(_imageData == value))
                {
                    _imageData = value;
                    OnPropertyChanged(nameof(ImageData));
                }
            }
        }

        private byte[] _imageData;

        /// <summary>
        /// Set to true by OnCoverChanged and never reset in this class.
        /// </summary>
        public bool CoverChanged { get; private set; }

        public string RecommendedPosterName { get; private set; }

        public ButtonCommand ChangeImageCommand { get; }

        public TeminalImageViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.TermianlCoverChanged += OnCoverChanged;
            ChangeImageNote = TranslateHelper.Translate("ChangeImagePrometMessage");
            ImageSizeNote = TranslateHelper.Translate("ImageSizeMessage");
            ImageData = LoadImageHelper.LoadDefaultTerminalAvatar();
            ChangeImageCommand = new ButtonCommand(OnChangeIamge, "ChooseRecommendedPoster", null);
        }

        protected override void DoDispose()
        {
            _accountManager.TermianlCoverChanged -= OnCoverChanged;
            base.DoDispose();
        }

        private void OnCoverChanged(object sender, TerminalCoverIamgeChangedArgs args)
        {
            RecommendedPosterName = args.RecommendedPosterName;
            // A recommended poster takes priority: its bytes are loaded by name, and this branch
            // leaves both hint texts unchanged.
            if (!string.IsNullOrEmpty(RecommendedPosterName))
            {
                ImageData = LoadImageHelper.LoadImageBytes(args.RecommendedPosterName);
                CoverChanged = true;
                return;
            }

            // A null or empty item list leaves everything untouched, including CoverChanged and
            // the hints.
            if (args.Items == null || !args.Items.Any())
                return;

            // Only items of type Small are applied, and with several Small items the last one
            // wins; other types are skipped. Each assignment is marshalled to the main dispatcher.
            foreach (var item in args.Items)
                switch (item.IamgeType)
                {
                    case CoverIamgeType.Small:
                        _platformManager.MainDispatcher.Invoke(() => { ImageData = item.ImageData; });
                        break;
                }

            // Reached even when no Small item was present, so CoverChanged can be true while
            // ImageData still holds the previous image.
            CoverChanged = true;
            ImageSizeNote = string.Empty;
            ChangeImageNote = TranslateHelper.Translate("ChangeImageMessage");
        }

        private async void OnChangeIamge(object o)
        {
            var alterTerminalImageViewModel = new AlterTerminalImageViewModel();
            await _uiManager.ShowPageAsync<IAlterTerminalImageViewModel>(alterTerminalImageViewModel);
        }
    }
}
