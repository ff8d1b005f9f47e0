/*
 * Strips the native Picker padding and underline background, making it transparent, and sets its
 * text to 14 scaled pixels.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    class CustomPickerRenderer : PickerRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.SetPadding(0, 0, 0, 0);
                Control.SetBackgroundColor(Color.Transparent.ToAndroid());
                // Sp units follow the user's font-size setting.
                Control.SetTextSize(global::Android.Util.ComplexUnitType.Sp, 14);
            }
        }
    }
}
