/*
 * Stacks an image over a small centred label, both bound to this control's properties, with 2
 * units between them. A tap on the stack is ignored while the control is disabled. Otherwise it
 * raises Tapped and then runs Command with a null parameter if CanExecute allows.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// An image above a text; a tap raises Tapped and runs Command.
    /// </summary>
    public class ImageWithTextButton : StackLayout
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(ImageWithTextButton));
        /// <summary>
        /// ImageSize sets both the width and the height request, which gives a 40-unit square by
        /// default.
        /// </summary>
        public static readonly BindableProperty ImageSizeProperty = BindableProperty.Create(nameof(ImageSize), typeof(double), typeof(ImageWithTextButton), 40d);
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ImageWithTextButton), string.Empty);
        /// <summary>
        /// The text defaults to white, not to the label's own default colour.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ImageWithTextButton), Color.White);
        /// <summary>
        /// When TextVisible is false the label is hidden and only the image remains in the stack.
        /// </summary>
        public static readonly BindableProperty TextVisibleProperty = BindableProperty.Create(nameof(TextVisible), typeof(bool), typeof(ImageWithTextButton), true);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ImageWithTextButton));

        public event EventHandler Tapped;

        public ImageSource Image { get => (ImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public double ImageSize { get => (double)GetValue(ImageSizeProperty); set => SetValue(ImageSizeProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public bool TextVisible { get => (bool)GetValue(TextVisibleProperty); set => SetValue(TextVisibleProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public ImageWithTextButton()
        {
            Spacing = 2;
            var image = new Image { HorizontalOptions = LayoutOptions.Center };
            image.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(Image), source: this));
            image.SetBinding(WidthRequestProperty, new Binding(nameof(ImageSize), source: this));
            image.SetBinding(HeightRequestProperty, new Binding(nameof(ImageSize), source: this));
            // The font size is fixed at 12 and is not exposed as a property.
            var label = new Label { HorizontalOptions = LayoutOptions.Center, FontSize = 12 };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            label.SetBinding(IsVisibleProperty, new Binding(nameof(TextVisible), source: this));
            Children.Add(image);
            Children.Add(label);
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                // While the control is disabled, neither Tapped nor Command runs.
                if (!IsEnabled)
                    return;
                // Tapped is raised before the command is checked, so it also fires when Command is
                // null or cannot execute.
                Tapped?.Invoke(this, EventArgs.Empty);
                if (Command?.CanExecute(null) == true)
                    Command.Execute(null);
            };
            GestureRecognizers.Add(tap);
        }
    }
}
