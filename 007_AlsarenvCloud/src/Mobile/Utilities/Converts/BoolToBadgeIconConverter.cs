/*
 * Turns a bool into a Syncfusion badge icon, a dot when true and no icon when false, and can also
 * be written inline in XAML as a markup extension.
 */
#region

using System;
using System.Globalization;

using Syncfusion.XForms.BadgeView;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class BoolToBadgeIconConverter : IValueConverter, IMarkupExtension
    {
        public BoolToBadgeIconConverter BadgeIconConverter { get; private set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing throws if the bound value is null or not a bool.
            var isOpen = (bool)value;
            if (isOpen)
            {
                return BadgeIcon.Dot;
            }
            else
            {
                return BadgeIcon.None;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lets XAML use the converter inline without a resource entry; a new converter is made
        /// whenever BadgeIconConverter is null.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return BadgeIconConverter ?? new BoolToBadgeIconConverter();
        }
    }
}
