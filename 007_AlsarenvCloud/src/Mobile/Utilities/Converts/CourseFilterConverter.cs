/*
 * Returns whether a tab item view model belongs to the tab named by the converter parameter.
 */
#region

using System;
using System.Globalization;

using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    public class CourseFilterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A CourseFilter parameter matches a CourseTabItemViewModel that has the same filter;
            // the string "PasteVideo" matches any PastVideoTabItemViewModel, and every other
            // pairing gives false.
            if (parameter is CourseFilter courseFilter
            && value is CourseTabItemViewModel courseTabItemViewModel)
            {
                return courseTabItemViewModel.CourseFilter == courseFilter;
            }
            else if (parameter is string str && str == "PasteVideo")
            {
                return value is PastVideoTabItemViewModel;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
