/*
 * A bare view that holds a bindable BastCaseUrl string, so a URL can be supplied by data binding.
 */
using Xamarin.Forms;

namespace Alsaren.vCloud.Mobile.View.Pages.FrontPage
{
    public class BastCaseWebView : Xamarin.Forms.View
    {
        /// <summary>
        /// Defaults to an empty string and binds one way, from the source to this view.
        /// </summary>
        public static readonly BindableProperty BastCaseUrlProperty =
            BindableProperty.Create("BastCaseUrl", typeof(string), typeof(BastCaseWebView), string.Empty, BindingMode.OneWay);

        public string BastCaseUrl
        {
            get { return (string)GetValue(BastCaseUrlProperty); }
            set { SetValue(BastCaseUrlProperty, value); }
        }
    }
}
