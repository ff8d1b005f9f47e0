/*
 * Shows a terminal's cover image with two hint notes, starting from the default terminal avatar
 * and translated prompt texts. The constructor subscribes to the account manager's
 * TermianlCoverChanged event and DoDispose unsubscribes. After construction, the image changes
 * only in that event handler, which takes the image from a recommended poster name or from the
 * Small items and sets CoverChanged. ChangeImageCommand opens the image-choosing page, and this
 * class then only listens for the event.
 */
using System;
using System.Linq;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.AssignTerminal;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;

namespace Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels.AssignTerminal
{
    public class TeminalImageViewModel : ViewModel
    {
        private readonly IAccountManager _accountManager;
        private readonly IUIManager _uiManager;
        private readonly Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager _platformManager;

        private string _changeImageNote;
        private string _imageSizeNote;
        public string ChangeImageNote
        {
            get => _changeImageNote;
            set
            {
                if (value != _changeImageNote)
                {
                    _changeImageNote = value;
                    OnPropertyChanged("ChangeImageNote");
                }
            }
        }

        public string ImageSizeNote
        {
            get => _imageSizeNote;
            set
            {
                if (value != _imageSizeNote)
                {
                    _imageSizeNote = value;
                    OnPropertyChanged("ImageSizeNote");
                }
            }
        }

        private byte[] _imageData;
        public byte[] ImageData
        {
            get => _imageData;
            set
            {
                if (_imageData != value)
                {
                    _imageData = value;
                    OnPropertyChanged("ImageData");
                }
            }
        }

        /// <summary>
        /// Becomes true once an event supplies a poster name or a non-empty item list; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool CoverChanged { get; private set; }

        /// <summary>
        /// Holds the poster name from the latest event; it is empty or null when that event carried
        /// image items instead.
        /// </summary>
        public string RecommendedPosterName { get; private set; }

        #region Commands

        public ButtonCommand ChangeImageCommand { get; }

        #endregion

        public TeminalImageViewModel()
        {
            _uiManager = AppManager.Instance.GetManager<IUIManager>();
            _platformManager = AppManager.Instance.GetManager<Alsaren.vCloud.Common.Client.Common.Interfaces.IPlatformManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            // This subscription must be removed in DoDispose; until then the account manager holds
            // a reference to this instance and keeps calling OnCoverChanged.
            _accountManager.TermianlCoverChanged += OnCoverChanged;
            ChangeImageNote = "ChangeImagePrometMessage".Translate();
            ImageSizeNote = "ImageSizeMessage".Translate();

            ImageData = LoadImageHelper.LoadDefaultTerminalAvatar();
            ChangeImageCommand = new ButtonCommand(OnChangeIamge, "ChooseRecommendedPoster");
        }

        protected override void DoDispose()
        {
            _accountManager.TermianlCoverChanged -= OnCoverChanged;
            base.DoDispose();
        }

        /// <summary>
        /// A non-empty poster name wins: its bytes are loaded by name and the method returns early,
        /// leaving both notes unchanged. An event with no name and no items changes nothing, not
        /// even CoverChanged.
        /// </summary>
        private void OnCoverChanged(object sender, TerminalCoverIamgeChangedArgs args)
        {
            RecommendedPosterName = args.RecommendedPosterName;
            if(!string.IsNullOrEmpty(RecommendedPosterName))
            {
                ImageData = LoadImageHelper.LoadImageBytes(args.RecommendedPosterName);
                CoverChanged = true;
                return;
            }

            if (args.Items == null || !args.Items.Any())
            {
                return;
            }

            foreach (var item in args.Items)
            {
                if (item.IamgeType == CoverIamgeType.Small)
                {
                    // Only Small items update the preview, and if several are present the last one
                    // wins; the assignment runs through MainDispatcher.Invoke so the bound
                    // property change is raised on the UI thread.
                    _platformManager.MainDispatcher.Invoke(() => ImageData = item.ImageData);
                }
            }
            // This is reached for any non-empty item list, even one with no Small item, so the
            // size note is cleared and the prompt switches to the changed-image text.
            CoverChanged = true;
            ImageSizeNote = string.Empty;
            ChangeImageNote = "ChangeImageMessage".Translate();
        }

        /// <summary>
        /// The page's view model is not kept after the page is shown; a new cover reaches this
        /// class only through OnCoverChanged.
        /// </summary>
        private async void OnChangeIamge(object o)
        {
            var viewModel = new AlterTerminalImageViewModel();
            await _uiManager.ShowPageAsync<IAlterTerminalImageViewModel>(viewModel);
            return;
        }
    }
}
