using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Alsaren.vCloud.Stubs.Server.Portal;
using Stubs.Host;
using Stubs.Host.VCloud;
using vCloud.Utils;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>The vCloud app (part 006) as the host starts it, against the stand-in portal, played on the text screen.
    /// Xamarin.Forms keeps its platform and application in statics: tests that use them share the "Forms" collection.</summary>
    [Collection("Forms")]
    public class VCloudAppTests : IDisposable
    {
        readonly PortalServer portal = PortalServer.Start(Path.Combine(AppContext.BaseDirectory, "Portal", "portal.json"), 0);
        readonly string data = Path.Combine(Path.GetTempPath(), "vcloud-test-" + Guid.NewGuid().ToString("N"));
        readonly UiLoop loop = new UiLoop();
        readonly TextScreen screen;

        public VCloudAppTests()
        {
            Session.Client = null;
            new Thread(() => loop.Run(null)) { IsBackground = true }.Start();
            screen = new TextScreen(loop);
            loop.Invoke(() => VCloudStart.Run(loop, data, portal.Url));
        }

        public void Dispose()
        {
            loop.Stop();
            portal.Dispose();
        }

        // The screen once the app has settled.
        string Screen()
        {
            string before = null, now = null;
            do
            {
                before = now;
                while (loop.Idle < TimeSpan.FromMilliseconds(300))
                    Thread.Sleep(20);
                loop.Invoke(() => now = screen.Current());
            } while (now != before);
            return now;
        }

        string Do(string command, string item, string text = null)
        {
            var number = Regex.Match(Screen(), @"\[(\d+)\] [^\n]*" + Regex.Escape(item)).Groups[1].Value;
            loop.Invoke(() => screen.Execute(command + " " + number + (text == null ? "" : " " + text)));
            return Screen();
        }

        string LogIn(string password)
        {
            Do("type", "<Kullanıcı Adı>", "ayse");
            Do("type", "<Şifre>", password);
            return Do("tap", "Giriş Yap");
        }

        [Fact]
        public void LoggingInOpensThePortalPage()
        {
            Assert.Contains("Giriş Yap", Screen());
            var main = LogIn("ayse123");
            Assert.Contains("web page: " + portal.Url + "vcollab/index.html", main);
            Assert.Contains("AYŞE YILMAZ", main);
        }

        [Fact]
        public void WrongPasswordAndEmptyFieldShowTheirMessages()
        {
            Assert.Contains("Kullanıcı adı ve şifre boş bırakılamaz.", Do("tap", "Giriş Yap"));
            Do("tap", "Tamam");
            Assert.Contains("Kullanıcı adı veya şifre hatalı.", LogIn("wrong"));
        }

        [Fact]
        public void PcLoginCodeIsApprovedFromTheQrPage()
        {
            LogIn("ayse123");
            var code = portal.IssuePcLoginCode();
            var picture = Path.Combine(data, "code.png");
            File.WriteAllBytes(picture, new HttpClient().GetByteArrayAsync(portal.Url + "pclogin/" + code + ".png").Result);
            Do("tap", "Bilgisayarda giriş (QR)");
            Do("type", "camera", picture);
            Assert.Equal("ayse", portal.PcLoginApprovedBy(code));
        }

        [Fact]
        public void LoggingOffReturnsToTheLoginPage()
        {
            LogIn("ayse123");
            var sid = Session.SessionID;
            Assert.Contains("Giriş Yap", Do("tap", "Çıkış"));
            Session.SessionID = sid;
            Assert.False(new LoginHelper().CheckSession().Result);
        }
    }
}
