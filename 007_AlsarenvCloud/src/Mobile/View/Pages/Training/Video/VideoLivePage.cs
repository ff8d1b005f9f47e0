/*
 * Lays out a title bar over an auto-playing video player in a two-row grid. Both are bound by
 * property path ("Title", "Url") to whatever BindingContext the page is given.
 */
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Octane.Xamarin.Forms.VideoPlayer;
using Octane.Xamarin.Forms.VideoPlayer.Constants;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages.Training.Video
{
    /// <summary>
    /// Plays a training video (VideoPlayerPageViewModel: Title, Url) under a title bar.
    /// </summary>
    public class VideoLivePage : PrimaryContentPage
    {
        public VideoLivePage()
        {
            var titlebar = new CommonTitlebar();
            titlebar.SetBinding(CommonTitlebar.TitleTextProperty, "Title");
            var player = new VideoPlayer { AutoPlay = true, DisplayControls = true, FillMode = FillMode.ResizeAspect };
            // AutoPlay is on, so a bound Url starts playing without a tap. ResizeAspect keeps the
            // video's aspect ratio inside its row.
            player.SetBinding(VideoPlayer.SourceProperty, "Url");
            var grid = new Grid { RowSpacing = 0 };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The title bar row sizes to its content, and the player row takes all remaining
            // height.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.Children.Add(titlebar, 0, 0);
            grid.Children.Add(player, 0, 1);
            Content = grid;
        }
    }
}
