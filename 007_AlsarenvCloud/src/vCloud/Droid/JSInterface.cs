/*
 * Exposes methods to JavaScript in an Android WebView, letting the page read a platform name,
 * drive session and QR flows, lock orientation, navigate, log out and launch other apps. Most
 * methods forward to VCloudHelper, Session or a Xamarin.Forms dependency service. Calls that touch
 * views are posted to the main thread, because the bridge is invoked off the UI thread.
 * callBridgeReady signals that the page has loaded and reveals the hidden web view.
 */
using Android.App;
using Android.Webkit;
using Xamarin.Forms;
using System;
using Android.Content;
using Android.Net;
using vCloud.Utils;
using vCloud.Utils.PartialPages;
using vCloud;
using System.Runtime.Serialization.Json;
using System.IO;
using Utils.Custom.FormElements;
using Plugin.DeviceOrientation;
using vCloud.Utils.Dependencies;
using Plugin.DeviceOrientation.Abstractions;
using Xamarin;
using vCloud.Utils.Results;
using vCloud.Utils.WebServices.Base;
using Android.Runtime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Java.Interop;

using vCloud.Utils.Interfaces;

namespace vCloud.Droid
{
    public class JSInterface : Java.Lang.Object
    {
        Context context;
        Android.Webkit.WebView webView;
        public JSInterface(Context current, Android.Webkit.WebView webView)
        {
            context = current;
            this.webView = webView;
        }

        /// <summary>
        /// getSystemName and getProductName return the same fixed identifier, which the page can
        /// use to recognise this Android host.
        /// </summary>
        [Export]
        [JavascriptInterface]
        public string getSystemName()
        {
            return "androidCrosswalkTablet";
        }

        [JavascriptInterface]
        [Export]
        public async void renewSession()
        {
            Session.Client.RenewSession();

        }

        /// <summary>
        /// The HUD is shown before the scanner opens; callBridgeReady and hideAllSpinner are the
        /// places here that dismiss it.
        /// </summary>
        [JavascriptInterface]
        [Export]
        public async void openQrReader()
        {
            DependencyService.Get<IProgressHUD>().ShowMessage();
            VCloudHelper.Instance.OpenQrReader();
        }

        [Export]
        [JavascriptInterface]
        public async void openScannerForQRLogin()
        {
            DependencyService.Get<IProgressHUD>().ShowMessage();
            VCloudHelper.Instance.OpenQRLoginScannerPage();
        }

 
        [Export]
        [JavascriptInterface]
        public async void lockOrientationLandscape()
        {
            DependencyService.Get<IDeviceInfo>().LockOrientation(DeviceOrientations.Landscape);
        }

        [Export]
        [JavascriptInterface]
        public async void lockOrientationPortraid()
        {
            DependencyService.Get<IDeviceInfo>().LockOrientation(DeviceOrientations.Portrait);
        }

        [Export]
        [JavascriptInterface]
        public async void unlockOrientation()
        {
            DependencyService.Get<IDeviceInfo>().UnlockOrientation();
        }
    


        /// <summary>
        /// The site is marked loaded, a waiting QR id is handed to the main web view, and any
        /// pending notification is shown for the current user. The view is then made visible and
        /// the HUD dismissed.
        /// </summary>
        [Export]
        [JavascriptInterface]
        public async void callBridgeReady(string sid = "")
        {
            VCloudHelper.Instance.HasSiteLoaded = true;
            // A null or empty id means no scan is waiting, so the web view's QRCode is left as it
            // is.
            if (!string.IsNullOrEmpty(QRCodeData.Instance.Id))
            {
                VCloudHelper.Instance.MainWebView.QRCode = QRCodeData.Instance.Id;
            }


            try
            {

                if (Session.IsShowNotificationMessage)
                {
                    Session.Client.ShowNotificationMessage(Session.NotificationTitle,
                                                    Session.NotificationMessage,
                                                    Session.NotificationNotificationType,
                                                    Session.NotificationResourceId,
                                                    Session.NotificationLink,
                                                    Session.UserId
                                                    );
                }

                // Visibility is a UI property, so it is set on the main thread and not on the
                // bridge thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    VCloudHelper.Instance.MainWebView.IsVisible = true;
                });

                DependencyService.Get<IProgressHUD>().Dismiss();
            }
            catch (Exception ex)
            {
                // A failure is shown in a native dialog whose title is the notification flag and
                // whose message is the exception text.
                Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Xamarin.Forms.Forms.Context);
                alert.SetTitle(Session.IsShowNotificationMessage.ToString());
                alert.SetMessage("exception: " + ex.Message);
                alert.Create().Show();
            }
        }

        [JavascriptInterface]
        [Export]
        public void downloadUrl(string url)
        {
            // LoadUrl must run on the UI thread; the null argument sends no extra HTTP headers.
            Device.BeginInvokeOnMainThread(() =>
            {
                webView.LoadUrl(url, null);
            });
        }

        private void CreateDownloadDirectoryIfNecessary()
        {
            Java.IO.File downloadsDirectory = new Java.IO.File((Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads))?.ToString() + "ddd");
            if (!downloadsDirectory.Exists())
            {
                downloadsDirectory.Mkdirs();
            }
        }

        [Export]
        [JavascriptInterface]
        public string getProductName()
        {

            return "androidCrosswalkTablet";
        }

        [Export]
        [JavascriptInterface]
        public void navigateToUrl(string url)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                webView.LoadUrl(url);
            });
        }

        [Export]
        [JavascriptInterface]
        public void navigateToLoginUrl()
        {
        }


        /// <summary>
        /// Logs the user out in order: the access token is invalidated through ServiceClient, then
        /// cookies, stored credentials and the session are cleared.
        /// </summary>
        [Export]
        [JavascriptInterface]
        public async void removeAllCookie()
        {
            using (var client = new ServiceClient())
            {
                // Awaited, so local cleanup starts only after the call completes; the using block
                // disposes the client.
                await client.InvalidateAccessToken();
            }

            try
            {
                // The cast requires a CustomWebKitWebView; any failure here is ignored so that
                // credentials are still deleted and the session still exits.
                if (((CustomWebKitWebView)webView).CookieManager.HasCookies)
                {
                    ((CustomWebKitWebView)webView).CookieManager.RemoveAllCookie();
                }
            }
            catch (Exception) { }

            VCloudHelper.Instance.Credentials.DeleteCredentials();
            Session.Client.Exit(false, true);
        }

        [Export]
        [JavascriptInterface]
        public void showSpinner()
        {
            DependencyService.Get<IProgressHUD>().ShowMessage();
        }

        [Export]
        [JavascriptInterface]
        public void hideSpinner()
        {

        }

        [Export]
        [JavascriptInterface]
        public void hideAllSpinner()
        {
            DependencyService.Get<IProgressHUD>().Dismiss();
        }

        [Export]
        [JavascriptInterface]
        public void openUrl(string url)
        {
            if (url.Substring(0,4) != "http")
            {
                url = "http://"+url;
            }
           
            try
            {
                // The address opens through the system, outside this WebView; an exception from
                // building the Uri is caught and ignored.
                Device.OpenUri(new System.Uri(url));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// This method and the next three pass the page's string to VCloudHelper without reading it
        /// here.
        /// </summary>
        [Export]
        [JavascriptInterface]
        public void runApplication(string bridgeUrl)
        {
            VCloudHelper.Instance.StartSolratroApp(bridgeUrl);
        }

        [Export]
        [JavascriptInterface]
        public void zoomOperations(string data)
        {
            VCloudHelper.Instance.StartZoomClient(data);
        }

        [Export]
        [JavascriptInterface]
        public void saveViewPaths(string data)
        {
            VCloudHelper.Instance.SaveViewPaths(data);
        }

        [Export]
        [JavascriptInterface]
        public void getViewPaths(string userId)
        {
            // Nothing is returned to the page from this call.
            VCloudHelper.Instance.GetViewPaths(userId);
        }

        [Export]
        [JavascriptInterface]
        public void StartExternalApp(string url)
        {
            // The argument is a JSON object, not a URL. Its packageName, scheme and storeUrl
            // values are read as strings and passed to IActivityStarter.
            dynamic info = JObject.Parse(url);
            string externalAppPackageName = info["packageName"].ToString();
            string externalAppScheme = info["scheme"].ToString();
            string externalAppStoreUrl = info["storeUrl"].ToString();

            DependencyService.Get<IActivityStarter>().StartExternalApp(externalAppPackageName, externalAppScheme, externalAppStoreUrl);
        }


    }



}
