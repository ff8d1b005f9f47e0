/*
 * Controls the soft keyboard through the current Forms context, which must be an Activity for any
 * call to act. It hides or shows the keyboard for the focused view, maps the shared soft-input
 * modes onto the window, and relays keyboard height changes to subscribers as an event.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Xamarin.Forms;

namespace vCloud.Android.Utilities
{
    class KeyboardHelper : IKeyboardHelper
    {
        public event System.EventHandler<double> KeyBoardHeightChanged;
        public void HideKeyboard()
        {
            if (Forms.Context is Activity activity)
            {
                var imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                // Without a focused view there is no window token to target, so the call does
                // nothing.
                if (activity.CurrentFocus == null)
                {
                    return;
                }

                imm.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
        }


        public void ShowKeyboard()
        {
            if (Forms.Context is Activity activity)
            {
                var imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
                if (activity.CurrentFocus == null)
                {
                    return;
                }

                // Forced asks for the keyboard to stay up until it is hidden explicitly.
                imm.ShowSoftInput(activity.CurrentFocus, ShowFlags.Forced);
            }
        }

        public void SetInputMode(SoftInputMode mode)
        {
            if (Forms.Context is Activity activity)
            {
                switch (mode)
                {
                    case SoftInputMode.AdjustPan:
                        activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
                        break;
                    case SoftInputMode.AdjustUnspecified:
                        // AdjustUnspecified maps to AdjustNothing, so the window neither pans nor
                        // resizes; other mode values leave the window unchanged.
                        activity.Window.SetSoftInputMode(SoftInput.AdjustNothing);
                        break;
                    case SoftInputMode.AdjustResize:
                        activity.Window.SetSoftInputMode(SoftInput.AdjustResize);
                        break;
                }
            }
        }

        /// <summary>
        /// The event is raised only through this method.
        /// </summary>
        public void NotifyKeyBoardHeightChanged(double keyboardHeight)
        {
            KeyBoardHeightChanged?.Invoke(this, keyboardHeight);
        }
    }
}
