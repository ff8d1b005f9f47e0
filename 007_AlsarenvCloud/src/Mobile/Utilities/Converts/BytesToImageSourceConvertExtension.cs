/*
 * Turns a byte array binding into a stream-backed image source and passes any other value, null
 * included, through unchanged; as a markup extension it can be used inline in XAML without a
 * resource entry.
 */
#region

using System;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class BytesToImageSourceConvertExtension : IValueConverter, IMarkupExtension
    {
        public BytesToImageSourceConvertExtension BytesConverter { get; private set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is byte[] imageBytes)
            {
                // The factory wraps the same array in a new MemoryStream on each call, so the
                // source can be opened more than once.
                return ImageSource.FromStream(() => new MemoryStream(imageBytes));
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return BytesConverter ?? new BytesToImageSourceConvertExtension();
        }
    }
}
