/*
 * Starts the vCloud app on a background UI loop against a local portal server for every test, and
 * plays it through a TextScreen. Screen waits until the loop has been idle and the rendered text
 * stops changing. Do looks up an item's number by its visible text and runs a command on that
 * number. The constructor gives each test its own portal, temporary data folder and loop; Dispose
 * stops them and clears the shared VCloudHelper.RemoteVersion. The update test swaps Console.Out
 * to capture what the app prints when it opens the browser and quits.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Alsaren.vCloud.Stubs.Server.Portal;
using Newtonsoft.Json.Linq;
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
        static readonly string portalData = Path.Combine(AppContext.BaseDirectory, "Portal", "portal.json");
        /// <summary>
        /// A new portal is started for each test instance, since xUnit constructs the class once
        /// per test.
        /// </summary>
        readonly PortalServer portal = PortalServer.Start(portalData, 0);
        /// <summary>
        /// A GUID makes each test's data folder unique.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "vcloud-test-" + Guid.NewGuid().ToString("N"));
        readonly UiLoop loop = new UiLoop();
        readonly TextScreen screen;

        public VCloudAppTests()
        {
            // Session.Client is static; it is cleared so the app does not reuse a client left by
            // an earlier test.
            Session.Client = null;
            // The loop runs on its own background thread. All UI work, including app startup and
            // screen reads, goes through loop.Invoke.
            new Thread(() => loop.Run(null)) { IsBackground = true }.Start();
            screen = new TextScreen(loop);
            loop.Invoke(() => VCloudStart.Run(loop, data, portal.Url));
        }

        public void Dispose()
        {
            // The singleton caches the remote version; clearing it lets the next test's startup
            // ask its own portal again.
            VCloudHelper.Instance.RemoteVersion = null;
            loop.Stop();
            portal.Dispose();
        }

        // The screen once the app has settled.
        string Screen()
        {
            // Waits until the loop has been idle for 300 ms, reads the screen, and repeats until
            // two reads match. On the first pass before is null, so the screen is read at least
            // twice.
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
            // Finds the first numbered line "[N] ..." that contains the escaped item text and
            // takes N as the command's target.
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
            // Fetches the code's PNG from the portal and saves it in the test's data folder, so
            // the camera command can be given the file.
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
            // Puts back the old session id after logging off. CheckSession returning false shows
            // the portal itself has ended that session.
            Session.SessionID = sid;
            Assert.False(new LoginHelper().CheckSession().Result);
        }

        // Started against a portal that offers a newer version, Update Now opens the version's address and quits the app,
        // whether the update is offered (Kapat closes it) or forced (the only button). The portal's Force alone decides,
        // however far ahead the version is.
        [Theory]
        [InlineData("1.0.1", false)]
        [InlineData("1.0.2", false)]
        [InlineData("1.0.1", true)]
        public void UpdateNowOpensTheVersionsAddressAndQuits(string version, bool force)
        {
            // Lets the first startup settle before the app is started a second time.
            Screen();
            // Copies the portal data with Version and Force changed and writes it into the test's
            // folder, so a second portal serves the newer version.
            var raised = JObject.Parse(File.ReadAllText(portalData));
            raised["Version"] = version;
            raised["Force"] = force;
            var file = Path.Combine(data, "portal.json");
            File.WriteAllText(file, raised.ToString());
            using var newer = PortalServer.Start(file, 0);
            // Clears the cached remote version so this Run asks the newer portal.
            VCloudHelper.Instance.RemoteVersion = null;
            loop.Invoke(() => VCloudStart.Run(loop, data, newer.Url));
            var alert = Screen();
            Assert.Contains(force ? "Önemli Güncelleme" : "Kapat", alert);
            var number = Regex.Match(alert, @"\[(\d+)\] button: Şimdi Güncelle").Groups[1].Value;
            var shown = Console.Out;
            var output = new StringWriter();
            // Synchronized because the app may write to the console from threads other than this
            // one.
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                loop.Invoke(() => screen.Execute("tap " + number));
                // Polls up to 100 × 50 ms, about 5 s, for the quit message.
                for (var i = 0; i < 100 && !output.ToString().Contains("(the app quits)"); i++)
                    Thread.Sleep(50);
            }
            finally
            {
                // Restores the console even when the tap or the wait throws.
                Console.SetOut(shown);
            }
            Assert.Contains("(the browser opens " + raised["Url"] + ")", output.ToString());
            Assert.Contains("(the app quits)", output.ToString());
        }
    }
}
