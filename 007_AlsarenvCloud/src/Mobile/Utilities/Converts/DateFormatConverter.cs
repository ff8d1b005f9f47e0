/*
 * Formats a DateTime with the yyyy/MM/dd pattern and gives an empty string for null.
 */
#region

using System;
using System.Globalization;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class DateFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The '/' in a custom format is the current culture's date separator, so some
                // locales print another character.
                return ((DateTime)value).ToString("yyyy/MM/dd");
            }
            else
                return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
