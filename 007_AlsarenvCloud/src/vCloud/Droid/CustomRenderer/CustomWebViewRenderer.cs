/*
 * Hosts the app's web content in a native WebView for CustomWebView and bridges the Forms element
 * to the page's JavaScript. On attach it enables JavaScript, registers JSInterface as JsInterface,
 * writes the sid and locale cookies for ServerInfo.DotDomainUrl and loads Element.Uri.
 * Notification, QRCode and element events become callBridge calls or a cookie reset and reload,
 * run on the main thread. A separate label renderer shows LinkLabel text as an underlined,
 * auto-linked TextView.
 */
using Android.Content;
using Android.Net.Http;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Plugin.Multilingual;
using System;
using System.Globalization;
using System.Linq;
using vCloud.Controls;
using vCloud.Droid.CustomRenderer;
using vCloud.Service;
using vCloud.Utils;
using vCloud.Utils.Results;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Exception = System.Exception;
using Console = System.Console;
using vCloud.View.QRCode;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

[assembly: ExportRenderer(typeof(CustomWebView), typeof(CustomWebViewRenderer))]
namespace vCloud.Droid.CustomRenderer
{
    /// <summary>
    /// Replaces the label's native view with a new TextView that shows the original control's text
    /// wrapped in u tags, so it renders underlined. Every auto-link type is enabled, and the
    /// label's color and font size in dp are kept.
    /// </summary>
    internal class LinkLabelRenderer : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            var label = (vCloud.Utils.CustomControls.LinkLabel)Element;
            if (label == null)
            {
                return;
            }

            var view = new TextView(Forms.Context);

            view.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);
            view.SetTextColor(label.TextColor.ToAndroid());
            view.AutoLinkMask = Android.Text.Util.MatchOptions.All;
            view.SetText(Android.Text.Html.FromHtml("<u>" + Control.Text + "</u>"), TextView.BufferType.Spannable);
            view.SetTextSize(Android.Util.ComplexUnitType.Dip, (float)label.FontSize);

            SetNativeControl(view);
        }
    }

    internal class CustomWebViewRenderer : ViewRenderer<CustomWebView, Android.Webkit.WebView>
    {
        /// <summary>
        /// Cookie store assigned on first attach and reused by the later cookie writes and by
        /// Element_ReloadLastEvent.
        /// </summary>
        public Android.Webkit.CookieManager CookieManager;

        public CustomWebViewRenderer(Context context) : base(context)
        {
        }
        
        protected override async void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            switch (e.PropertyName)
            {
                case nameof(CustomWebView.Notification):
                    var notId = (sender as CustomWebView).Notification.NotificationTypeId;
                    var resourceId = (sender as CustomWebView).Notification.ResourceId;
                    var userId = (sender as CustomWebView).Notification.UserId;

                    var src = "";

                    // JSON serialization turns each value into a quoted, escaped JavaScript string
                    // literal. For type 130, a resource id that parses as a long is passed as a
                    // bare number: notId "130", resourceId "42" and userId 7 give
                    // callBridge("130",42, "7"). Other types pass the id as a string, for example
                    // callBridge("5", "42", "7").
                    var notIdJs = JsonConvert.SerializeObject(Convert.ToString(notId));
                    var userIdJs = JsonConvert.SerializeObject(Convert.ToString(userId));
                    var resourceIdText = Convert.ToString(resourceId);

                    if (notId == "130")
                    {
                        long numericResourceId;
                        var resourceIdJs = long.TryParse(resourceIdText, NumberStyles.Integer, CultureInfo.InvariantCulture, out numericResourceId)
                            ? numericResourceId.ToString(CultureInfo.InvariantCulture)
                            : JsonConvert.SerializeObject(resourceIdText);
                        src = "javascript:callBridge(" + notIdJs + "," + resourceIdJs + ", " + userIdJs + ");";
                    }
                    else
                        src = "javascript:callBridge(" + notIdJs + ", " + JsonConvert.SerializeObject(resourceIdText) + ", " + userIdJs + ");";

                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { Control.LoadUrl(src); });
                    break;
                    
                case nameof(CustomWebView.IsVisible):
                    // Invisible rather than Gone, so the web view keeps its layout space while
                    // hidden.
                    if((sender as CustomWebView).IsVisible)
                        ((CustomWebKitWebView)Control).Visibility = Android.Views.ViewStates.Visible;
                    else
                        ((CustomWebKitWebView)Control).Visibility = Android.Views.ViewStates.Invisible;
                    break;

                case nameof(CustomWebView.QRCode):

                    string src1 = (sender as CustomWebView).QRCode;
                    // After the code is forwarded to the page, it is cleared on the element, on
                    // the helper's main web view and in QRCodeData. If that reset raises another
                    // change, the empty check makes it a no-op.
                    if (!string.IsNullOrEmpty((sender as CustomWebView).QRCode))
                    {
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { Control.LoadUrl("javascript:callBridge(\"qrId\", " + JsonConvert.SerializeObject(src1) + ");"); });

                        (sender as CustomWebView).QRCode = "";                            
                        VCloudHelper.Instance.MainWebView.QRCode = "";                        
                        QRCodeData.Instance.Id = "";
                    }

                    break;
            }
        }

        protected override async void OnElementChanged(ElementChangedEventArgs<CustomWebView> e)
        {
            base.OnElementChanged(e);

            // Control is null only on the first attach, when the native web view is created.
            // ReloadLastEvent is removed before being added, so this renderer attaches that
            // handler once.
            if (Control == null)
            {
                Element.ReloadLastEvent -= Element_ReloadLastEvent;
                Element.ReloadLastEvent += Element_ReloadLastEvent;

                Element.DispatchViewPathsEvent += Element_DispatchViewPathsEvent;

                CustomWebKitWebView webView = new CustomWebKitWebView();
                SetNativeControl(webView);

                webView.AddJavascriptInterface(new JSInterface(Context, webView), "JsInterface");

                webView.Settings.JavaScriptEnabled = true;
                webView.Settings.MediaPlaybackRequiresUserGesture = false;

                Android.Webkit.WebSettings webSettings = Control.Settings;

                webSettings.JavaScriptEnabled = true;
                webSettings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
                Android.Webkit.WebView.SetWebContentsDebuggingEnabled(false);
                                
                CookieManager = Android.Webkit.CookieManager.Instance;
                CookieManager.SetAcceptCookie(true);
                Android.Webkit.CookieManager.SetAcceptFileSchemeCookies(true);
                // All cookies are cleared before the session and locale cookies are written. The
                // locale is en-us for culture name en and tr-tr for any other culture.
                CookieManager.RemoveAllCookie();
                                
                string locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "en" ? "en-us" : "tr-tr";
                CookieManager.SetCookie(ServerInfo.DotDomainUrl, "sid=" + Element.Sid);
                CookieManager.SetCookie(ServerInfo.DotDomainUrl, "locale=" + locale);

                webView.LoadUrl(Element.Uri);
            }

            // This block and the one below both run on the first attach, so the settings,
            // JavaScript interface, cookies and page load are applied a second time.
            if (e.OldElement != null)
            {
                e.OldElement.Cleanup();
                // Unsubscribe from event handlers and cleanup any resources
            }
            if (e.NewElement != null)
            {
                Android.Webkit.WebSettings webSettings = Control.Settings;

                webSettings.JavaScriptEnabled = true;
                webSettings.SetRenderPriority(Android.Webkit.WebSettings.RenderPriority.High);
                Android.Webkit.WebView.SetWebContentsDebuggingEnabled(false);

                Control.AddJavascriptInterface(new JSInterface(global::Xamarin.Forms.Forms.Context, Control), "JsInterface");

                string locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "en" ? "en-us" : "tr-tr";

                CookieManager.SetCookie(ServerInfo.DotDomainUrl, "sid=" + Element.Sid);
                CookieManager.SetCookie(ServerInfo.DotDomainUrl, "locale=" + locale);
                
                Control.LoadUrl(Element.Uri);
            }
        }
        
        /// <summary>
        /// Handles a session change, where e carries the new sid. Cookies are replaced and the
        /// current URL is reloaded on the main thread; any exception is ignored.
        /// </summary>
        void Element_ReloadLastEvent(object sender, string e)
        {
            try
            {
                CookieManager.RemoveAllCookie();
                CookieManager.SetCookie(ServerInfo.DotDomainUrl, "sid=" + e);
                var locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "en" ? "en-us" : "tr-tr";
                CookieManager.SetCookie(ServerInfo.DotDomainUrl, "locale=" + locale);

                Device.BeginInvokeOnMainThread(() => { Control.LoadUrl(Control.Url); });
            }catch(Exception)
            {

            }
        }
                
        /// <summary>
        /// Passes the view paths to the page as a JSON string argument of callBridge("viewPaths",
        /// ...) through EvaluateJavascript on the main thread.
        /// </summary>
        private void Element_DispatchViewPathsEvent(object sender, string viewPaths)
        {
            string js = "javascript: callBridge(\"viewPaths\", " + JsonConvert.SerializeObject(viewPaths) + ");";

            Device.BeginInvokeOnMainThread(() =>
            {
                Control.EvaluateJavascript(js, null);
            });
        }

        /// <summary>
        /// Forces a garbage collection, destroys the native web view and then lets the base
        /// renderer dispose; any exception along the way is swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                GC.Collect();
                if (Control != null)
                {
                    Control.Destroy();
                }

                base.Dispose(disposing);
            }
            catch(Exception)
            {

            }
        }
    }
}
