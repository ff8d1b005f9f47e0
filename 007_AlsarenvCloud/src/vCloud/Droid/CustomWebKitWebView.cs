/*
 * Hosts web pages in an Android WebView set up for file access, popups, media autoplay and no
 * caching, and lets pages upload local files. The constructor attaches CustomChromeClient and
 * CustomUIClient, and registers the view as MainWebView on the MainActivity behind Forms.Context.
 * When a page asks for a file, CustomChromeClient stores the page's callback in valueCallBack and
 * starts a chooser from MainActivity. The activity result must then reach OnActivityResult, which
 * answers that stored callback.
 */
using System;

using Android.Webkit;
using Android.Content;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using vCloud.Utils.Dependencies;
using Android.Appwidget;
using Android.App;
using static vCloud.Droid.Resource;

namespace vCloud.Droid
{
    /// <summary>
    /// Custom web kit web view.
    /// </summary>
    public class CustomWebKitWebView : Android.Webkit.WebView
    {
        public event EventHandler<string> GarbemexLoginSucceeded;
        public Context mainActivity = null;
        public Android.Webkit.CookieManager CookieManager = null;
        public IValueCallback valueCallBack;

        private void downloadListener()
        {

        }

        public CustomWebKitWebView() : base(global::Xamarin.Forms.Forms.Context)
        {


            SetWebChromeClient(new CustomChromeClient());
            SetWebViewClient(new CustomUIClient());
            // MainActivity serves as the download listener, so downloads started by pages are
            // handled there; the cast requires Forms.Context to be a MainActivity.
            SetDownloadListener((global::Xamarin.Forms.Forms.Context as MainActivity));

            Settings.AllowFileAccess = true;
            Settings.AllowFileAccessFromFileURLs = true;
            Settings.SupportMultipleWindows();
            Settings.SetSupportMultipleWindows(true);
            Settings.JavaScriptCanOpenWindowsAutomatically = true;
            Settings.AllowUniversalAccessFromFileURLs = true;
            Settings.MediaPlaybackRequiresUserGesture = false;
            Settings.AllowContentAccess = true;
            Settings.LoadsImagesAutomatically = true;
            Settings.LoadWithOverviewMode = true;
            // NoCache sends every load to the network instead of the HTTP cache, while DOM storage
            // and the database API stay on so pages can still keep data locally.
            Settings.CacheMode = CacheModes.NoCache;
            Settings.DomStorageEnabled = true;
            Settings.DatabaseEnabled = true;

            CookieManager = Android.Webkit.CookieManager.Instance;
            Settings.SetSupportMultipleWindows(true);



            LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

            (global::Xamarin.Forms.Forms.Context as MainActivity).MainWebView = this;
        }

        /// <summary>
        /// Result codes follow Android activity results: -1 is OK and 0 is canceled. p2 carries the
        /// picked content.
        /// </summary>
        public void OnActivityResult(int p0, int p1, Intent p2)
        {
            if (p1 == -1)
            {
                if (p2.DataString != null)
                {
                    // The callback expects an array of URIs, so the single URI in DataString is
                    // wrapped in a one-element array. Clearing the field afterwards keeps a later
                    // result from answering the same callback twice.
                    Android.Net.Uri[] arr = {Android.Net.Uri.Parse(p2.DataString) };
                    valueCallBack.OnReceiveValue(arr);
                    valueCallBack = null;
                }
            }else if (p1 == 0)
            {
                // Passing null tells the page that no file was chosen, which releases its file
                // input.
                valueCallBack.OnReceiveValue(null);
            }
        }
    }

    public class CustomUIClient : WebViewClient
    {

        /// <summary>
        /// On a Back key press, orientation is unlocked through the IDeviceInfo dependency. The key
        /// is then left to the base handling, which does not consume it.
        /// </summary>
        public override bool ShouldOverrideKeyEvent(Android.Webkit.WebView view, Android.Views.KeyEvent e)
        {
            if (e.Action == Android.Views.KeyEventActions.Down)
              if (e.KeyCode == Android.Views.Keycode.Back)
              {
                DependencyService.Get<IDeviceInfo>().UnlockOrientation();
              }
            return base.ShouldOverrideKeyEvent(view, e);
        }
}

    public class CustomChromeClient : WebChromeClient
    {
        static int FILECHOOSER_RESULTCODE = 1;
        IValueCallback mUploadMessage;

        public override void OnProgressChanged(Android.Webkit.WebView view, int newProgress)
        {
            base.OnProgressChanged(view, newProgress);
        }

        /// <summary>
        /// Returning true tells the WebView that this client will answer filePathCallback. The
        /// callback is also stored on the view because CustomWebKitWebView.OnActivityResult is
        /// where it gets answered.
        /// </summary>
        public override bool OnShowFileChooser(Android.Webkit.WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
        {
            try
            {
                (webView as CustomWebKitWebView).valueCallBack = filePathCallback;
                mUploadMessage = filePathCallback;
                Intent i = new Intent(Intent.ActionGetContent);
                i.AddCategory(Intent.CategoryOpenable);
                
                i.SetType("*/*");
                (global::Xamarin.Forms.Forms.Context as MainActivity).MainWebView = webView as CustomWebKitWebView;

                (global::Xamarin.Forms.Forms.Context as MainActivity).StartActivityForResult(
                    Intent.CreateChooser(i, "File Chooser"),
                    FILECHOOSER_RESULTCODE);
            }
            catch (Exception e)
            {
                // A failure here, for example when the view is not a CustomWebKitWebView or the
                // context is not a MainActivity, is only tracked as an app event, and true is
                // still returned.
                GasConnect.Track_App_Event("VCloud ERROR:", "Cant open file chooser: " + e.ToString());
            }


            return true;
        }


    }

}
