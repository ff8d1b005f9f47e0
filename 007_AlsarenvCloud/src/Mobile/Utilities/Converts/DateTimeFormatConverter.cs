/*
 * Formats a DateTime for display, using yyyy/MM/dd HH:mm by default or a custom format from the
 * converter parameter; null gives an empty string.
 */
#region

using System;
using System.Globalization;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class DateTimeFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var datetime = (DateTime)value;
                var format = "yyyy/MM/dd HH:mm";
                // Only a custom format converts to local time first; the default format prints the
                // value as stored, e.g. a UTC 08:00 stays 08:00.
                if (parameter != null)
                {
                    format = parameter.ToString();
                    return datetime.ToLocalTime().ToString(format);
                }
                return datetime.ToString(format);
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
