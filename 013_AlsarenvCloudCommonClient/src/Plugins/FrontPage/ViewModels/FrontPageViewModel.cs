/*
 * The constructor subscribes to four front page manager events and mirrors them into bindable
 * state: banner list changes, banner picture downloads, publicity text and the publicity picture.
 * Nothing is fetched until LoadBanners is called. Banner list edits run on the main dispatcher,
 * and a lookup by Id links each later picture download to its cell. DoDispose removes all four
 * handlers.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.FrontPage;

namespace Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels
{
    /// <summary>
    /// The front page tab: the server's banners (a default picture while there are none), the
    /// shortcut tiles and the publicity text and picture. Banners follow the front page manager's list and
    /// get their pictures as they download.
    /// </summary>
    public class FrontPageViewModel : MainMenuItemViewModel
    {
        private readonly IFrontPageManager _frontPageManager;
        private readonly IPlatformManager _platformManager;
        /// <summary>
        /// True until the first banner arrives, so the view shows the default picture instead of an
        /// empty banner area.
        /// </summary>
        private bool _showDefaultImage = true;
        private string _weChatDescription;
        private byte[] _imageData;

        public ObservableCollection<BannerItemViewModel> Banners { get; } = new ObservableCollection<BannerItemViewModel>();

        public ObservableCollection<ShortCutsViewModel> ShortCutsItems { get; } = new ObservableCollection<ShortCutsViewModel>();

        public bool ShowDefaultImage
        {
            get => _showDefaultImage;
            private set
            {
                _showDefaultImage = value;
                OnPropertyChanged(() => ShowDefaultImage);
            }
        }

        public string WeChatDescription
        {
            get => _weChatDescription;
            private set
            {
                _weChatDescription = value;
                OnPropertyChanged(() => WeChatDescription);
            }
        }

        /// <summary>The publicity picture.</summary>
        public byte[] ImageData
        {
            get => _imageData;
            private set
            {
                _imageData = value;
                OnPropertyChanged(() => ImageData);
            }
        }

        public FrontPageViewModel()
        {
            PluginType = PluginType.FrontPage;
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            _frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
            _frontPageManager.BannersChanged += OnBannersChanged;
            _frontPageManager.BannerImageUpdate += OnBannerImageUpdate;
            _frontPageManager.PublicityInfoChanged += OnPublicityInfoChanged;
            _frontPageManager.HomepagePublicityImageUpdate += OnPublicityImageUpdate;
        }

        /// <summary>
        /// async void: callers cannot await it, and failures are logged instead of thrown.
        /// </summary>
        public async void LoadBanners()
        {
            try
            {
                // Its return value is ignored. Banners changes only through OnBannersChanged.
                await _frontPageManager.GetAllBanners();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Load banners error:{e}");
            }
        }

        private void OnBannersChanged(object sender, CollectionChangedArgs<BannerInfo> e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // Removals run first, and adds skip Ids already shown. A change that removes and
                // re-adds the same Id therefore gets a new cell.
                foreach (var removed in e.RemovedItems ?? Enumerable.Empty<BannerInfo>())
                {
                    var banner = Banners.FirstOrDefault(b => b.Id == removed.Id);
                    if (banner != null)
                    {
                        Banners.Remove(banner);
                    }
                }

                foreach (var added in e.AddedItems ?? Enumerable.Empty<BannerInfo>())
                {
                    if (Banners.All(b => b.Id != added.Id))
                    {
                        // Each new banner starts as a DefaultBannerItemViewModel.
                        // OnBannerImageUpdate fills in its picture later.
                        Banners.Add(new DefaultBannerItemViewModel(added));
                    }
                }

                // Recomputed after every change. For example, removing the last banner turns the
                // default picture back on.
                ShowDefaultImage = !Banners.Any();
            });
        }

        private void OnBannerImageUpdate(object sender, BannerImageUpdateArgs e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
            {
                // A picture for an Id not in the list, such as a banner already removed, is
                // dropped.
                var banner = Banners.FirstOrDefault(b => b.Id == e.Id);
                if (banner != null)
                {
                    banner.ImageData = e.ImageData;
                }
            });
        }

        private void OnPublicityInfoChanged(object sender, HomepagePublicityInfo e)
        {
            // The text is always replaced, even with null. The picture is replaced only when the
            // info carries one, so a picture loaded earlier survives an info update without image
            // data.
            WeChatDescription = e.Text1;
            if (e.ImageData != null)
            {
                ImageData = e.ImageData;
            }
        }

        private void OnPublicityImageUpdate(object sender, HomepagePublicityImageUpdateArgs e)
        {
            // Here the picture is replaced unconditionally, including with null.
            ImageData = e.ImageData;
        }

        protected override void DoDispose()
        {
            _frontPageManager.BannersChanged -= OnBannersChanged;
            _frontPageManager.BannerImageUpdate -= OnBannerImageUpdate;
            _frontPageManager.PublicityInfoChanged -= OnPublicityInfoChanged;
            _frontPageManager.HomepagePublicityImageUpdate -= OnPublicityImageUpdate;
            base.DoDispose();
        }
    }
}
