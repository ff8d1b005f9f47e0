/*
 * Draws CircleImage elements as circles: DrawChild clips the native image view to a circle, paints
 * FillColor behind the image, then strokes a BorderColor ring of BorderThickness on top. Changing
 * the border or fill properties triggers a redraw. Changes to IsGray or to the loading state apply
 * or clear a zero-saturation color filter. Below API 21 the view switches to a software layer when
 * it first gets an element.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Alsaren.IUS.Common.Log;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace vCloud.Android.Renderers
{
    public class ImageCircleRenderer : ImageRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);

            // Older Android versions do not support clipping to a path on a hardware-accelerated
            // canvas, so the software layer keeps ClipPath working there.
            if ((e.OldElement == null) && (int)Build.VERSION.SdkInt < 21)
            {
                SetLayerType(LayerType.Software, null);
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage.BorderColorProperty.PropertyName || 
                e.PropertyName == Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage.BorderThicknessProperty.PropertyName || 
                e.PropertyName == Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage.FillColorProperty.PropertyName)
            {
                Invalidate();
            }

            // The filter is reapplied when the loading state changes as well as when IsGray
            // changes.
            if (e.PropertyName == Image.IsLoadingProperty.PropertyName || e.PropertyName == Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage.IsGrayProperty.PropertyName)
            {
                var codeImage = Element as Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage;
                if (codeImage != null) ChangeGrayImage(codeImage.IsGray);
            }
        }

        private void ChangeGrayImage(bool isGray)
        {
            if (isGray)
            {
                ColorMatrix colorMatrix = new ColorMatrix();
                //饱和度为0，表示灰白色
                colorMatrix.SetSaturation(0);
                ColorMatrixColorFilter grayColorFilert = new ColorMatrixColorFilter(colorMatrix);
                Control?.SetColorFilter(grayColorFilert);
            }
            else
                Control?.SetColorFilter(null);
        }

        protected override bool DrawChild(Canvas canvas, global::Android.Views.View child, long drawingTime)
        {
            try
            {
                // For a 100×80 view this gives 40. A thickness of 2 at density 3 becomes ceil(6.5)
                // = 7 pixels, and the radius shrinks by 7 / 2 = 3 to 37, so the stroke centred on
                // the circle stays inside the view.
                int minimum = System.Math.Min(Width, Height) / 2;
                float radious = ((Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage)Element).BorderThickness;
                float radius = 0f;
                if (radious > 0)
                {
                    var density = global::Xamarin.Forms.Forms.Context.Resources.DisplayMetrics.Density;
                    radius = (float)System.Math.Ceiling(radious * density + .5f);
                }

                minimum = minimum - (int)radius / 2;

                Path strokePath = new Path();
                strokePath.AddCircle((float)Width / 2, (float)Height / 2, minimum, Path.Direction.Ccw);

                // Save and Restore bracket the clip, so the border drawn afterwards is not clipped
                // to the circle.
                canvas.Save();
                canvas.ClipPath(strokePath);

                Paint bgPaint = new Paint();
                bgPaint.AntiAlias = true;
                bgPaint.SetStyle(Paint.Style.Fill);
                bgPaint.Color = (((Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage)Element).FillColor).ToAndroid();
                canvas.DrawPath(strokePath, bgPaint);
                bgPaint.Dispose();

                // The child image is drawn inside the circular clip, over the fill.
                bool result = base.DrawChild(canvas, child, drawingTime);
                strokePath.Dispose();
                canvas.Restore();

                //draw border
                strokePath = new Path();
                strokePath.AddCircle((float)Width / 2, (float)Height / 2, minimum, Path.Direction.Ccw);

                if (radius > 0)
                {
                    bgPaint = new Paint();
                    bgPaint.AntiAlias = true;
                    bgPaint.StrokeWidth = radius;
                    bgPaint.SetStyle(Paint.Style.Stroke);
                    bgPaint.Color = (((Alsaren.vCloud.Mobile.View.Controls.Common.CircleImage)Element).BorderColor).ToAndroid();
                    canvas.DrawPath(strokePath, bgPaint);
                    bgPaint.Dispose();
                }
                strokePath.Dispose();
                return result;
            }
            catch (Exception e)
            {
                // Any failure, such as an Element that is not a CircleImage, is logged and the
                // child is then drawn normally without clipping.
                Logger.WriteLineError("Unable to create circle image: " + e.Message);
            }

            return base.DrawChild(canvas, child, drawingTime);
        }
    }
}
