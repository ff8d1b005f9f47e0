/*
 * Builds a three-column row: the image in an auto column, the text taking the remaining width, and
 * a small red dot in the last auto column. Every child binds to this control's properties with the
 * control as source, so a page sets the row up through those properties alone. A tap anywhere in
 * the grid raises ItemTapped and then runs Command with a null parameter. IsEnabled is not checked
 * before either step.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A menu row: image, text and a notice dot; a tap raises ItemTapped and runs Command.
    /// </summary>
    public class ImageItemButton : Grid
    {
        public static readonly BindableProperty ItemImageSourceProperty = BindableProperty.Create(nameof(ItemImageSource), typeof(ImageSource), typeof(ImageItemButton));
        /// <summary>
        /// One size feeds both the width and the height request, so the image is always a square,
        /// 30 by 30 by default.
        /// </summary>
        public static readonly BindableProperty ItemImageSizeProperty = BindableProperty.Create(nameof(ItemImageSize), typeof(double), typeof(ImageItemButton), 30d);
        public static readonly BindableProperty ItemTextContentProperty = BindableProperty.Create(nameof(ItemTextContent), typeof(string), typeof(ImageItemButton), string.Empty);
        public static readonly BindableProperty ItemTextColorProperty = BindableProperty.Create(nameof(ItemTextColor), typeof(Color), typeof(ImageItemButton), Color.Black);
        public static readonly BindableProperty ItemTextFontSizeProperty = BindableProperty.Create(nameof(ItemTextFontSize), typeof(double), typeof(ImageItemButton), 15d);
        /// <summary>
        /// Hidden by default. This value is bound straight to the dot's IsVisible.
        /// </summary>
        public static readonly BindableProperty IsIconNotifyVisibleProperty = BindableProperty.Create(nameof(IsIconNotifyVisible), typeof(bool), typeof(ImageItemButton), false);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ImageItemButton));

        public event EventHandler ItemTapped;

        public ImageSource ItemImageSource { get => (ImageSource)GetValue(ItemImageSourceProperty); set => SetValue(ItemImageSourceProperty, value); }
        public double ItemImageSize { get => (double)GetValue(ItemImageSizeProperty); set => SetValue(ItemImageSizeProperty, value); }
        public string ItemTextContent { get => (string)GetValue(ItemTextContentProperty); set => SetValue(ItemTextContentProperty, value); }
        public Color ItemTextColor { get => (Color)GetValue(ItemTextColorProperty); set => SetValue(ItemTextColorProperty, value); }
        public double ItemTextFontSize { get => (double)GetValue(ItemTextFontSizeProperty); set => SetValue(ItemTextFontSizeProperty, value); }
        public bool IsIconNotifyVisible { get => (bool)GetValue(IsIconNotifyVisibleProperty); set => SetValue(IsIconNotifyVisibleProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public ImageItemButton()
        {
            // Column 0 (auto) holds the image, column 1 (star) the text and column 2 (auto) the
            // dot. The Children.Add calls below place each view by these indexes.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var image = new Image { VerticalOptions = LayoutOptions.Center };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(ItemImageSource), source: this));
            image.SetBinding(WidthRequestProperty, new Binding(nameof(ItemImageSize), source: this));
            image.SetBinding(HeightRequestProperty, new Binding(nameof(ItemImageSize), source: this));
            var label = new Label { VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(ItemTextContent), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(ItemTextColor), source: this));
            label.SetBinding(Label.FontSizeProperty, new Binding(nameof(ItemTextFontSize), source: this));
            // A corner radius of half the 8-unit size turns the box into a circle.
            var dot = new BoxView { Color = Color.Red, WidthRequest = 8, HeightRequest = 8, CornerRadius = 4, VerticalOptions = LayoutOptions.Center };
            dot.SetBinding(IsVisibleProperty, new Binding(nameof(IsIconNotifyVisible), source: this));
            Children.Add(image, 0, 0);
            Children.Add(label, 1, 0);
            Children.Add(dot, 2, 0);
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                // ItemTapped fires even when Command is null or CanExecute(null) is false.
                ItemTapped?.Invoke(this, EventArgs.Empty);
                // Command receives no parameter, so a command shared by several rows cannot tell
                // them apart by its argument.
                if (Command?.CanExecute(null) == true)
                    Command.Execute(null);
            };
            GestureRecognizers.Add(tap);
        }
    }
}
