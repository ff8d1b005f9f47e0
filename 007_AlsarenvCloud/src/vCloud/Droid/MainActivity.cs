/*
 * Hosts the Android entry activity of a Xamarin.Forms app built around a web view. OnCreate sets
 * up Firebase, Forms, analytics and the barcode scanner, loads the app, and then reads
 * notification extras and any deep-link query. It also starts a registration service when Play
 * Services is present, listens for finished downloads and creates a notification channel. Later
 * deep links reach OnNewIntent, which passes a parsed QR code id to the web view. Back presses
 * walk the web history before asking to quit, web downloads go to DownloadManager with the session
 * cookie, and OnDestroy clears the tokens and ends the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Firebase;
using Java.Lang;
using Plugin.CurrentActivity;
using Plugin.DeviceInfo;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZXing.Mobile;
using ZXing.Net.Mobile.Android;
using ZXing.Net.Mobile.Forms.Android;
using vCloud.Droid.Dependencies.GAServiceAndroid;
using vCloud.Utils;
using vCloud.Utils.Results;
using vCloud.Utils.Services;
using vCloud.Droid.Dependencies.PushNotification;
using vCloud.Utils.Dependencies;
using vCloud.Pages;

namespace vCloud.Droid
{
    public static class ObjectTypeHelper
    {
        /// <summary>
        /// Reads a public "Instance" property on the object's runtime type by reflection and
        /// returns its value as T. It returns null when there is no such property or the value is
        /// not a T, and it throws if obj is null because GetType is called on it.
        /// </summary>
        public static T Cast<T>(this Java.Lang.Object obj) where T : class
        {
            var propertyInfo = obj.GetType().GetProperty("Instance");
            return propertyInfo == null ? null : propertyInfo.GetValue(obj, null) as T;
        }
    }

    /// <summary>
    /// Opens the activity for view intents with the vcloudscheme scheme, including from browsers.
    /// SingleTask means a later link reuses the running instance and arrives through OnNewIntent,
    /// not OnCreate. Because the activity handles orientation and screen-size changes itself, a
    /// rotation does not recreate it or reset the web view.
    /// </summary>
    [IntentFilter(new[] { Intent.ActionView },
        DataScheme = "vcloudscheme",
        DataPathPrefix = "/",
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        AutoVerify = true)]
    [Activity(Label = "Quaneto VCloud", Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.FullUser, Theme = "@style/MainTheme",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        AlwaysRetainTaskState = true, LaunchMode = Android.Content.PM.LaunchMode.SingleTask, MainLauncher = false)]
    public class MainActivity : FormsAppCompatActivity, IDownloadListener

    {
        static int FILECHOOSER_RESULTCODE = 1;
        const string TAG = "MainActivity";

        public CustomWebKitWebView MainWebView { get; set; }

        IValueCallback mUploadMessage;

        CustomBoradcastReceiver customBoradcastReceiver;

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Every activity result goes to the web view whatever its request code, so the web
            // view decides which results it consumes.
            MainWebView.OnActivityResult(requestCode, (int)resultCode, data);
        }
        protected override void OnCreate(Bundle bundle)
        {
            // These layouts must be set before base.OnCreate, because the Forms base activity
            // inflates them there.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            VCloudPackageInfo.PackageName = Application.PackageName;

            FirebaseApp.InitializeApp(this);

            // The current activity is registered before Forms and the plugins initialize, since
            // they may look it up.
            CrossCurrentActivity.Current.Activity = this;

            Xamarin.Forms.Forms.Init(this, bundle);
            GAService gService = GAService.GetGASInstance();
            gService.Initialize_NativeGAS(this);

            MobileBarcodeScanner.Initialize(Application); // Scanner

            Platform.Init();

            // LoadApplication runs only after every platform service above is initialized.
            LoadApplication(new App());

            // Each extra is null when the launch did not come from a notification that set it.
            string message = Intent.GetStringExtra("notification_message");
            string notificationType = Intent.GetStringExtra("notification_notificationType");
            string resourceId = Intent.GetStringExtra("notification_resourceId");
            string userId = Intent.GetStringExtra("notification_userId");
            string link = Intent.GetStringExtra("notification_link");

            // The reset is queued on the main thread, so it runs after OnCreate returns.
            Device.BeginInvokeOnMainThread(() => VCloudHelper.Instance.HasSiteLoaded = false);

            // Only the message decides whether the notification is shown. The other extras are
            // passed on even when they are null.
            if (message != null)
            {
                Android.Util.Log.Debug("lanvaTo", message);
                Device.BeginInvokeOnMainThread(() => Session.Client.ShowNotificationMessage("lanvaTo", message, notificationType, resourceId, link, userId));
            }

            GasConnect.Track_App_Event("firstCat", "mainpage.xaml");

            if (Intent.Extras != null)
            {
                // GetString yields null for extras that are not strings, so those keys are logged
                // with an empty value.
                foreach (var key in Intent.Extras.KeySet())
                {
                    var value = Intent.Extras.GetString(key);
                    Android.Util.Log.Debug(TAG, "Key: {0} Value: {1}", key, value);
                }
            }

            if (IsPlayServicesAvailable())
            {
                var intentService = new RegistrationIntentService();
                var intent1 = new Intent(this, typeof(RegistrationIntentService));
                this.StartService(intent1);
            }

            // The receiver gets DownloadManager's completion broadcasts, which includes downloads
            // queued by OnDownloadStart.
            customBoradcastReceiver = new CustomBoradcastReceiver();
            RegisterReceiver(customBoradcastReceiver, new IntentFilter(DownloadManager.ActionDownloadComplete));

            // The null-conditionals make a launch without data give null. Any query containing
            // "qrcode" anywhere is handed to the parser as a raw string.
            var dict = Intent?.Data?.QueryParameterNames;

            if (dict != null && dict.Any() && Intent.Data.Query.Contains("qrcode"))
            {
                QRCodeData.Instance.Parse(Intent.Data.Query);
            }

            this.SetupNotificationChannels();
        }

        private Android.App.NotificationManager manager;

        // Fetches the system NotificationManager on first use and caches it for later calls.
        private Android.App.NotificationManager Manager
        {
            get
            {
                if (manager == null)
                {
                    manager = (Android.App.NotificationManager)GetSystemService(
                        Android.Content.Context.NotificationService);
                }
                return manager;
            }
        }

        public void SetupNotificationChannels()
        {
            // Channels exist only from Android 8, so older versions skip this. Creating the
            // "default" channel again on each launch does not add a second one.
            if (Plugin.DeviceInfo.CrossDeviceInfo.Current.VersionNumber.Major >= 8)
            {
                NotificationChannel channel = new NotificationChannel(
                    "default", "default", Android.App.NotificationImportance.Default)
                {
                    LightColor = Android.Graphics.Color.Green,
                    LockscreenVisibility = NotificationVisibility.Public,
                };

                this.Manager.CreateNotificationChannel(channel);
            }
        }


        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Results go to both permission plugins so that a pending request made through either
            // one completes.
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public bool IsPlayServicesAvailable()
        {
            // Returns true only for Success. Every other code is logged, with a readable reason
            // when the user can resolve it.
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                if (Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    System.Console.WriteLine("GoogleApiAvailability error: " + Android.Gms.Common.GoogleApiAvailability.Instance.GetErrorString(resultCode));
                else
                    System.Console.WriteLine("This device is not supported");
                return false;
            }
            else
            {
                System.Console.WriteLine("Google Play Services is available.");
                return true;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // A resumed activity with no data URI has no deep link to handle.
            if (intent.Data == null)
                return;

            if (intent.Data.Query != null && intent.Data.Query.Contains("qrcode"))
            {
                QRCodeData.Instance.Parse(intent.Data.Query);

                // The id is pushed to the live web view only when parsing produced one. OnCreate
                // only parses, because the web view does not exist yet at that point.
                if (!string.IsNullOrEmpty(QRCodeData.Instance.Id))
                {
                    Device.BeginInvokeOnMainThread(() => VCloudHelper.Instance.MainWebView.QRCode = QRCodeData.Instance.Id);
                }
            }
        }


        protected override void OnDestroy()
        {
            try
            {
                // Loading a blank page and pausing the timers stops page scripts before the view
                // is dropped. Any failure is swallowed so the rest of the teardown still runs.
                if (MainWebView != null)
                {
                    MainWebView.LoadUrl("about:blank");
                    MainWebView.PauseTimers();
                    MainWebView.RemoveAllViews();
                    MainWebView.DestroyDrawingCache();
                    MainWebView = null;
                }
            }
            catch (System.Exception)
            {
            }

            FinishAffinity();
            try
            {
                FinishAndRemoveTask();
            }
            catch (System.Exception)
            {

            }

            // The tokens are cleared before the process is killed, so nothing in memory keeps the
            // session.
            Session.AccessToken = null;
            Global.Token = null;

            base.OnDestroy();

            // Killing the process makes the next launch start with fresh static state.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        public void OnXWalkInitCancelled()
        {
        }
        protected override void OnStop()
        {
            try
            {
                if (MainWebView != null)
                {
                    // Passing true also deletes the disk cache, not only the in-memory cache.
                    MainWebView.ClearCache(true);
                }
            }
            catch (System.Exception)
            {
            }

            base.OnStop();
        }
        public void OnXWalkInitCompleted()
        {
        }
        protected override void OnPause()
        {
            // Any open QR reader is closed whenever the activity leaves the foreground.
            VCloudHelper.Instance.CloseQRReader();
            base.OnPause();
        }
        public void OnXWalkInitFailed()
        {
        }
        public void OnXWalkInitStarted()
        {
        }

        public override void OnBackPressed()
        {
            try
            {
                // The order matters. The login page keeps the default behaviour, an open scanner
                // is closed, a web view with no history asks before quitting, and otherwise the
                // web view goes back one page. Any exception falls back to the default.
                if (Xamarin.Forms.Application.Current.MainPage is VCloudLoginPage)
                {
                    base.OnBackPressed();
                    return;
                }

                if (MainWebView != null)
                {
                    if (VCloudHelper.Instance.ScannerPage != null)
                    {
                        VCloudHelper.Instance.ScannerPage.Close();
                    }
                    else if (!MainWebView.CanGoBack())
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetTitle("");
                        alert.SetMessage(VCloudHelper.Instance.GetResource("QuitAppConfirmationMessage"));

                        alert.SetPositiveButton(VCloudHelper.Instance.GetResource("QuitAppConfirmationYesButtonTitle"), (senderAlert, args) =>
                        {
                            // Only the Yes button runs the default back action. The No button just
                            // closes the dialog.
                            base.OnBackPressed();
                        });

                        alert.SetNegativeButton(VCloudHelper.Instance.GetResource("QuitAppConfirmationNoButtonTitle"), (senderAlert, args) =>
                        {

                        });

                        alert.Create().Show();
                    }
                    else
                    {
                        MainWebView.GoBack();
                    }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch (System.Exception)
            {
                base.OnBackPressed();
            }
        }

        public async void OnDownloadStart(string url, string userAgent, string contentDisposition, string mimetype, long contentLength)
        {
            // The download waits for storage permission. If it is denied, an alert is shown and
            // nothing is queued.
            var grantStoragePermission = await VCloudHelper.Instance.RequestPermission(Plugin.Permissions.Abstractions.Permission.Storage);

            if (!grantStoragePermission)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(VCloudHelper.Instance.GetResource("InfoString"),
                    VCloudHelper.Instance.GetResource("StoragePermissionDescriptionmGarbemex"),
                    VCloudHelper.Instance.GetResource("OKButtonText"));
                return;
            }

            // Percent-escapes are decoded first, so an encoded name becomes readable. A null
            // header becomes an empty string.
            contentDisposition = HttpUtility.UrlDecode(contentDisposition ?? string.Empty) ?? string.Empty;
            // The name is the last parameter's value; a filename* value (charset'language'name) loses
            // its charset and language.
            var filename = GetDownloadFileName(System.Text.RegularExpressions.Regex.Replace(
                contentDisposition.Substring(contentDisposition.LastIndexOf("=") + 1), @"(?i)^(utf-8|iso-8859-1)'[\w-]*'", string.Empty));

            if (string.IsNullOrEmpty(filename))
            {
                // The fallback takes the text between "fs_fn=" and "&fs_fe=" in the URL. For
                // example, "...?fs_fn=report.pdf&fs_fe=1" yields "report.pdf".
                int start = url.IndexOf("fs_fn=") + "fs_fn=".Length;
                int end = url.IndexOf("&fs_fe=");
                filename = GetDownloadFileName(url.Substring(start, end - start));
            }

            Toast.MakeText(Forms.Context, "İndiriliyor: " + filename, ToastLength.Short).Show();

            var sessionID = Session.SessionID;
            var request = new DownloadManager.Request(Android.Net.Uri.Parse(url));

            MimeTypeMap mime = MimeTypeMap.Singleton;

            // The extension is the text after the last dot of the decoded header, with a trailing
            // quote cut off. For example, attachment; filename="a.b.pdf" gives pdf" and then pdf.
            // With no dot, the whole header is used.
            var type = contentDisposition.Substring(contentDisposition.LastIndexOf(".") + 1, contentDisposition.Length - contentDisposition.LastIndexOf(".") - 1);

            if (type.Contains("\""))
            {
                type = type.Remove(type.IndexOf("\""));
            }

            // An extension the map does not know gives a null MIME type.
            var mimeType = mime.GetMimeTypeFromExtension(type);

            request.SetMimeType(mimeType);
            // Sending the session id as the sid cookie lets the download carry the same session as
            // the web view.
            request.AddRequestHeader("Cookie", "sid=" + sessionID + ";");
            request.AllowScanningByMediaScanner();
            request.SetNotificationVisibility(DownloadVisibility.VisibleNotifyCompleted);
            request.SetVisibleInDownloadsUi(true);
            // The file is saved in the public Downloads folder under the cleaned name.
            request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, filename);

            DownloadManager dm = (DownloadManager)Forms.Context.GetSystemService(Context.DownloadService);
            dm.Enqueue(request);
        }

        private static string GetDownloadFileName(string name)
        {
            // Backslashes are turned into slashes so directory parts using either separator are
            // removed. For example, "..\\x\\report.pdf" becomes "report.pdf". A bare "." or ".."
            // is rejected with an empty string, which sends the caller to the URL fallback.
            var fileName = System.IO.Path.GetFileName(name.Replace('\\', '/'));
            return fileName == "." || fileName == ".." ? string.Empty : fileName;
        }
    }
}
