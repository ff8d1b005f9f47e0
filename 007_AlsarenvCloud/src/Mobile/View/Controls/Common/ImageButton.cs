/*
 * Wraps one Image whose source, size, aspect and placement all bind back to the control's own
 * properties, so setting them on the button restyles the inner image. A tap on the whole view goes
 * through OnClick, which can also be called directly. OnClick raises Click before trying the
 * Command, and does neither while disabled. The Aspect property is a string that the private
 * converter turns into an Aspect value.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Controls.Common
{
    /// <summary>
    /// A tappable image: raises Click and runs Command with CommandParameter. Aspect is the name of
    /// an Xamarin.Forms Aspect value.
    /// </summary>
    public class ImageButton : ContentView
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(ImageButton));
        /// <summary>
        /// -1 is the Xamarin.Forms default for WidthRequest and HeightRequest and means no
        /// requested size, so the image sizes itself until ImageWidth or ImageHeight is set.
        /// </summary>
        public static readonly BindableProperty ImageWidthProperty = BindableProperty.Create(nameof(ImageWidth), typeof(double), typeof(ImageButton), -1d);
        public static readonly BindableProperty ImageHeightProperty = BindableProperty.Create(nameof(ImageHeight), typeof(double), typeof(ImageButton), -1d);
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(string), typeof(ImageButton), nameof(Xamarin.Forms.Aspect.AspectFit));
        /// <summary>
        /// One LayoutOptions value drives both the horizontal and the vertical options of the inner
        /// image.
        /// </summary>
        public static readonly BindableProperty ImageOptionProperty = BindableProperty.Create(nameof(ImageOption), typeof(LayoutOptions), typeof(ImageButton), LayoutOptions.Center);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ImageButton));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ImageButton));

        public event EventHandler Click;

        public ImageSource Image { get => (ImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public double ImageWidth { get => (double)GetValue(ImageWidthProperty); set => SetValue(ImageWidthProperty, value); }
        public double ImageHeight { get => (double)GetValue(ImageHeightProperty); set => SetValue(ImageHeightProperty, value); }
        public string Aspect { get => (string)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
        public LayoutOptions ImageOption { get => (LayoutOptions)GetValue(ImageOptionProperty); set => SetValue(ImageOptionProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public ImageButton()
        {
            var image = new Xamarin.Forms.Image();
            // Every binding uses this control as its source, so the inner image does not depend on
            // BindingContext.
            image.SetBinding(Xamarin.Forms.Image.SourceProperty, new Binding(nameof(Image), source: this));
            image.SetBinding(WidthRequestProperty, new Binding(nameof(ImageWidth), source: this));
            image.SetBinding(HeightRequestProperty, new Binding(nameof(ImageHeight), source: this));
            image.SetBinding(Xamarin.Forms.Image.AspectProperty, new Binding(nameof(Aspect), source: this, converter: new AspectConverter()));
            image.SetBinding(HorizontalOptionsProperty, new Binding(nameof(ImageOption), source: this));
            image.SetBinding(VerticalOptionsProperty, new Binding(nameof(ImageOption), source: this));
            Content = image;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnClick();
            GestureRecognizers.Add(tap);
        }

        public void OnClick()
        {
            if (!IsEnabled)
                return;
            // Click handlers run even when Command is null or cannot execute. Command gets
            // CommandParameter for both CanExecute and Execute.
            Click?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true)
                Command.Execute(CommandParameter);
        }

        private class AspectConverter : IValueConverter
        {
            /// <summary>
            /// value as string yields null for a non-string value, which makes TryParse fail. Any
            /// name that does not parse, such as "Stretch2", falls back to AspectFit. This TryParse
            /// overload is case sensitive, so "aspectfill" also falls back.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
                Enum.TryParse(value as string, out Xamarin.Forms.Aspect aspect) ? aspect : Xamarin.Forms.Aspect.AspectFit;

            /// <summary>
            /// Only conversion from the string to the image is supported. A binding that writes
            /// back through this converter would throw.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
        }
    }
}
