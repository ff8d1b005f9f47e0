/*
 * Drives the front-page tab item. Entering the tab paints its icon and title blue, leaving paints
 * them black, and every click reloads the banners. The banner carousel is sized once as a 16:9
 * strip across the screen width. A flag records whether the tab has been clicked before: only
 * later clicks apply the blue highlight themselves. Reset clears that flag on iOS only.
 */
using System;
using Syncfusion.SfCarousel.XForms;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Common.Client.Managers;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class FrontPage : TabItemView, IMainTabItem
  {
    public PluginType PluginType => PluginType.FrontPage;

    private double _height;
    private bool _isIOS;
    /// <summary>
    /// Set by the first ClickTabItem call. While it is false, a click skips the blue highlight
    /// step.
    /// </summary>
    private bool _isFirstClick;

    public FrontPage()
    {
      InitializeComponent();
      var platform = AppManager.Instance.GetManager<IPlatformManager>();
      _isIOS = platform.OSType == OSType.iOS;
      if (_isIOS)
      {
        // On iOS the tab uses an image icon, so it starts with the blue home image.
        ImageSource = ImageResourceHelper.GetImageSource("BlueHome", true);
      }
    }

    public void Reset()
    {
      if (_isIOS)
      {
        _isFirstClick = false;
      }
    }

    public override void ClickTabItem()
    {
      if (_isFirstClick)
      {
        ClickTabItem(true);
      }
      base.ClickTabItem();
      if (!_isFirstClick)
      {
        _isFirstClick = true;
      }
      if (BindingContext is FrontPageViewModel viewModel)
      {
        // Banners reload on every click, including the first.
        viewModel.LoadBanners();
      }
    }

    public async void RefreshPublicity()
    {
      var manager = AppManager.Instance.GetManager<IFrontPageManager>();
      await manager.LoadPublicityAsync();
    }

    /// <summary>
    /// iOS swaps the image, while other platforms recolour the font icon. The title colour changes
    /// on both.
    /// </summary>
    private void ClickTabItem(bool isClickSelf)
    {
      if (isClickSelf)
      {
        if (_isIOS)
        {
          ImageSource = ImageResourceHelper.GetImageSource("BlueHome", true);
        }
        else
        {
          FontIconFontColor = Color.FromHex("#7BC3FF");
        }
        TitleFontColor = Color.FromHex("#7BC3FF");
      }
      else
      {
        if (_isIOS)
        {
          ImageSource = ImageResourceHelper.GetImageSource("BlackHome", true);
        }
        else
        {
          FontIconFontColor = Color.Black;
        }
        TitleFontColor = Color.Black;
      }
    }

    private void OnSizeChanged(object sender, EventArgs e)
    {
      // A zero height means the banner has not been sized yet, so later size changes leave it
      // alone.
      if (_height == 0)
      {
        // 16:9 height from width in density units. For example, 1080 / 3 = 360 wide, so 202.5
        // high, and ItemHeight truncates to 202.
        _height = App.ScreenWidth / App.Density / 16.0f * 9;
        Banner.HeightRequest = _height;
        Banner.ItemHeight = (int)_height;
        Banner.ItemWidth = (int)(App.ScreenWidth / App.Density);
        DefaultImage.HeightRequest = _height;
      }
    }

    public override void LeaveTabItem() {
      base.LeaveTabItem();
      // Leaving the tab restores the black icon and title.
      ClickTabItem(false);
    }
  }
}
