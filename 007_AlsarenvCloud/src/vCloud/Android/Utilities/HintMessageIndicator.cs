/*
 * Shows a translated message as a short Android toast and cancels any toast this instance showed
 * earlier, so only one is visible at a time. A null or empty message just clears the current
 * toast.
 */
using Android.App;
using Android.Widget;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Utilities;

namespace vCloud.Android.Utilities
{
    internal class HintMessageIndicator : IHintMessageIndicator
    {
        private Toast _currentToast;

        public void Show(string message)
        {
            _currentToast?.Cancel();
            _currentToast = null;
            if (!string.IsNullOrEmpty(message))
            {
                _currentToast = Toast.MakeText(Application.Context, TranslateHelper.Translate(message), ToastLength.Short);
                _currentToast.Show();
            }
        }
    }
}
