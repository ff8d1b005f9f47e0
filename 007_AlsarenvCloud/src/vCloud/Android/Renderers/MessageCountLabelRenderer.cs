/*
 * Styles a MessageCountLabel on Android as a compact badge with a drawable background and white,
 * centred, single-line text. The styling is applied once, when a new element is attached.
 */
using vCloud.Android.Renderers;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly:ExportRenderer(typeof(MessageCountLabel),typeof(MessageCountLabelRenderer))]
namespace vCloud.Android.Renderers
{
    public class MessageCountLabelRenderer:LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement!=null)
            {
                SetLabelBackground();
            }
        }

        private void SetLabelBackground()
        {
            var drawable = Resources.GetDrawable(Resource.Drawable.msg_bg_ad627d, null);

            Control.Background = drawable;

            Control.SetTextColor(global::Android.Graphics.Color.White);

            // Removing both the font padding and the view padding lets the count sit tightly
            // centred inside the background drawable.
            Control.SetIncludeFontPadding(false);

            Control.SetPadding(0,0,0,0);

            Control.Gravity = global::Android.Views.GravityFlags.Center;

            Control.SetSingleLine(true);
        }
    }
}
