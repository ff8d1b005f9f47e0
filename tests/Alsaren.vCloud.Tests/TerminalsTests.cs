using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Issue 16: the account's ultrasound terminals (Me > Ultrasound machines), their live video, assigning one by its
    /// code, after-sales and scanning codes, on the Mobile app as the host starts it.
    /// </summary>
    [Collection("Forms")]
    public class TerminalsTests
    {
        /// <summary>Logs in on the login page (which closes itself only after its own log-in) and waits for the main page.</summary>
        static void LogIn(MobileApp app, string name, string password)
        {
            app.WaitFor("LoginPage");
            app.Do("type 1 " + name);
            app.Do("type 2 " + password);
            app.Do("tap", "Log in");
            app.WaitFor("button: Me");
        }

        [Fact]
        public async Task MyTerminalsShowTheCodeAndTheCoverTapPlaysTheLiveVideoUntilThePageCloses()
        {
            var app = MobileApp.Current;
            LogIn(app, "doctor", "doctor123");
            try
            {
                app.Do("tap", "Me");
                var list = app.Do("tap", "Ultrasound machines");
                Assert.Contains("T0001", list);
                Assert.Contains("LiveState", list); // online: the live mark, not the offline cover

                Assert.Contains("T0001", app.Do("tap", "Ultrasound room 1")); // its info page shows the code
                // The row's cover: the picture before its live mark.
                var cover = Regex.Match(app.Do("back"), @"\[(\d+)\] image: picture\n\[\d+\] image: [^\n]*LiveState").Groups[1].Value;
                Assert.Contains("TerminalVideoPage", app.Do("tap " + cover));
                Assert.True(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
                app.Do("back");
                await Task.Delay(500);
                Assert.False(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            }
            finally
            {
                await app.Manager<ILoginManager>().LogOffAsync();
                app.Settle();
            }
        }
    }
}
