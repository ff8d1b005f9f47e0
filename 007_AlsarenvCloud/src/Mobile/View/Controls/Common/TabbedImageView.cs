/*
 * Builds a tappable tile: a square image stacked above a small centered caption, both driven by
 * the tile's own bindable properties rather than by the binding context. Tap handling and Command
 * come from the TabbedView base, which this class only fills with content.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A feature tile: an image above its name; a tap runs Command (from TabbedView).
    /// </summary>
    public class TabbedImageView : TabbedView
    {
        public static readonly BindableProperty DisplayImageSourceProperty = BindableProperty.Create(nameof(DisplayImageSource), typeof(ImageSource), typeof(TabbedImageView));
        public static readonly BindableProperty DisplayContentProperty = BindableProperty.Create(nameof(DisplayContent), typeof(string), typeof(TabbedImageView), string.Empty);
        /// <summary>
        /// Defaults to 50 and is used for both height and width, so the image is always requested
        /// as a square.
        /// </summary>
        public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(nameof(ImageHeight), typeof(double), typeof(TabbedImageView), 50d);

        public ImageSource DisplayImageSource { get => (ImageSource)GetValue(DisplayImageSourceProperty); set => SetValue(DisplayImageSourceProperty, value); }
        public string DisplayContent { get => (string)GetValue(DisplayContentProperty); set => SetValue(DisplayContentProperty, value); }
        public double ImageHeight { get => (double)GetValue(ImageHeightProperty); set => SetValue(ImageHeightProperty, value); }

        public TabbedImageView()
        {
            var image = new Image { HorizontalOptions = LayoutOptions.Center };
            // The bindings use source: this, so they read the tile's own properties rather than
            // the item it is bound to; setting DisplayImageSource or ImageHeight updates the image
            // at once.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(DisplayImageSource), source: this));
            image.SetBinding(HeightRequestProperty, new Binding(nameof(ImageHeight), source: this));
            image.SetBinding(WidthRequestProperty, new Binding(nameof(ImageHeight), source: this));
            var label = new Label { HorizontalOptions = LayoutOptions.Center, FontSize = 12 };
            label.SetBinding(Label.TextProperty, new Binding(nameof(DisplayContent), source: this));
            Content = new StackLayout { Padding = 5, Children = { image, label } };
        }
    }
}
