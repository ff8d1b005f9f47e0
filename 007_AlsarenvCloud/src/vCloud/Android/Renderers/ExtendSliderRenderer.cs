/*
 * Restyles ExtendSlider controls: the thumb becomes a 56-pixel circle in ThumbColor and the
 * progress track is tinted with ProgressBarColor. Other Slider elements keep the native look.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ProgressBar = Android.Widget.ProgressBar;

namespace vCloud.Android.Renderers
{
    class ExtendSliderRenderer : SliderRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                var slider = e.NewElement as Alsaren.vCloud.Mobile.View.Controls.Common.ExtendSlider;
                if (slider == null)
                    return;
                var ovalShape = new OvalShape();
                ovalShape.Resize(56f, 56f);
                ShapeDrawable drawable = new ShapeDrawable(ovalShape);
                drawable.SetIntrinsicHeight(56);
                drawable.SetIntrinsicWidth(56);
                drawable.Paint.Color = slider.ThumbColor.ToAndroid();
                Control.SetThumb(drawable);
                // SrcIn keeps the drawable's shape and alpha while replacing its colors with the
                // progress color.
                Control.ProgressDrawable.SetColorFilter(slider.ProgressBarColor.ToAndroid(), PorterDuff.Mode.SrcIn);
                // ProgressBackgroundTintMode exists only from API 21, hence the version check.
                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    Control.ProgressBackgroundTintMode = PorterDuff.Mode.Lighten;
                }
            }
        }
    }
}
