/*
 * Android entry renderer that keeps text vertically centered and, for a CustomEntry, also centers
 * it horizontally when its alignment properties ask for it.
 */
using System;
using Android.Content;
using Android.Views;
using vCloud.Utils.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Views.View;
using TextAlignment = Android.Views.TextAlignment;

namespace vCloud.Droid.CustomRenderer
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
          
            if (Control != null)
                Control.Gravity = GravityFlags.CenterVertical;
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            Console.WriteLine("PrropName: " + e.PropertyName);
            // Expects the element to be a CustomEntry. The HorizontalTextAlignment check below
            // runs on every property change, not only when that property changes.
            if (e.PropertyName == "HorizontalContentAlignment" && (sender as CustomEntry).HorizontalContentAlignment == "Center")
            {
                Control.TextAlignment = TextAlignment.Center;
            }

            if ((sender as CustomEntry).HorizontalTextAlignment == Xamarin.Forms.TextAlignment.Center)
            {
                Control.Gravity = GravityFlags.CenterVertical | GravityFlags.Center;
            }
        }
    }
}
