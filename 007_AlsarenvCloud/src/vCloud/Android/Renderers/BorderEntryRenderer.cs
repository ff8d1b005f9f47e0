/*
 * Draws Entry controls as a flat box for BorderEntry elements: the native background is made
 * transparent and OnDraw paints the element's BackgroundColor fill and a 1-pixel BorderColor
 * outline itself.
 */
using Android.Graphics;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Entry = Xamarin.Forms.Entry;
using FrameRenderer = Xamarin.Forms.Platform.Android.FrameRenderer;

namespace vCloud.Android.Renderers
{
    class BorderEntryRenderer : EntryRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null)
            {
                // Renderer views are ViewGroups, which skip OnDraw unless this flag is cleared, so
                // the custom fill and border would not appear without it.
                SetWillNotDraw(false);
                Control?.SetBackgroundColor(Xamarin.Forms.Color.Transparent.ToAndroid());
                Control.SetPadding(10, 10, 0, 10);
                Control.SetIncludeFontPadding(false);
                Control.Gravity = GravityFlags.CenterVertical;
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Any other Entry type gets no custom painting.
            if (!(Element is Alsaren.vCloud.Mobile.View.Controls.Common.BorderEntry entry))
                return;
            Rect rect = new Rect();
            this.GetDrawingRect(rect);
            Rect bgRect = rect;
            bgRect.Inset(1, 1);   //For the width of the border check per-pixel
            Paint paint = new Paint { Color = entry.BackgroundColor.ToAndroid(), AntiAlias = true };
            // Corner radii of 0 give square corners for both the fill and the stroke.
            canvas.DrawRoundRect(new RectF(bgRect), 0, 0, paint);
            paint.Color = entry.BorderColor.ToAndroid();
            paint.StrokeWidth = 1;
            paint.SetStyle(Paint.Style.Stroke);
            canvas.DrawRoundRect(new RectF(rect), 0, 0, paint);
        }
    }
}
