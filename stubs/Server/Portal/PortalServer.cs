// Stands in for the web portal that part 006 (vCloud) logs in to (a host these machines lack): its HTTP API on a
// loopback port and the page the app shows, from the accounts and notifications of a data file (portal.json). A
// computer's login page is here too: POST /pclogin issues a code (and GET /pclogin/CODE.png its QR picture) that a
// logged-in phone approves; GET /pclogin/CODE tells whether it was. GET /qr?text=TEXT gives the QR picture of any
// text, standing in for a code a screen or label shows (a terminal's code, a desktop's or teaching terminal's login).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkiaSharp;
using ZXing;
using ZXing.Common;

namespace Alsaren.vCloud.Stubs.Server.Portal
{
    /// <summary>
    /// Listens with an HttpListener on a loopback port (for port 0, it briefly opens a TcpListener
    /// to learn a free port) and answers each request on its own task. All state lives in memory:
    /// sessions map a random sid, which the login reply returns as userCookie and later requests
    /// send as the "sid" cookie, to an account, and nothing is written back to the data file.
    /// Answer checks routes in order: the QR pictures, the PC login status, then the open routes,
    /// then those needing a session (401 without one). An unknown route gives 404, and any
    /// exception gives 500 with its message.
    /// </summary>
    public sealed class PortalServer : IDisposable
    {
        public class Account
        {
            public string UserName, Password, UserId, Name, Surname, School;
            public List<string> Authorities = new List<string>();
        }

        public class Notification
        {
            public string Id, UserId, Message;
            public bool IsSeen;
        }

        public class Data
        {
            public int Port;
            public string Version, Url;
            public bool Force;
            public List<Account> Accounts = new List<Account>();
            public List<Notification> Notifications = new List<Notification>();
        }

        const string CodePrefix = "vcloudlogincode=";
        readonly Data data;
        readonly HttpListener listener = new HttpListener();
        readonly ConcurrentDictionary<string, Account> sessions = new ConcurrentDictionary<string, Account>();
        readonly ConcurrentDictionary<string, string> accessTokens = new ConcurrentDictionary<string, string>();
        // PC login code → the user name that approved it ("" while waiting).
        readonly ConcurrentDictionary<string, string> pcLogins = new ConcurrentDictionary<string, string>();

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port + "/";

        /// <summary>Serves the data file's portal on its port (or the one given; 0 = a free one).</summary>
        public static PortalServer Start(string dataFile, int? port = null)
        {
            var data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataFile));
            return new PortalServer(data, port ?? data.Port);
        }

        PortalServer(Data data, int port)
        {
            this.data = data;
            if (port == 0)
            {
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose() => listener.Close();

        /// <summary>What the computer's login page does: a new code, waiting for a phone to approve it.</summary>
        public string IssuePcLoginCode()
        {
            var code = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            pcLogins[code] = "";
            return code;
        }

        /// <summary>The user name that approved the code, "" while waiting, null for no such code.</summary>
        public string PcLoginApprovedBy(string code) => pcLogins.TryGetValue(code, out var user) ? user : null;

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var form = request.HasEntityBody ? ParseForm(new StreamReader(request.InputStream).ReadToEnd()) : new Dictionary<string, string>();
                var sid = request.Cookies["sid"]?.Value;
                sessions.TryGetValue(sid ?? "", out var account);
                var path = request.Url.AbsolutePath.TrimEnd('/');
                var route = request.HttpMethod + " " + path;
                if (route.StartsWith("GET /pclogin/") && path.EndsWith(".png"))
                {
                    Reply(response, 200, "image/png", QrPicture(CodePrefix + Path.GetFileNameWithoutExtension(path)));
                    return;
                }
                if (route == "GET /qr" && !string.IsNullOrEmpty(request.QueryString["text"]))
                {
                    Reply(response, 200, "image/png", QrPicture(request.QueryString["text"]));
                    return;
                }
                if (route.StartsWith("GET /pclogin/"))
                {
                    var user = PcLoginApprovedBy(path.Substring("/pclogin/".Length));
                    Text(response, user == null ? 404 : 200, user == null ? "no such code" : user == "" ? "waiting" : "approved by " + user);
                    return;
                }
                switch (route)
                {
                    case "POST /pclogin":
                        var code = IssuePcLoginCode();
                        Text(response, 200, CodePrefix + code + "\nQR picture: " + Url + "pclogin/" + code + ".png");
                        return;
                    case "POST /api/login":
                        Login(response, form);
                        return;
                    case "GET /api/version":
                        Json(response, 200, new { success = true, mobileVersionInfo = new { platform = "android", version = data.Version, url = data.Url, force = data.Force, is_actual = true, product = request.QueryString["product"] } });
                        return;
                    case "GET /vcollab/index.html":
                        Page(response, account, request.Cookies["locale"]?.Value == "en-us");
                        return;
                }
                if (account == null)
                {
                    Json(response, 401, new { success = false, operationCode = 401, operationMessage = "session ended" });
                    return;
                }
                switch (route)
                {
                    case "GET /api/session":
                        Json(response, 200, new { success = true });
                        return;
                    case "DELETE /api/session":
                        sessions.TryRemove(sid, out _);
                        accessTokens.TryRemove(sid, out _);
                        Json(response, 200, new { success = true });
                        return;
                    case "GET /api/user":
                        Json(response, 200, new { success = true, userInfoData = UserInfo(account) });
                        return;
                    case "GET /api/notifications":
                        var list = data.Notifications.Where(n => n.UserId == account.UserId)
                            .Select(n => new { id = n.Id, userId = n.UserId, message = n.Message, isseen = n.IsSeen }).ToList();
                        Json(response, 200, new { success = true, userNotificationList = list, totalRecord = list.Count });
                        return;
                    case "GET /api/smartclass":
                        var allowed = account.Authorities.Contains("ROLE_SMARTCLASS");
                        Json(response, allowed ? 200 : 412, new { success = allowed, smartClassMenu = allowed ? new { redirectUrl = Url + "smartclass/" } : null });
                        return;
                    case "POST /api/accesstoken":
                        accessTokens[sid] = form.GetValueOrDefault("token");
                        Json(response, 200, new { success = true, userId = account.UserId, accessToken = accessTokens[sid], product = form.GetValueOrDefault("product"), active = true });
                        return;
                    case "DELETE /api/accesstoken":
                        Json(response, 200, new { success = accessTokens.TryRemove(sid, out _) });
                        return;
                    case "POST /api/qrlogin":
                        var pending = pcLogins.TryGetValue(form.GetValueOrDefault("code") ?? "", out var by) && by == "";
                        if (pending)
                            pcLogins[form["code"]] = account.UserName;
                        Json(response, 200, new { success = pending });
                        return;
                }
                Text(response, 404, "not found");
            }
            catch (Exception e)
            {
                Text(response, 500, e.Message);
            }
        }

        void Login(HttpListenerResponse response, Dictionary<string, string> form)
        {
            var account = data.Accounts.FirstOrDefault(a => a.UserName == form.GetValueOrDefault("username") && a.Password == form.GetValueOrDefault("password"));
            if (account == null)
            {
                Json(response, 401, new { success = false, operationCode = 401, operationMessage = "wrong user name or password" });
                return;
            }
            var sid = Guid.NewGuid().ToString("N");
            sessions[sid] = account;
            Json(response, 200, new { success = true, authInfo = new { ispUrl = Url, vcollabPlayerUrl = "vcollab/", userCookie = sid } });
        }

        static object UserInfo(Account a) => new
        {
            userId = a.UserId,
            name = a.Name,
            surname = a.Surname,
            school = new { id = "1", name = a.School },
            authorities = a.Authorities.Select((name, i) => new { id = (i + 1).ToString(), name, authority = name })
        };

        void Page(HttpListenerResponse response, Account account, bool english)
        {
            var html = new StringBuilder("<html><body>\n");
            if (account == null)
            {
                html.Append(english ? "<p>Your session has ended. Please log in again.</p>\n" : "<p>Oturumunuz sonlandı. Lütfen tekrar giriş yapınız.</p>\n");
            }
            else
            {
                html.Append("<h1>vCollab</h1>\n<p>" + WebUtility.HtmlEncode((english ? "Welcome, " : "Hoş geldiniz, ") + account.Name + " " + account.Surname) + "</p>\n");
                html.Append(english ? "<h2>Notifications</h2>\n" : "<h2>Bildirimler</h2>\n");
                foreach (var n in data.Notifications.Where(n => n.UserId == account.UserId))
                    html.Append("<li>" + (n.IsSeen ? "" : "• ") + WebUtility.HtmlEncode(n.Message) + "</li>\n");
                html.Append("<button onclick=\"JsInterface.openScannerForQRLogin()\">" + (english ? "Log in on a computer (QR)" : "Bilgisayarda giriş (QR)") + "</button>\n");
                html.Append("<button onclick=\"JsInterface.removeAllCookie()\">" + (english ? "Log off" : "Çıkış") + "</button>\n");
            }
            html.Append("<script>JsInterface.callBridgeReady();</script>\n</body></html>\n");
            Reply(response, account == null ? 401 : 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html.ToString()));
        }

        public static byte[] QrPicture(string text)
        {
            var pixels = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 300, Height = 300, Margin = 2 } }.Write(text);
            using var bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888));
            System.Runtime.InteropServices.Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
            using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            return png.ToArray();
        }

        static Dictionary<string, string> ParseForm(string body) =>
            body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");

        static void Json(HttpListenerResponse response, int status, object value) =>
            Reply(response, status, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));

        static void Text(HttpListenerResponse response, int status, string text) =>
            Reply(response, status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text + "\n"));

        static void Reply(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
