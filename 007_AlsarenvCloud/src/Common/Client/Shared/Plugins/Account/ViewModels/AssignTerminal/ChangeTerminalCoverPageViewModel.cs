/*
 * Backs a page that shows a terminal's cover image and lets the user replace it with a recommended
 * poster or a local image. The cover starts from the bytes passed to the constructor, or from a
 * default avatar when those bytes are null or empty. After that it is replaced whenever the
 * account manager raises its cover-changed event. ShowChangeCover toggles the choice panel:
 * ChangeCoverCommand opens it, CancelCommand closes it, and both choice flows close it once their
 * page task returns. A local image goes through a gallery page and then a preview page, while a
 * poster goes through AlterTerminalImageViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.vCloud.Common.Client.Common.Commands;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.ViewModels.Albume;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class ChangeTerminalCoverPageViewModel : BasePageViewModel, IChangeTerminalCoverPageViewModel
    {
        private readonly IUIManager _uiManager;
        private readonly IAccountManager _accountManager;

        public ChangeTerminalCoverPageViewModel(byte[] cover)
        {
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            _accountManager.TermianlCoverChanged += OnTermianlCoverChanged;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            // A zero-length array is treated like null, so an empty cover still shows the default
            // avatar.
            if (cover != null && cover.Any())
            {
                TerminalCover = cover;
            }
            else
            {
                TerminalCover = LoadImageHelper.LoadDefaultTerminalAvatar();
            }

            ChooseRecommendedPosterCommand = new RelayCommand(OnChooseRecommendedPoster);
            ChooseLocalImageComamnd = new RelayCommand(OnChooseLocalImage);
            ChangeCoverCommand = new RelayCommand(OnChangeCover);
            CancelCommand = new RelayCommand(OnCancel);
        }

        private void OnTermianlCoverChanged(object sender, TerminalCoverIamgeChangedArgs args)
        {
            var platformmanager = AppManager.Instance.GetManager<IPlatformManager>();

            _recommendPosterName = args.RecommendedPosterName;
            // TerminalCover is assigned inside the main dispatcher's action, so the bound property
            // changes on that dispatcher rather than on the thread that raised the event.
            platformmanager.MainDispatcher.Invoke(() =>
            {
                // A recommended poster name takes precedence: when it is set, any image items in
                // the event are ignored.
                if (!string.IsNullOrEmpty(_recommendPosterName))
                {
                    TerminalCover = LoadImageHelper.LoadImageBytes(args.RecommendedPosterName, false);
                }
                else if (args.Items != null && args.Items.Any())
                {
                    foreach (var item in args.Items)
                    {
                        // Only Original items set the cover and other types are skipped; if
                        // several Original items arrive, the last one wins.
                        switch (item.IamgeType)
                        {
                            case CoverIamgeType.Original:
                                TerminalCover = item.ImageData;
                                break;
                        }
                    }
                }
            });
        }

        private bool _showChangeCover;

        public bool ShowChangeCover
        {
            get { return _showChangeCover; }
            set
            {
                if (_showChangeCover != value)
                {
                    _showChangeCover = value;
                    OnPropertyChanged(() => ShowChangeCover);
                }
            }
        }

        private byte[] _terminalCover;

        public byte[] TerminalCover
        {
            get { return _terminalCover; }
            set
            {
                if (_terminalCover != value)
                {
                    _terminalCover = value;
                    OnPropertyChanged(() => TerminalCover);
                }
            }
        }

        public RelayCommand ChooseRecommendedPosterCommand { get; }

        public RelayCommand ChooseLocalImageComamnd { get; }

        public RelayCommand ChangeCoverCommand { get; }

        public RelayCommand CancelCommand { get; }

        private void OnCancel()
        {
            HideChangeCover();
        }

        private void HideChangeCover()
        {
            ShowChangeCover = false;
        }

        private async void OnChooseLocalImage()
        {
            var galleryPageViewModel = new GalleryPageViewModel(false);
            galleryPageViewModel.ImagesPicked += OnImagePicked;
            // HideChangeCover runs only after the awaited gallery page task finishes, not at the
            // moment an image is picked.
            await _uiManager.ShowPageAsync<IGalleryPageViewModel>(galleryPageViewModel, false, true);
            HideChangeCover();
        }

        /// <summary>
        /// Only the first picked path is used, and a null or empty selection opens nothing; the
        /// preview page is requested without being awaited.
        /// </summary>
        private void OnImagePicked(object sender, IEnumerable<string> e)
        {
            var images = e?.ToList();
            if (images != null && images.Any())
            {
                var image = images[0];
                _uiManager.ShowPageAsync<IPreviewTerminalCoverPageViewModel>(new PreviewTerminalCoverPageViewModel(image), false, true);
            }
        }

        private async void OnChooseRecommendedPoster()
        {
            var alterTerminalImageViewModel = new AlterTerminalImageViewModel();
            // This page reads no result from the poster page; TerminalCover changes only through
            // the cover-changed event handler.
            await _uiManager.ShowPageAsync<IAlterTerminalImageViewModel>(alterTerminalImageViewModel, false, false);
            HideChangeCover();
        }

        private void OnChangeCover()
        {
            ShowChangeCover = true;
        }

        /// <summary>
        /// Overwritten by every cover-changed event, including with null or empty when the event
        /// carries no poster name.
        /// </summary>
        private string _recommendPosterName;
    }
}
