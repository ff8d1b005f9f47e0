/*
 * Chooses a colour from a bool and a ParameterMode passed as the converter parameter; Term,
 * Measure, Draw and Play each have their own pair of colours for enabled and disabled.
 */
#region

using System;
using System.Globalization;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class BoolToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a boxed ParameterMode; a plain string from XAML makes this
            // unboxing throw.
            var mode = (ParameterMode)parameter;
            var isEnabled = (bool)value;
            // A mode outside the four cases skips the switch and returns Color.Default.
            var color = Color.Default;
            switch (mode)
            {
                case ParameterMode.Term:
                    color = isEnabled ? Color.Orange : Color.Black;
                    break;
                case ParameterMode.Measure:
                    color = isEnabled ? Color.FromHex("#499344") : Color.FromHex("#E7E7E7");
                    break;
                case ParameterMode.Draw:
                    color = isEnabled ? Color.FromHex("#499344") : Color.White;
                    break;
                case ParameterMode.Play:
                    color = isEnabled ? Color.Transparent : Color.Black;
                    break;
            }

            return color;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
