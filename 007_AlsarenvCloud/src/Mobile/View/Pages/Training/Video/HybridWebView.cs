/*
 * Defines a Xamarin.Forms view that only holds a video URL and poster image bytes as one-way
 * bindable properties, so pages can bind them; it draws nothing itself.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages.Training.Video
{
    public class HybridWebView : Xamarin.Forms.View
    {
        /// <summary>
        /// Defaults to an empty string, so an unset URL reads as empty rather than null.
        /// </summary>
        public static readonly BindableProperty VideoUrlProperty = BindableProperty.Create(nameof(VideoUrl), typeof(string), typeof(HybridWebView), string.Empty, BindingMode.OneWay);
        /// <summary>
        /// Unlike the URL, an unset poster reads as null.
        /// </summary>
        public static readonly BindableProperty VideoPosterProperty = BindableProperty.Create(nameof(VideoPoster), typeof(byte[]), typeof(HybridWebView), default(byte[]), BindingMode.OneWay);

        public string VideoUrl
        {
            get { return (string)GetValue(VideoUrlProperty); }
            set { SetValue(VideoUrlProperty, value); }
        }

        public byte[] VideoPoster
        {
            get { return (byte[])GetValue(VideoPosterProperty); }
            set { SetValue(VideoPosterProperty, value); }
        }
    }
}
