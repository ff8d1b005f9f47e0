/*
 * Android renderer for SfCardLayout that turns raw touches into horizontal swipe and tap calls on
 * the layout element. OnTouchEvent first feeds every event to a GestureDetector, whose confirmed
 * single tap reports the tap position in density-independent units. It then tracks the swipe
 * itself: Down records the start X, the visible card index and the child count; Move measures
 * speed and distance and forwards OnTouchMove while the swipe may continue; Up or Cancel forwards
 * OnTouchEnded with a fling flag. OnElementChanged has to set the layout, density and direction
 * before touches are handled, and a SwipeDirection property change refreshes the direction.
 */
using Syncfusion.XForms.Cards;
using Android.Content;
using Xamarin.Forms.Platform.Android;
using Android.Views;
using Syncfusion.XForms.Android.Cards;
using Android.Runtime;
using Android.Graphics;
using Android.Views.Animations;
using Android.Widget;
using System;
using AView = Android.Views.View;
using System.ComponentModel;
using Android.Support.V4.View;
using Android.OS;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SfCardLayout), typeof(SfCardLayoutRenderer))]
namespace Syncfusion.XForms.Android.Cards
{
    public class SfCardLayoutRenderer : ViewRenderer<SfCardLayout, AView>, GestureDetector.IOnGestureListener, GestureDetector.IOnDoubleTapListener
    {
        #region Variables
        /// <summary>
        /// The raw screen X at Down. It is reset to 0 on Up or Cancel.
        /// </summary>
        float touchDownX;
        bool isSwipedRight;
        SfCardLayout cardLayout;
        float density;
        /// <summary>
        /// Horizontal speed in pixels per second, taken from the latest Move. Up compares its
        /// absolute value with 400.
        /// </summary>
        float velocityOfX;
        /// <summary>
        /// Taken at Down so that one gesture uses a single index and count even if the layout
        /// changes during the drag.
        /// </summary>
        int visibleCardIndex;
        int cardsCount;
        /// <summary>
        /// True when the layout swipes to the right. It decides whether a rightward drag counts as
        /// the configured direction.
        /// </summary>
        bool isRightDirection;
        /// <summary>
        /// Obtained on the first Down, then reused and cleared on each later Down.
        /// </summary>
        VelocityTracker velocityTracker;
        GestureDetector gestureDetector;
        #endregion

        #region Constructor
        public SfCardLayoutRenderer(Context context) : base(context)
        {
            // The renderer implements both listener interfaces, so the detector can report
            // confirmed single taps back to it.
            gestureDetector = new GestureDetector(Context, this);
        }
        #endregion

        #region Methods
        [System.Security.SecuritySafeCritical]
        public override bool OnTouchEvent(MotionEvent e)
        {
            base.OnTouchEvent(e);
            gestureDetector.OnTouchEvent(e);
            if (cardLayout != null)
            {
                MotionEventActions action = e.Action;
                switch(action)
                {
                    case MotionEventActions.Down:
                        if (velocityTracker == null)
                        {
                            velocityTracker = VelocityTracker.Obtain();
                        }
                        else
                        {
                            velocityTracker.Clear();
                        }
                        touchDownX = e.RawX;
                        visibleCardIndex = cardLayout.VisibleCardIndex;
                        cardsCount = cardLayout.Children.Count;
                        velocityTracker.AddMovement(e);
                        break;
                    case MotionEventActions.Move:
                        velocityTracker.AddMovement(e);
                        // A unit of 1000 milliseconds makes GetXVelocity return pixels per second.
                        velocityTracker.ComputeCurrentVelocity(1000);
                        int pointerId = e.GetPointerId(e.ActionIndex);
                        velocityOfX = velocityTracker.GetXVelocity(pointerId);
                        // On API level 25 or lower, the velocity is read again through
                        // VelocityTrackerCompat and replaces the first value.
                        if(int.Parse(Build.VERSION.Sdk)<=25)
                        {
                            velocityOfX = VelocityTrackerCompat.GetXVelocity(velocityTracker, pointerId);
                        }
                        // Converts to density-independent units: 300 pixels at density 3 gives
                        // 100.
                        float xDiff = (e.RawX - touchDownX) / density;
                        isSwipedRight = touchDownX < e.RawX;
                        // True when the drag goes in the configured swipe direction.
                        var isFromMouse = isRightDirection ? isSwipedRight : !isSwipedRight;
                        // The drag is handled once it exceeds 1 unit, except when it goes the
                        // configured way while the index is below zero, or against it at the last
                        // card. With 5 cards and index 4, a drag against the direction is not
                        // handled.
                        var notNeedAnimation = (System.Math.Abs(xDiff) > 1) && !((isFromMouse && visibleCardIndex < 0) || (!isFromMouse && visibleCardIndex == (cardsCount - 1)));
                        // The same flag either stops ancestors from intercepting or lets them take
                        // the touch when the layout does not move.
                        Parent?.RequestDisallowInterceptTouchEvent(notNeedAnimation);
                        if (notNeedAnimation)
                        {
                            cardLayout.OnTouchMove(xDiff, isSwipedRight);
                        }
                        break;
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        float diffX = (e.RawX - touchDownX) / density;
                        // Any nonzero distance ends the swipe. It counts as a fling when the last
                        // measured speed is at least 400 pixels per second.
                        if (System.Math.Abs(diffX) > 0)
                        {
                            cardLayout.OnTouchEnded(diffX, isSwipedRight, System.Math.Abs(velocityOfX) >= 400);
                        }
                        touchDownX = 0;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// The detector callbacks below only consume events; of them, only a confirmed single tap
        /// acts on the layout.
        /// </summary>
        public bool OnDown(MotionEvent e)
        {
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {
            
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
            
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }

        public bool OnDoubleTap(MotionEvent e)
        {
            return true;
        }

        public bool OnDoubleTapEvent(MotionEvent e)
        {
            return true;
        }

        public bool OnSingleTapConfirmed(MotionEvent e)
        {
            // GetX and GetY are relative to this view and are divided by density, so the layout
            // receives density-independent coordinates.
            cardLayout.OnTapped(e.GetX() / density, e.GetY() / density);
            return true;
        }

        [System.Security.SecuritySafeCritical]
        protected override void OnElementChanged(ElementChangedEventArgs<SfCardLayout> e)
        {
            base.OnElementChanged(e);
            // The old element is dropped first, so a later null NewElement leaves no layout and
            // touches are ignored.
            if (e.OldElement != null)
            {
                cardLayout = null;
            }
            if (e.NewElement != null)
            {
                cardLayout = e.NewElement;
                visibleCardIndex = cardLayout.VisibleCardIndex;
                isRightDirection = cardLayout.SwipeDirection == CardSwipeDirection.Right;
                // Read once per element; the Move and Up handlers divide by this value.
                density = Resources.DisplayMetrics.Density;
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if(cardLayout!=null)
            {
                // Only SwipeDirection changes are tracked; other properties are left to the base
                // renderer.
                if(e.PropertyName=="SwipeDirection")
                {
                    isRightDirection = cardLayout.SwipeDirection == CardSwipeDirection.Right;
                }
            }
        }
        #endregion
    }
}
