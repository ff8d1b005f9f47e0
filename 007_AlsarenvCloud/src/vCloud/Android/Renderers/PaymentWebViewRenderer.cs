/*
 * Hosts a PaymentWebView in an Android WebView that loads the element's Url with a Referer header
 * and reports page start and page finish back to the element. Navigation to http and https stays
 * inside the WebView, and any other scheme is handed to the system as a browsable view intent. The
 * context and the element are kept in static fields that the nested client reads. As a result,
 * every client uses the values from the most recently created renderer and element.
 */
using System;
using Android.Content;
using Android.Webkit;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using System.Collections.Generic;

namespace vCloud.Android.Renderers
{
    public class PaymentWebViewRenderer : ViewRenderer<PaymentWebView, WebView>
    {
        private static Context _context;
        private static PaymentWebView _paymentWebView;

        public PaymentWebViewRenderer(Context context) : base(context)
        {
            _context = context;

        }

        protected override void OnElementChanged(ElementChangedEventArgs<PaymentWebView> e)
        {
            base.OnElementChanged(e);
            PaymentWebView view = e.NewElement;

            if (view != null)
            {
                _paymentWebView = view; 
                WebView webView = new WebView(_context);
                SetNativeControl(webView);
                webView.Visibility = global::Android.Views.ViewStates.Visible;
                webView.SetWebViewClient(new MyWebViewClient());
                // JavaScript and pop-up windows are enabled, mixed content is never loaded, and
                // wide viewport with overview mode fits the page to the screen width.
                webView.Settings.MixedContentMode = MixedContentHandling.NeverAllow;
                webView.Settings.UseWideViewPort = true;
                webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                webView.Settings.JavaScriptEnabled = true;
                webView.Settings.BuiltInZoomControls = true;
                webView.Settings.UseWideViewPort = true;
                webView.Settings.LoadWithOverviewMode = true;
                webView.SetVerticalScrollbarOverlay(true);
                webView.SetHorizontalScrollbarOverlay(true);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Referer", "http://" + view.Referer);
                webView.LoadUrl(view.Url,headers);
            }
        }

        private class MyWebViewClient : WebViewClient
        {
            [Obsolete]
            public override bool ShouldOverrideUrlLoading(WebView view, string url)
            {
                try
                {
                    // A non-web scheme is sent to whichever app handles it, and clearing the
                    // component and selector leaves the choice to the system. The element gets
                    // OnPageFinished at once because the WebView itself never loads this URL.
                    if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                    {
                        Intent intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
                        intent.AddCategory(Intent.CategoryBrowsable);
                        intent.SetComponent(null);
                        intent.SetSelector(null);
                        _context.StartActivity(intent);
                        _paymentWebView.OnPageFinished(url);
                        return true;
                    }
                }
                catch (Exception)
                { 
                    // If starting the activity fails, for example when no app handles the scheme,
                    // the exception is swallowed and returning true keeps the WebView from trying
                    // to load the URL.
                    return true;
                }
                // Web URLs are loaded into the same WebView rather than a browser, and returning
                // true tells the WebView that this navigation was handled here.
                view.LoadUrl(url);
                return true;
                
            }

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
                _paymentWebView.OnPageStarted(url);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                _paymentWebView.OnPageFinished(url);

            }
        }
    }
}
