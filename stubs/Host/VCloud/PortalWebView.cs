// Stands in for the Droid head's CustomWebViewRenderer and JSInterface (007_AlsarenvCloud/src/vCloud/Droid): the web
// view loads its Uri with the sid and locale cookies and shows the page's text and its buttons on the text screen; a
// button that calls the page's bridge (JsInterface.name()) does what JSInterface's method of that name does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Plugin.Multilingual;
using vCloud.Controls;
using vCloud.Utils;
using vCloud.Utils.Dependencies;
using Xamarin.Forms;

namespace Stubs.Host.VCloud
{
    public static class PortalWebView
    {
        class Loaded
        {
            public string Uri, Sid;
            public List<ScreenItem> Items;
        }

        static readonly ConditionalWeakTable<CustomWebView, Loaded> pages = new ConditionalWeakTable<CustomWebView, Loaded>();
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseCookies = false });
        /// <summary>
        /// Unlike an Android web view, which renders the page and runs its script, this stub only
        /// pulls the text of h1, h2, h3, p, li and button elements out of the HTML by pattern, so
        /// other markup is not shown.
        /// </summary>
        static readonly Regex element = new Regex(@"<(h1|h2|h3|p|li|button)([^>]*)>(.*?)</\1>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        static readonly Regex bridgeCall = new Regex(@"JsInterface\.(\w+)\(");

        public static IEnumerable<ScreenItem> Render(View view)
        {
            var web = (CustomWebView)view;
            var page = pages.GetValue(web, w =>
            {
                w.ReloadLastEvent += (sender, sid) => Load(w, pages.GetOrCreateValue(w));
                return new Loaded();
            });
            if (page.Uri != web.Uri || page.Sid != web.Sid)
                Load(web, page);
            return page.Items ?? new List<ScreenItem> { new ScreenItem { Text = "(web page " + web.Uri + " loading)" } };
        }

        static async void Load(CustomWebView web, Loaded page)
        {
            page.Uri = web.Uri;
            page.Sid = web.Sid;
            page.Items = null;
            var items = new List<ScreenItem> { new ScreenItem { Text = "web page: " + web.Uri } };
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Get, web.Uri);
                var locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "en" ? "en-us" : "tr-tr";
                request.Headers.Add("Cookie", "sid=" + web.Sid + "; locale=" + locale);
                var html = await (await http.SendAsync(request)).Content.ReadAsStringAsync();
                foreach (Match m in element.Matches(html))
                {
                    var text = WebUtility.HtmlDecode(Regex.Replace(m.Groups[3].Value, "<[^>]*>", "")).Trim();
                    // A button's bridge call is found by reading its attribute text rather than by
                    // running a click handler, so only a direct JsInterface.name( call written
                    // there is seen.
                    var call = bridgeCall.Match(m.Groups[2].Value);
                    items.Add(new ScreenItem
                    {
                        Text = call.Success ? "button: " + text : text,
                        Tap = call.Success ? () => Bridge(call.Groups[1].Value) : (Action)null
                    });
                }
                page.Items = items;
                // The page's script tells the app it has loaded.
                if (html.Contains("JsInterface.callBridgeReady("))
                    Bridge("callBridgeReady");
            }
            catch (Exception e)
            {
                items.Add(new ScreenItem { Text = "(the page could not load: " + e.Message + ")" });
                page.Items = items;
            }
        }

        /// <summary>JSInterface's methods that the portal's page calls.</summary>
        static async void Bridge(string method)
        {
            var hud = DependencyService.Get<IProgressHUD>();
            switch (method)
            {
                case "callBridgeReady":
                    VCloudHelper.Instance.HasSiteLoaded = true;
                    if (!string.IsNullOrEmpty(QRCodeData.Instance.Id))
                        VCloudHelper.Instance.MainWebView.QRCode = QRCodeData.Instance.Id;
                    if (Session.IsShowNotificationMessage)
                        Session.Client.ShowNotificationMessage(Session.NotificationTitle, Session.NotificationMessage,
                            Session.NotificationNotificationType, Session.NotificationResourceId, Session.NotificationLink, Session.UserId);
                    Device.BeginInvokeOnMainThread(() => VCloudHelper.Instance.MainWebView.IsVisible = true);
                    hud.Dismiss();
                    break;
                case "openScannerForQRLogin":
                    hud.ShowMessage();
                    VCloudHelper.Instance.OpenQRLoginScannerPage();
                    break;
                case "openQrReader":
                    hud.ShowMessage();
                    VCloudHelper.Instance.OpenQrReader();
                    break;
                case "renewSession":
                    Session.Client.RenewSession();
                    break;
                case "removeAllCookie":
                    using (var client = new ServiceClient())
                        await client.InvalidateAccessToken();
                    VCloudHelper.Instance.Credentials.DeleteCredentials();
                    Session.Client.Exit(false, true);
                    break;
            }
        }
    }
}
