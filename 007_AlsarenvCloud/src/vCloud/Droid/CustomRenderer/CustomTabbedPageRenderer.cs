/*
 * Registered for every TabbedPage, this renderer sets the app's main NavigationPage bar to a fixed
 * background color when a page is first attached.
 */
using Android.Graphics;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using vCloud.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using TabbedPageRenderer = Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer;

[assembly: ExportRenderer(typeof(TabbedPage), typeof(CustomTabbedPageRenderer))]
namespace vCloud.Droid.CustomRenderer
{
    public class CustomTabbedPageRenderer : TabbedPageRenderer
    {
        private Xamarin.Forms.Color BarBackgroundColor = Xamarin.Forms.Color.FromHex("#2a5788");

        public CustomTabbedPageRenderer(Android.Content.Context context) : base(context)
        { 
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);

            // Acts only on the first attach of a live element; the cast expects MainPage to be a
            // NavigationPage.
            if (e.OldElement != null || Element == null)
                return;

            ((NavigationPage)Xamarin.Forms.Application.Current.MainPage).BarBackgroundColor = BarBackgroundColor;
        }
    }
}
