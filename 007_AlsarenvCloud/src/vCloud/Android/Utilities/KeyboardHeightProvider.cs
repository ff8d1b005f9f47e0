/*
 * Measures the soft keyboard's height with a zero-width, full-height popup window that resizes for
 * input. When the keyboard shows, the popup's visible frame shrinks. Each global layout of the
 * popup then compares the screen height with the frame's bottom, adjusted for a top display cutout
 * and a hidden status bar. The result and the current orientation go to the observer, and heights
 * under 100 px are sent as 0. Start shows the popup; Close stops listening, drops the observer and
 * dismisses it.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using static Android.Views.ViewTreeObserver;
using Orientation = Android.Content.Res.Orientation;

namespace vCloud.Android.Utilities
{
    /// <summary>
    /// Keyboard height provider
    /// </summary>
    public class KeyboardHeightProvider : PopupWindow
    {
        #region Fields

        private IKeyboardHeightObserver _observer;
        /// <summary>
        /// Last non-zero height seen in each orientation; each one is sent to the observer as soon
        /// as it is stored.
        /// </summary>
        private int _keyBoardLandscapeHeight;
        private int _keyBoardPortraitHeight;
        private View _popupView;
        private View _rootView;
        private View _deorView;
        private MainActivity _activity;
        private CustomGlobalLayoutListener _globalLayoutListener;
        #endregion

        #region Ctor
        public KeyboardHeightProvider(MainActivity activity) : base (activity) {
            _activity = activity;
            global::Android.Views.LayoutInflater layoutInflater = (global::Android.Views.LayoutInflater)_activity.GetSystemService(global::Android.Content.Context.LayoutInflaterService);
            _popupView = layoutInflater.Inflate(Resource.Layout.PopupLayout, null, false);
            ContentView = _popupView;
            // AdjustResize is what makes the popup's visible frame end above the keyboard, and the
            // measurement depends on it.
            SoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysVisible;
            InputMethodMode = InputMethod.Needed;
            _deorView = _activity.Window.DecorView;
            _rootView = _activity.Window.DecorView.RootView;
            // Zero width keeps the popup out of sight while its full height still spans the area
            // the keyboard covers.
            Width = 0;
            Height = WindowManagerLayoutParams.MatchParent;
            // Kept in a field so that Close can remove this same listener instance.
            _globalLayoutListener = new CustomGlobalLayoutListener(LayoutChanged);
            _popupView.ViewTreeObserver.AddOnGlobalLayoutListener(_globalLayoutListener);
        }

        #endregion

        #region Utility Methods
        private void LayoutChanged() {
            if (_popupView != null) {
                HandleOnGlobalLayout();
            }
        }
        private void HandleOnGlobalLayout() {
            Point screenSize = new Point();
            _activity.WindowManager.DefaultDisplay.GetSize(screenSize);

            Rect rect = new Rect();
            _popupView.GetWindowVisibleDisplayFrame(rect);

            var orient = GetScreenOrientation();
            // Example: a screen height of 2200, no cutout and a frame bottom of 1400 give 800. If
            // the status bar is hidden, its height is added, so a 63 px bar gives 863.
            int keyboardHeight = screenSize.Y + GetTopCCutOutHeight() - (rect.Bottom);
            
            if (!_activity.IsStatusBarVisible) {
                keyboardHeight += GetStatusBarHeight();
            }

            // Differences under 100 px count as no keyboard, so small layout offsets are not
            // reported as a keyboard.
            if (keyboardHeight < 100)
                keyboardHeight = 0;

            if (keyboardHeight == 0) {
                NotifyKeyBoardHeightChanged(0, orient);
            }
            else if (orient == Orientation.Portrait) {
                _keyBoardPortraitHeight = keyboardHeight;
                NotifyKeyBoardHeightChanged(_keyBoardPortraitHeight, orient);
            }
            else {
                _keyBoardLandscapeHeight = keyboardHeight;
                NotifyKeyBoardHeightChanged(_keyBoardLandscapeHeight, orient);
            }
        }

        /// <summary>
        /// Adds up the heights of cutout rectangles that start at the top edge. The cutout only
        /// exists from Android P, so on M to O this reads the insets but returns 0.
        /// </summary>
        private int GetTopCCutOutHeight()
        {
            if (_deorView == null)
                return 0;
            int cutout = 0;
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                var windowInsets = _deorView.RootWindowInsets;
                if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
                {
                    var cutoutDpl = windowInsets.DisplayCutout;
                    if (cutoutDpl != null)
                    {
                        var rects = cutoutDpl.BoundingRects;
                        foreach (var rect in rects)
                        {
                            if (rect.Top == 0)
                            {
                                cutout += rect.Bottom - rect.Top;
                            }
                        }
                    }
                }
            }
            return cutout;
        }

        private int GetStatusBarHeight()
        {
            int result = 0;
            // Looks up the system's status-bar dimension by name; if it is not found, the id is 0
            // and the height is 0.
            int resourceId = _activity.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = _activity.Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// start listening keyboard size change
        /// </summary>
        public void Start()
        {
            // The IsShowing guard keeps repeated Start calls from showing the popup twice.
            if (!IsShowing)
            {
                SetBackgroundDrawable(new global::Android.Graphics.Drawables.ColorDrawable(Color.Blue));
                ShowAtLocation(_rootView, GravityFlags.NoGravity, 0, 0);
            }
        }

        /// <summary>
        /// stop listening
        /// </summary>
        public void Close()
        {
            // After this, layout changes no longer reach HandleOnGlobalLayout, and nothing is
            // notified.
            _popupView.ViewTreeObserver.RemoveOnGlobalLayoutListener(_globalLayoutListener);
            _observer = null;
            Dismiss();
        }

        public void SetKeyboardHeightObserver(IKeyboardHeightObserver observer)
        {
            _observer = observer;
        }
        #endregion

        #region Private Methods

        private Orientation GetScreenOrientation()
        {
            return _activity.Resources.Configuration.Orientation;
        }

        private void NotifyKeyBoardHeightChanged(int height, Orientation orientation)
        {
            _observer?.OnKeyboardHeightChanged(height, orientation);
        }

        #endregion
    }

    /// <summary>
    /// Adapts the Java global-layout callback to a .NET Action so that the provider can pass a
    /// private method.
    /// </summary>
    public class CustomGlobalLayoutListener : Java.Lang.Object, IOnGlobalLayoutListener
    {
        private readonly Action _layoutChangeAction;

        public CustomGlobalLayoutListener(Action action)
        {
            _layoutChangeAction = action;
        }
        public void OnGlobalLayout()
        {
            _layoutChangeAction?.Invoke();
        }
    }
}
