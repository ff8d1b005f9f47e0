// Stands in for the Android head's PaymentWebViewRenderer (007_AlsarenvCloud/src/vCloud/Android/Renderers): when a page
// holding a PaymentWebView is shown (pushed or modal), the web view loads its Url with the Referer header and reports
// the page's events as the renderer's WebViewClient does: OnPageStarted, then OnPageFinished once the page has loaded
// (http and https are fetched from their site; a link of another scheme, a payment app's, ends on the web view's error
// page). The text screen lists a shown web view as `web page: URL`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Xamarin.Forms;

namespace Stubs.Host.Mobile
{
    public static class PaymentWebViews
    {
        static readonly HttpClient http = new HttpClient();

        public static void Attach(Page page)
        {
            foreach (var view in MobileStart.Descendants(page).OfType<PaymentWebView>())
                Load(view);
        }

        public static IEnumerable<ScreenItem> Render(View view) =>
            new[] { new ScreenItem { Text = "web page: " + ((PaymentWebView)view).Url } };

        static async void Load(PaymentWebView view)
        {
            var url = view.Url ?? string.Empty;
            view.OnPageStarted(url);
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                try
                {
                    var request = new HttpRequestMessage(HttpMethod.Get, url);
                    request.Headers.Referrer = new Uri("http://" + view.Referer);
                    (await http.SendAsync(request)).Dispose();
                }
                catch (Exception e)
                {
                    Logger.WriteLineError($"Payment page {url}: {e.Message}");
                }
            }
            Device.BeginInvokeOnMainThread(() => view.OnPageFinished(url));
        }
    }
}
