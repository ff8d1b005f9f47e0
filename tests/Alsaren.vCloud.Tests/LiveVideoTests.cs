using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Issue 16: a terminal's live video (its stream reached by the phone's player), remote control of a terminal on
    /// after-sales, and a live message in a chat, on the Mobile app as the host starts it.
    /// </summary>
    [Collection("Forms")]
    public class LiveVideoTests
    {
        [Fact]
        public Task ATerminalsLiveVideoConnectsToItsStreamAndLeavingItExitsTheLive() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            app.Do("tap", "Me");
            var list = app.Do("tap", "Ultrasound machines");
            var cover = Regex.Match(list, @"\[(\d+)\] image: picture\n\[\d+\] image: [^\n]*LiveState").Groups[1].Value;
            Assert.Contains("=== TerminalVideoPage ===", app.Do("tap " + cover));
            var live = TerminalsTests.Shown<LivePageViewModel>(app);
            TerminalsTests.Until(app, () => live.LiveArea.Player?.TerminalVideoStatus == LiveStatus.Connected);
            Assert.Equal(LiveStatus.Connected, live.LiveArea.Player.TerminalVideoStatus);
            Assert.True(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.DoesNotContain("Connecting to the live video", app.Settle());

            app.Do("back");
            TerminalsTests.Until(app, () => !TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.False(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
        });
    }
}
