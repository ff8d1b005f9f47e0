/*
 * Returns true when the bound number is strictly above a threshold taken from the converter
 * parameter, so a count can drive visibility.
 */
#region

using System;
using System.Globalization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class CountToVisibleConverter : IValueConverter, IMarkupExtension
    {
        public CountToVisibleConverter CountConverter { get; private set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no parameter, or one that does not parse as an integer, the threshold stays 0
            // and any positive count gives true.
            int threshold = 0;
            if (parameter != null && int.TryParse(parameter.ToString(), out var parsedThreshold))
            {
                threshold = parsedThreshold;
            }

            // The value is parsed as a decimal from its string form, e.g. 2.5 with parameter 2
            // gives true; unparsable text gives false, and a null value throws at ToString.
            if (decimal.TryParse(value.ToString(), out var current) && current > threshold)
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return CountConverter ?? new CountToVisibleConverter();
        }
    }
}
