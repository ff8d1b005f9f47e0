/*
 * Renders the ControlTabButton frame on Android as a solid-colour GradientDrawable whose rounded
 * corners depend on the control's CornerMode. The drawable is built when the element is attached
 * and rebuilt whenever ControlColor changes, each time replacing the native view's Background with
 * a new drawable.
 */
using System.ComponentModel;
using vCloud.Android.Renderers;
using Alsaren.vCloud.Mobile.View.Controls.LoginAndRegister;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly:ExportRenderer(typeof(ControlTabButton), typeof(ControlTabButtonRenderer))]
namespace vCloud.Android.Renderers
{
    class ControlTabButtonRenderer:FrameRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            // The pattern check also filters out plain Frames, so only ControlTabButton elements
            // get the custom background.
            if (Element is ControlTabButton buttonControl)
            {
                SettCornerRadius(buttonControl.ControlColor, buttonControl.CornerRadius, buttonControl.CornerMode);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Element is ControlTabButton buttonControl)
            {
                // Only a ControlColor change redraws; changing CornerRadius or CornerMode alone
                // leaves the old drawable in place until the colour changes.
                if (e.PropertyName == "ControlColor" )
                {
                    SettCornerRadius(buttonControl.ControlColor, buttonControl.CornerRadius, buttonControl.CornerMode);
                }
            }
        }

        private void SettCornerRadius(Color color,float radius,CornerEnum  cornerMode)
        {
            // GradientDrawable.SetCornerRadii takes eight values, an x and a y radius for each
            // corner in the order top-left, top-right, bottom-right, bottom-left; entries left at
            // zero give square corners.
            float[] floats=new float[8];

            switch (cornerMode)
            {
                // Indices 0 to 3 round the top-left and top-right corners, so with radius 10 the
                // top edge is rounded and the bottom edge stays square.
                case CornerEnum.UpCorner:
                    floats[0] = radius;
                    floats[1] = radius;
                    floats[2] = radius;
                    floats[3] = radius;
                    break;
                // Indices 4 to 7 round the bottom-right and bottom-left corners, leaving the top
                // edge square.
                case CornerEnum.DownCorner:
                    floats[4] = radius;
                    floats[5] = radius;
                    floats[6] = radius;
                    floats[7] = radius;
                    break;
                case CornerEnum.FullCorner:
                    floats[0] = radius;
                    floats[1] = radius;
                    floats[2] = radius;
                    floats[3] = radius;
                    floats[4] = radius;
                    floats[5] = radius;
                    floats[6] = radius;
                    floats[7] = radius;
                    break;
                // Any other mode value rounds all four corners, the same as FullCorner.
                default:
                    floats[0] = radius;
                    floats[1] = radius;
                    floats[2] = radius;
                    floats[3] = radius;
                    floats[4] = radius;
                    floats[5] = radius;
                    floats[6] = radius;
                    floats[7] = radius;
                    break;

            }

            global::Android.Graphics.Drawables.GradientDrawable gd = new global::Android.Graphics.Drawables.GradientDrawable();

            gd.SetColor(color.ToAndroid());

            gd.SetCornerRadii(floats);

            // Assigning Background on the renderer view replaces whatever background the base
            // FrameRenderer drew.
            Background=gd;
            
        }
    }
}
