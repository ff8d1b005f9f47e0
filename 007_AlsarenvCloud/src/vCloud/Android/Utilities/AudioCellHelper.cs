/*
 * Computes the pixel width of an audio-message cell from its duration, as a share of the screen
 * width that the static constructor's window manager reports.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Util;

namespace vCloud.Android.Utilities;

class AudioCellHelper
{
    private const int SecondsPerMinute = 60;
    private const float MinWidthPercent = 0.15f;
    private const float MaxWidthPercent = 0.6f;
    private static readonly IWindowManager WindowManager;

    static AudioCellHelper()
    {
        WindowManager =
            ((Context) Xamarin.Forms.Forms.Context.ApplicationContext).GetSystemService(Context.WindowService)
            .JavaCast<IWindowManager>();
    }

    public static int GetWidth(int durationInSeconds)
    {
        var displayMetrics = GetDeviceDisplayMetrics();

        float minWidth = displayMetrics.WidthPixels * MinWidthPercent;
        // When the screen is wider than tall, maxWidth collapses to minWidth, so every duration
        // gets 15% of the width.
        float maxWidth = displayMetrics.WidthPixels > displayMetrics.HeightPixels
            ? minWidth
            : displayMetrics.WidthPixels * MaxWidthPercent;
        // The width grows linearly from minWidth at 0 s to maxWidth at 60 s; at 1080 px wide in
        // portrait, 30 s gives 162 + (648 − 162) / 60 × 30 = 405.
        return (int) (minWidth + (maxWidth - minWidth) / SecondsPerMinute * durationInSeconds);
    }

    private static DisplayMetrics GetDeviceDisplayMetrics()
    {
        var displayMetrics = new DisplayMetrics();
        WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
        return displayMetrics;
    }
}
