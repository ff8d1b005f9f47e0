/*
 * Keeps the screen on at full brightness with one shared static wake lock, taken through the
 * current Activity's PowerManager; releasing does nothing if no lock was acquired.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms;

namespace vCloud.Android.Utilities
{
    public class PowerControl
    {

        private static PowerManager.WakeLock _wakeLock;

        public static void AcquireWakeLock()
        {
            if (Forms.Context is Activity activity)
            {
                var mPowerManager =
                    (PowerManager)activity.GetSystemService(Context.PowerService);
                // "PDA" is only the lock's tag.
                _wakeLock = mPowerManager.NewWakeLock(WakeLockFlags.ScreenBright, "PDA");
                _wakeLock.Acquire();

            }
        }

        public static void ReleaseWakeLock()
        {
            _wakeLock?.Release();
        }
    }
}
