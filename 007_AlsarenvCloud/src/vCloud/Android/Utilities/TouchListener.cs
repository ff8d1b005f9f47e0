/*
 * Stops parent views from intercepting a touch sequence on the view, and lets go again when the
 * gesture ends. Returning false leaves the event to the view's own handling.
 */
using Android.Views;

namespace vCloud.Android.Utilities
{
    public class TouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        public bool OnTouch(View v, MotionEvent e)
        {
            v.Parent?.RequestDisallowInterceptTouchEvent(true);
            if ((e.Action & MotionEventActions.Up) != 0 && (e.ActionMasked & MotionEventActions.Up) != 0)
            {
                v.Parent?.RequestDisallowInterceptTouchEvent(false);
            }
            return false;
        }
    }
}
