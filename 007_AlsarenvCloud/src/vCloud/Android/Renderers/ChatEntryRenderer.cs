/*
 * Gives chat Entry controls a white background with 6-pixel rounded corners and a 2-pixel
 * light-gray border, with text centred vertically, 20 pixels of horizontal padding and none
 * vertically.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    class ChatEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            {
                if (Control != null)
                {
                    // The shape drawable replaces the native underline background entirely.
                    GradientDrawable shape = new GradientDrawable();
                    shape.SetColor((int)Color.White.ToAndroid());
                    shape.SetCornerRadius(6);
                    //Set border width and color
                    shape.SetStroke(2, Color.LightGray.ToAndroid());
                    Control.SetBackground(shape);
                    Control.Gravity = GravityFlags.CenterVertical;
                    Control.SetPadding(20, 0, 20, 0);
                }
            }
        }
    }
}
