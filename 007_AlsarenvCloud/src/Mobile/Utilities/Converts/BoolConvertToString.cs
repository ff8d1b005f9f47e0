/*
 * Picks one of two translated captions from a bool binding: true gives the TranslateHelper text
 * for the AddNewTerminal key and false the text for CreateTerminal, both looked up each time it
 * converts.
 */
#region

using System;
using System.Globalization;

using Alsaren.IUS.Common.Utilities;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class BoolConvertToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value ? TranslateHelper.Translate("AddNewTerminal") : TranslateHelper.Translate("CreateTerminal");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
