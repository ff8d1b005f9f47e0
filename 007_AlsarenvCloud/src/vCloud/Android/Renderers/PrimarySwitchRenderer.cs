/*
 * Replaces the thumb and track drawables of the native switch behind each Forms Switch this
 * renderer draws with the app's custom_thumb and custom_track resources.
 */
using Android.Content;
using Android.Support.V4.Content;
using Xamarin.Forms.Platform.Android;
using Switch = Xamarin.Forms.Switch;


namespace vCloud.Android.Renderers
{
    public class PrimarySwitchRenderer : SwitchRenderer
    {
        private readonly Context _mContext;
        public PrimarySwitchRenderer(Context context) : base(context)
        {
            this._mContext = context;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            base.OnElementChanged(e);
            // This runs on every element change while the native control exists, so the drawables
            // are set again after each reattach.
            if (Control != null)
            {
                Control.ThumbDrawable = ContextCompat.GetDrawable(_mContext, Resource.Drawable.custom_thumb);
                Control.TrackDrawable = ContextCompat.GetDrawable(_mContext, Resource.Drawable.custom_track);
            }
        }
    }
}
