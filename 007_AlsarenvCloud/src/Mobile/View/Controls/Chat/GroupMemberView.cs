using System;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Chat
{
    /// <summary>
    /// A group member tile: avatar above the name; a tap raises Click with the tile's StyleId (the
    /// member's id) and runs Command.
    /// </summary>
    public class GroupMemberView : TabbedView
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(GroupMemberView));
        public static readonly BindableProperty DisplayNameProperty = BindableProperty.Create(nameof(DisplayName), typeof(string), typeof(GroupMemberView), string.Empty);

        public new event EventHandler<string> Click;

        public ImageSource Image { get => (ImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public string DisplayName { get => (string)GetValue(DisplayNameProperty); set => SetValue(DisplayNameProperty, value); }

        public GroupMemberView()
        {
            WidthRequest = 70;
            var image = new Image { WidthRequest = 50, HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            image.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(Image), source: this));
            var name = new Label { FontSize = 12, HorizontalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.TailTruncation };
            name.SetBinding(Label.TextProperty, new Binding(nameof(DisplayName), source: this));
            Content = new StackLayout { Spacing = 2, Padding = 5, Children = { image, name } };
        }

        protected override void OnTapped()
        {
            Click?.Invoke(this, StyleId);
            if (Command?.CanExecute(CommandParameter) == true)
                Command.Execute(CommandParameter);
        }
    }

    /// <summary>
    /// How a chat view shows avatars: as in a chat room (Chat) or plain (Normal).
    /// </summary>
    public enum AvatarStateEnum
    {
        Normal,
        Chat
    }
}
