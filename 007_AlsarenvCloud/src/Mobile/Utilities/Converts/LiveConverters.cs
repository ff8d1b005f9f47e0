using System;
using System.Globalization;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Push.Configuration;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alsaren.vCloud.Mobile.Utilities.Converts
{
    /// <summary>
    /// True for a video call, false for a voice call.
    /// </summary>
    public class LiveTalkingModeToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is LiveTalkingMode mode && mode == LiveTalkingMode.Video;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();
    }

    /// <summary>
    /// The translated text of a live picture's LiveStatus (nothing once connected); with
    /// LiveTypeParameterEnum.LiveTalking the key gets the prefix "LiveTalking".
    /// </summary>
    public class LiveVideoStatusToTextExtension : IValueConverter, IMarkupExtension
    {
        public static LiveVideoStatusToTextExtension Converter { get; } = new LiveVideoStatusToTextExtension();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is LiveStatus status) || status == LiveStatus.Connected)
                return string.Empty;
            var key = parameter is LiveTypeParameterEnum type && type == LiveTypeParameterEnum.LiveTalking ? "LiveTalking" + status : "Live" + status;
            return TranslateHelper.Translate(key);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotImplementedException();

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }
}
