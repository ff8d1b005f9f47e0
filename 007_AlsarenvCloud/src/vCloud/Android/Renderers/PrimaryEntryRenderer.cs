/*
 * Gives a PrimaryEntry one of two native backgrounds when the element changes: the login_input
 * drawable when HasUnderLine is set, and otherwise a fixed hex color in place of the default
 * Android background. Later changes to HasUnderLine are not reapplied.
 */
using Android.Content;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

namespace vCloud.Android.Renderers
{
    class PrimaryEntryRenderer : EntryRenderer
    {
        public PrimaryEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            var entry = this.Element as PrimaryEntry;
            if (entry != null)
            {
                if (entry.HasUnderLine)
                {
                    Control?.SetBackgroundResource(Resource.Drawable.login_input);
                }
                else
                {
                    Control?.SetBackgroundColor(Color.FromHex("#00FFFFFF").ToAndroid());
                }
            }
        }
    }
}
