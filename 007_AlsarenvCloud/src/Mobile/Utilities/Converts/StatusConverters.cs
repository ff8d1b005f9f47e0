using System;
using System.Globalization;
using Alsaren.IUS.Common.Utilities;
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    /// <summary>
    /// The colour of a status message: green for a status that reports success or availability,
    /// red for any other, transparent while there is no status.
    /// </summary>
    public class StatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = value?.ToString();
            if (string.IsNullOrEmpty(status))
                return Color.Transparent;
            return IsGood(status) ? Color.Green : Color.Red;
        }

        internal static bool IsGood(string status) => status.EndsWith("Success") || status.EndsWith("Successful") || status.EndsWith("IsAvailable");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// The translated message of a status; no status gives an empty text.
    /// </summary>
    public class StatusToMessageConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = value?.ToString();
            return string.IsNullOrEmpty(status) ? string.Empty : TranslateHelper.Translate(status);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>Colour of a RegistAccountStatus name.</summary>
    public class RegistAccountStatusConvert : StatusToColorConverter { }

    /// <summary>Colour of a RecoverPasswordStatus name.</summary>
    public class RecoverPasswordStatusConvert : StatusToColorConverter { }

    /// <summary>Message of a RecoverPasswordStatus name.</summary>
    public class RecoverPasswordStatusToMessageConvert : StatusToMessageConverter { }

    /// <summary>Colour of a LoginStatus.</summary>
    public class LoginStatusToColorConvert : StatusToColorConverter { }

    /// <summary>Message of a LoginStatus; Success shows nothing.</summary>
    public class LoginStatusTranslateConvert : StatusToMessageConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.ToString().EndsWith("Success") == true ? string.Empty : base.Convert(value, targetType, parameter, culture);
    }

    /// <summary>
    /// True when a login failed: the error mark shows next to the message.
    /// </summary>
    public class LoginStatusToErrorFlagConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var status = value?.ToString();
            return !string.IsNullOrEmpty(status) && !StatusToColorConverter.IsGood(status);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }
}
