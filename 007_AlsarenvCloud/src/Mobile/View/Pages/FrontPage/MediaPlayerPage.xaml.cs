/*
 * Plays the video from the bound exam view model, with a close button that pauses it and goes
 * back; on Android it first sizes the player to the screen width, keeping the video's aspect
 * ratio.
 */
using Octane.Xamarin.Forms.VideoPlayer;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MediaPlayerPage : PrimaryContentPage
  {
    private ExamPlayVideoViewModel _viewModel;

    public MediaPlayerPage()
    {
      this.InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
      base.OnBindingContextChanged();
      // The view model is read only once, so later binding context changes are ignored.
      if (this._viewModel != null)
        return;
      this._viewModel = this.BindingContext as ExamPlayVideoViewModel;
      if (!(Device.RuntimePlatform == "Android"))
        return;
      string url = this._viewModel.Url;
      Size videoSize = DependencyService.Get<IImageSizeHelper>().GetVideoSize(url);
      // A missing or non-positive size leaves default layout and avoids dividing by zero below.
      if (videoSize.Width <= 0.0 || videoSize.Height <= 0.0)
        return;
      float videoWidth = App.ScreenWidth / App.Density;
      // Keeps the aspect ratio: a 1280x720 video at width 360 gets height 720*360/1280 = 202.5.
      double videoHeight = videoSize.Height * videoWidth / videoSize.Width;
      this.Player.VerticalOptions = LayoutOptions.Center;
      this.Player.HorizontalOptions = LayoutOptions.Center;
      this.Player.WidthRequest = videoWidth;
      this.Player.HeightRequest = videoHeight;
    }

    private void CloseClicked(object sender, System.EventArgs e)
    {
      // Pauses first so playback stops before the page is left.
      this.Player.Pause();
      this.SendBackButtonPressed();
    }
  }
}
