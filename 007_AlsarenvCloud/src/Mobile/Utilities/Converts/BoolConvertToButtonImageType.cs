/*
 * Turns a bool binding into the name of a ButtonTypeEnum member: true gives the ImageButton name
 * and false the Hide name, returned as strings rather than enum values.
 */
#region

using System;
using System.Globalization;

using Alsaren.vCloud.Mobile.View.Controls.Common;

using Xamarin.Forms;
using Alsaren.vCloud.Common.Client.Plugins.Community.Models;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class BoolConvertToButtonImageType : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing throws if the value is null or not a bool.
            var isShow = (bool)value;
            return isShow ? ButtonTypeEnum.ImageButton.ToString() : ButtonTypeEnum.Hide.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
