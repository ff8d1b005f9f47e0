/*
 * Android implementation of the app's progress HUD: shows loading overlays, errors and toasts over
 * the current Forms.Context activity. Two separate mechanisms back it: the parameterless
 * ShowMessage builds its own spinning SolratroCustomProgressDialog and keeps it in a field, while
 * the other methods go through the shared AndHUD and CustomAndHUD singletons. Dismiss closes all
 * three, so callers can dismiss without tracking which kind of indicator they opened.
 */
using Xamarin.Forms;
using vCloud.Utils.Dependencies;
using vCloud.Droid.Dependencies;
using System;
using Android.App;
using vCloud.Droid;
using vCloud.Droid.CustomRenderer;
using AndroidHUD;

namespace vCloud.Droid.Dependencies
{
    public class ProgressHUDAndroid : IProgressHUD
    {
        /// <summary>
        /// Most recent custom dialog; each ShowMessage() call replaces it, and Dismiss closes it
        /// but leaves the reference in place.
        /// </summary>
        SolratroCustomProgressDialog _dialog;
        public void ShowMessage()
        {
            // Close any earlier dialog first so two spinners never stack and the old one is not
            // left on screen unreachable.
            if (_dialog != null)
                _dialog.Dismiss();

            _dialog = new SolratroCustomProgressDialog(Forms.Context as Activity, 3);
            // Not cancelable by back button or outside touch, so only Dismiss() removes it.
            _dialog.SetCancelable(false);
            _dialog.Show();
        }

        public void ShowCancellableMessage(string message, string cancellationMessage, uint cancellationMessageDelay, string cancelButtonLabel, Action cancellingCallBackMethod)
        {
            CustomAndHUD.Shared.ShowCancellableLoading(Forms.Context as Activity, message, cancellationMessage, cancellationMessageDelay, cancelButtonLabel, cancellingCallBackMethod);
        }

        public void ShowMessage(string message)
        {
            AndHUD.Shared.Show(Forms.Context as Activity, message, maskType: MaskType.Black);
        }

        public void ErrorMessage(string message)
        {
            AndHUD.Shared.ShowError(Forms.Context as Activity, message, maskType: MaskType.Black);
        }

        public void Dismiss()
        {
            // Dismisses every indicator kind at once; dismissing one that is not showing is
            // harmless here because callers always reach all three.
            CustomAndHUD.Shared.Dismiss(null);
            AndHUD.Shared.Dismiss();
            if (_dialog != null)
                _dialog.Dismiss();
        }

        public void ShowMessageClearType()
        {
            AndHUD.Shared.Show(Forms.Context as Activity, null, maskType: MaskType.Clear);
        }

        public void ShowMessageClearType(string message)
        {
            AndHUD.Shared.Show(Forms.Context as Activity, message, maskType: MaskType.Clear);
        }

        public void ToastMessage()
        {
            AndHUD.Shared.ShowToast(Forms.Context as Activity, null, maskType: MaskType.Clear);
        }

        public void ToastMessage(string message)
        {
            // Only this overload sets a timeout, of 4 seconds; the parameterless toast uses
            // AndHUD's default.
            AndHUD.Shared.ShowToast(Forms.Context as Activity, message, maskType: MaskType.Clear, timeout: TimeSpan.FromSeconds(4));
        }
    }
}
