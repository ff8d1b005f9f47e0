/*
 * Builds three account-screen controls in code. AccountInfoView binds its avatar and names to
 * paths on the inherited BindingContext, so it shows whatever object the page supplies.
 * AvatarItemView and PromptEntry bind their children to their own bindable properties (source:
 * this) instead. Callers therefore set those properties, or bind them, from outside.
 */
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Account
{
    /// <summary>
    /// The account row on the account tab: avatar (SmallAvator), display and user name; a tap
    /// runs Command.
    /// </summary>
    public class AccountInfoView : TabbedView
    {
        public AccountInfoView()
        {
            var avatar = new Image { WidthRequest = 60, HeightRequest = 60 };
            // SmallAvator is passed through the converter before it becomes the image source.
            avatar.SetBinding(Image.SourceProperty, new Binding("SmallAvator", converter: new BytesToImageSourceConvertExtension()));
            var name = new Label { FontSize = 18 };
            // DisplayName and Name are resolved against the row's BindingContext, not against the
            // view itself.
            name.SetBinding(Label.TextProperty, "DisplayName");
            var account = new Label { FontSize = 13, TextColor = Color.Gray };
            account.SetBinding(Label.TextProperty, "Name");
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = 15,
                Spacing = 15,
                Children = { avatar, new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { name, account } } }
            };
        }
    }

    /// <summary>
    /// The avatar row of the user's info: a title and the avatar; a tap runs Command.
    /// </summary>
    public class AvatarItemView : TabbedView
    {
        /// <summary>
        /// Defaults to null, so the image stays empty until Avatar is set.
        /// </summary>
        public static readonly BindableProperty AvatarProperty = BindableProperty.Create(nameof(Avatar), typeof(ImageSource), typeof(AvatarItemView));

        public ImageSource Avatar { get => (ImageSource)GetValue(AvatarProperty); set => SetValue(AvatarProperty, value); }

        public AvatarItemView()
        {
            // EndAndExpand pushes the image to the right edge, past the title label.
            var avatar = new Image { WidthRequest = 60, HeightRequest = 60, HorizontalOptions = LayoutOptions.EndAndExpand };
            // Bound to the view's own Avatar property rather than to the BindingContext.
            avatar.SetBinding(Image.SourceProperty, new Binding(nameof(Avatar), source: this));
            // The title is translated once, here, so it keeps the language that was active when
            // the view was built.
            Content = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10),
                Children = { new Label { Text = TranslateHelper.Translate("Avatar"), VerticalOptions = LayoutOptions.Center }, avatar }
            };
        }
    }

    /// <summary>
    /// A titled entry (PromptText above or beside EntryText); LabelIsVisible shows the title.
    /// </summary>
    public class PromptEntry : StackLayout
    {
        public static readonly BindableProperty PromptTextProperty = BindableProperty.Create(nameof(PromptText), typeof(string), typeof(PromptEntry), string.Empty);
        /// <summary>
        /// TwoWay by default, so a binding on EntryText receives the user's typing without naming a
        /// mode.
        /// </summary>
        public static readonly BindableProperty EntryTextProperty = BindableProperty.Create(nameof(EntryText), typeof(string), typeof(PromptEntry), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(PromptEntry), string.Empty);
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(PromptEntry), false);
        /// <summary>
        /// Defaults to true, so the title shows unless it is turned off.
        /// </summary>
        public static readonly BindableProperty LabelIsVisibleProperty = BindableProperty.Create(nameof(LabelIsVisible), typeof(bool), typeof(PromptEntry), true);

        public string PromptText { get => (string)GetValue(PromptTextProperty); set => SetValue(PromptTextProperty, value); }
        public string EntryText { get => (string)GetValue(EntryTextProperty); set => SetValue(EntryTextProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public bool IsPassword { get => (bool)GetValue(IsPasswordProperty); set => SetValue(IsPasswordProperty, value); }
        public bool LabelIsVisible { get => (bool)GetValue(LabelIsVisibleProperty); set => SetValue(LabelIsVisibleProperty, value); }

        public PromptEntry()
        {
            // 15 units on the left and right, 5 above and below.
            Padding = new Thickness(15, 5);
            var prompt = new Label { FontSize = 14 };
            prompt.SetBinding(Label.TextProperty, new Binding(nameof(PromptText), source: this));
            // Only the title hides; the entry keeps its place.
            prompt.SetBinding(IsVisibleProperty, new Binding(nameof(LabelIsVisible), source: this));
            var entry = new PrimaryEntry();
            // TwoWay here as well, so text typed in the entry flows back into EntryText and on to
            // whatever is bound to it.
            entry.SetBinding(Entry.TextProperty, new Binding(nameof(EntryText), BindingMode.TwoWay, source: this));
            entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(Placeholder), source: this));
            entry.SetBinding(Entry.IsPasswordProperty, new Binding(nameof(IsPassword), source: this));
            // A StackLayout is vertical by default, so the title sits above the entry.
            Children.Add(prompt);
            Children.Add(entry);
        }
    }
}
