using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages.Account
{
    /// <summary>
    /// Builds the avatar pages: a title bar (with one text command) over the avatar picture.
    /// </summary>
    internal static class AvatarPageLayout
    {
        public static Grid Create(string title, string commandText, string commandPath)
        {
            var titlebar = new CommonTitlebar { TitleText = Alsaren.IUS.Common.Utilities.TranslateHelper.Translate(title) };
            if (commandPath != null)
            {
                titlebar.CommandMode = CommandModeEnum.Text;
                titlebar.CommandText = Alsaren.IUS.Common.Utilities.TranslateHelper.Translate(commandText);
                titlebar.SetBinding(CommonTitlebar.CommandProperty, commandPath);
            }
            var avatar = new Image { Aspect = Aspect.AspectFit, VerticalOptions = LayoutOptions.Center };
            avatar.SetBinding(Image.SourceProperty, new Binding("Avatar", converter: new BytesToImageSourceConvertExtension()));
            var busy = new RotateView();
            busy.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            var grid = new Grid { RowSpacing = 0, BackgroundColor = Color.Black };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.Children.Add(titlebar, 0, 0);
            grid.Children.Add(avatar, 0, 1);
            grid.Children.Add(busy, 0, 1);
            return grid;
        }
    }

    /// <summary>
    /// Shows the user's avatar with a command to pick another (AlterAvatarPageViewMode.ChangeCommand).
    /// </summary>
    public class AlterAvatarPage : PrimaryContentPage
    {
        public AlterAvatarPage()
        {
            Content = AvatarPageLayout.Create("Avatar", "Change", "ChangeCommand");
        }
    }

    /// <summary>
    /// Shows a picked picture before it becomes the avatar (PreviewAvatarPageViewModel.ConfirmCommand).
    /// </summary>
    public class PreviewAvatarPage : PrimaryContentPage
    {
        public PreviewAvatarPage()
        {
            Content = AvatarPageLayout.Create("Avatar", "Confirm", "ConfirmCommand");
        }
    }
}

namespace Alsaren.vCloud.Mobile.View.Pages.Chat
{
    /// <summary>
    /// Shows a contact's avatar in full (HeadImagePreviewViewModel) with its Description as title.
    /// </summary>
    public class PreviewContactAvatarPage : PrimaryContentPage
    {
        public PreviewContactAvatarPage()
        {
            var grid = Account.AvatarPageLayout.Create(string.Empty, null, null);
            ((CommonTitlebar)grid.Children[0]).SetBinding(CommonTitlebar.TitleTextProperty, "Description");
            Content = grid;
        }
    }
}
