/*
 * Android renderer for a single SfCardView. It draws the card through the border renderer with
 * fixed 10-unit shadow sizes and handles swipe-to-dismiss itself when no card layout contains the
 * card. OnElementChanged keeps the card and the screen density, and OnTouchEvent passes events to
 * HandleTouchForCardView and consumes them only when swipe-to-dismiss is on and the card is not
 * inside a layout. Each Move reports the drag distance to the card's Swipe with both flags false,
 * and Up or Cancel reports the final distance with the end flag set and a fling flag for speeds of
 * at least 400 pixels per second.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Syncfusion.XForms.Cards;
using Android.Views.Animations;
using Xamarin.Forms.Platform.Android;
using Android.OS;
using Android.Support.V4.View;
using Syncfusion.XForms.Android.Cards;
using Syncfusion.XForms.Android.Border;
using Camera = Android.Graphics.Camera;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SfCardView), typeof(SfCardViewRenderer))]
namespace Syncfusion.XForms.Android.Cards
{
    public class SfCardViewRenderer : SfBorderRenderer
    {
        #region Variables
        float touchDownX = 0;
        bool isSwipedRight;
        SfCardView cardView;
        float density;
        float velocityOfX;
        VelocityTracker velocityTracker;
        #endregion

        #region Constructor
        public SfCardViewRenderer(Context context) : base(context)
        {
            ShadowOffset = 10f;
            ShadowX = 0f;
            ShadowY = 0f;
            TopShadowHeight = 10f;
            LeftShadowWidth = 10f;
            RightShadowWidth = 10f;
            BottomShadowHeight = 10f;
        }
        #endregion

        #region Methods
        [System.Security.SecuritySafeCritical]
        public override bool OnTouchEvent(MotionEvent e)
        {
            base.OnTouchEvent(e);
            // In every other case it returns false, so the touch is not consumed here and can
            // reach a parent such as the layout renderer.
            if (cardView != null && cardView.CardLayout == null && cardView.SwipeToDismiss)
            {
                HandleTouchForCardView(e);
                return true;
            }
            return false;
        }

        [System.Security.SecuritySafeCritical]
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);
            if(e.NewElement is SfCardView)
            {
                this.cardView = e.NewElement as SfCardView;
                density = Resources.DisplayMetrics.Density;
            }
        }

        private void HandleTouchForCardView(MotionEvent e)
        {
            MotionEventActions action = e.Action;
            switch (action)
            {
                case MotionEventActions.Down:
                    // Down does not add its event to the tracker, so velocity comes from Move
                    // events only.
                    touchDownX = e.RawX;
                    if (velocityTracker == null)
                    {
                        velocityTracker = VelocityTracker.Obtain();
                    }
                    else
                    {
                        velocityTracker.Clear();
                    }
                    break;
                case MotionEventActions.Move:
                    velocityTracker.AddMovement(e);
                    velocityTracker.ComputeCurrentVelocity(1000);
                    int pointerId = e.GetPointerId(e.ActionIndex);
                    velocityOfX = velocityTracker.GetXVelocity(pointerId);
                    if(int.Parse(Build.VERSION.Sdk)<=25)
                    {
                        velocityOfX = VelocityTrackerCompat.GetXVelocity(velocityTracker, pointerId);
                    }
                    float rawX = e.RawX;
                    isSwipedRight = touchDownX < rawX;
                    // In density-independent units: a drag of 20 pixels at density 2 gives 10.
                    float diffX = (rawX - touchDownX) / density;
                    // Beyond 5 units, ancestors stop intercepting. Smaller moves still reach
                    // Swipe, but a parent may take the touch away.
                    if(System.Math.Abs(diffX)>5)
                    {
                        this.Parent.RequestDisallowInterceptTouchEvent(true);
                    }
                    // Called on every Move, even below the 5-unit threshold, so the card follows
                    // the finger from the first move.
                    cardView.Swipe(diffX, false, false, isSwipedRight);
                    break;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    // The final call passes true where Move passes false, plus the fling flag and
                    // the last drag direction.
                    cardView.Swipe((e.RawX - touchDownX) / density, true, System.Math.Abs(velocityOfX) >= 400, isSwipedRight);
                    // Reset so that a later gesture with no Move does not reuse this speed.
                    velocityOfX = 0;
                    break;
            }
        }
        #endregion
    }
}
