/*
 * Colours a course by its CourseState: End and New have their own colours, with New depending on
 * AppManager.IsVelrilorService, and any other parsed state is gray. A null value, or one that does
 * not parse as a state, gets the End colour.
 */
#region

using System;
using System.Globalization;

using Syncfusion.SfTab.XForms;

using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Protocol.Infrastructures;

using Xamarin.Forms;

#endregion

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    internal class CourseStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The value is parsed by name, so either an enum or its string form works. New
                // takes the branded colour when the Velrilor service is active.
                if (Enum.TryParse(value.ToString(), out CourseState courseState))
                {
                    // Enum.TryParse also accepts numeric strings, so a number that matches no
                    // member still parses and lands in default, giving gray.
                    switch (courseState)
                    {
                        case CourseState.End:
                            return Color.FromHex("#66D248");
                        case CourseState.New:
                            if (AppManager.IsVelrilorService)
                            {
                                return Color.FromHex("#0081A4");
                            }
                            return Color.FromHex("#7AC4EF");
                        default:
                            return Color.Gray;
                    }
                }
            }

            // Null and unparsable values share the End colour rather than gray.
            return Color.FromHex("#66D248");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
