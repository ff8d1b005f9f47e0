/*
 * Maps a bool to a CommandModeEnum: true hides the command, and false returns the parameter when
 * it is a CommandModeEnum, otherwise Text.
 */
#region

using System;
using System.Globalization;

using Alsaren.vCloud.Mobile.View.Controls.Common;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class BoolToCommandModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var isShow = (bool)value;
            if (isShow)
            {
                return CommandModeEnum.Hide;
            }
            // Lets XAML choose the mode shown when false, e.g. a parameter of Hide keeps the
            // command hidden either way; a missing or non-enum parameter gives Text.
            if (parameter is CommandModeEnum)
            {
                return parameter;
            }
            return CommandModeEnum.Text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
