// Stand-ins for the Droid head's device services (007_AlsarenvCloud/src/vCloud/Droid/Dependencies): this machine has
// no progress dialog, analytics, other apps, camera or push topics; each does what the device's would, in text.
using System;
using System.IO;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Interfaces;
using Xamarin.Forms;

namespace Stubs.Host.VCloud
{
    /// <summary>The progress dialog: a "please wait" line on the text screen while shown.</summary>
    public class ProgressHud : IProgressHUD
    {
        public void ShowMessage() => ShowMessage("…");
        public void ShowMessage(string message) => TextScreen.Status = "please wait " + message;
        public void ShowCancellableMessage(string message = null, string cancellationMessage = null, uint cancellationMessageDelay = 20000,
            string cancelButtonLabel = null, Action cancellingCallBackMethod = null) => ShowMessage(message ?? "…");
        public void ShowMessageClearType() => ShowMessage();
        public void ShowMessageClearType(string message) => ShowMessage(message);
        public void ToastMessage() { }
        public void ToastMessage(string message) => Console.WriteLine("(toast: " + message + ")");
        public void ErrorMessage(string message) => Console.WriteLine("(error: " + message + ")");
        public void Dismiss() => TextScreen.Status = null;
    }

    public class DeviceInfo : IDeviceInfo
    {
        readonly string log;
        public DeviceInfo(string log) => this.log = log;
        public Size DisplaySize() => new Size(360, 640);
        public void Quit() => Device.PlatformServices.QuitApplication();
        public void LockOrientation(DeviceOrientations orientation) => CrossDeviceOrientation.Current.CurrentOrientation = orientation;
        public void UnlockOrientation() { }
        public void RestoreOrientation() => CrossDeviceOrientation.Current.CurrentOrientation = UserOrientation();
        public int NavbarHeight() => 48;
        public void Log(string message) => File.AppendAllText(log, DateTime.Now.ToString("s") + " " + message + "\n");
        public DeviceOrientations UserOrientation() => DeviceOrientations.Portrait;
        public string GetDeviceIPAddress() => "127.0.0.1";
    }

    /// <summary>Analytics: events go to the log file.</summary>
    public class Analytics : IGAService
    {
        readonly DeviceInfo log;
        public Analytics(string log) => this.log = new DeviceInfo(log);
        public void Track_App_Page(string PageNameToTrack) => log.Log("GA page " + PageNameToTrack);
        public void Track_App_Event(string GAEventCategory, string EventToTrack) => log.Log("GA event " + GAEventCategory + " " + EventToTrack);
        public void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException) => log.Log("GA exception " + ExceptionMessageToTrack);
        public void Track_App_Dimension(uint dimension, string value) => log.Log("GA dimension " + dimension + " " + value);
    }

    public class AppPackageInfo : IAppPackageInfo
    {
        public string GetAppVersion() => typeof(vCloud.App).Assembly.GetName().Version.ToString(3);
        public int GetVersionCode() => typeof(vCloud.App).Assembly.GetName().Version.Major;
    }

    /// <summary>Other apps on the phone: this machine has none, so the screen says what would open.</summary>
    public class ActivityStarter : IActivityStarter
    {
        public void StartExternalApp(string packageName, string scheme, string playStoreUrl) => Console.WriteLine("(the phone opens app " + packageName + " " + scheme + ")");
        public void StartActivity(string packageName, string bridgeUrl) => Console.WriteLine("(the phone opens app " + packageName + " at " + bridgeUrl + ")");
        public void StartZoomClient(string packageName, string data) => Console.WriteLine("(the phone opens app " + packageName + " at " + data + ")");
    }

    /// <summary>The stand-in camera holds nothing to release.</summary>
    public class CameraUtil : ICameraUtil
    {
        public void TryReleaseCamera() { }
    }

    /// <summary>This machine has no push service, so there are no topics to leave.</summary>
    public class NotificationTopics : IUnsubscribeFromNotificationTopics
    {
        public void UnsubscribeAll() { }
        public void UnsubscribeFromTopic(string topic) { }
    }
}
