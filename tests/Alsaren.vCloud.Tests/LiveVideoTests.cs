/*
 * Checks live video and remote control on the shared MobileApp, logged in through
 * MobileApp.AsAccount. Each test taps through the pages and then waits with TerminalsTests.Until
 * for work that runs on other threads. It checks the result on the page's view model and on
 * TerminalHandlers, which records who watches which terminal. Leaving a page or closing its video
 * must end that watching. The last test feeds LiveDataBytes a frame directly and checks how it is
 * split.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Push.Configuration;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// A terminal's live video (its stream reached by the phone's player), remote control of a terminal on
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
            // Group 1 is the index of the picture image that comes straight before an image line
            // containing LiveState; for "[7] image: picture\n[8] image: …LiveState" it yields 7,
            // the index passed to "tap".
            var cover = Regex.Match(list, @"\[(\d+)\] image: picture\n\[\d+\] image: [^\n]*LiveState").Groups[1].Value;
            Assert.Contains("=== TerminalVideoPage ===", app.Do("tap " + cover));
            var live = TerminalsTests.Shown<LivePageViewModel>(app);
            // Each Until is followed by an assertion on the same condition, which fails if the
            // wait ended without it.
            TerminalsTests.Until(app, () => live.LiveArea.Player?.TerminalVideoStatus == LiveStatus.Connected);
            Assert.Equal(LiveStatus.Connected, live.LiveArea.Player.TerminalVideoStatus);
            // The server must have recorded the doctor's account as watching term-01, not just the
            // page reaching Connected.
            Assert.True(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.DoesNotContain("Connecting to the live video", app.Settle());

            app.Do("back");
            // Going back must end the watching on the server, which may happen later than the back
            // itself.
            TerminalsTests.Until(app, () => !TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.False(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
        });

        [Fact]
        public Task RemoteControlGetsTheTerminalsCommandsAndAModeKeyChangesItsMode() => MobileApp.AsAccount("service", "service123", app =>
        {
            app.Do("tap", "Me");
            app.Do("tap", "Settings");
            app.Do("tap", "After-sales");
            app.Do("tap", "switch: off"); // connect to term-01
            app.WaitFor("RemoteControl.png");
            Assert.Contains("=== RemoteServiceLiveView ===", app.Do("tap", "RemoteControl.png"));
            // The page asks for the terminal's live video on a worker thread once it shows.
            TerminalsTests.Until(app, () => TerminalHandlers.IsWatching("term-01", "acc-service"));
            Assert.True(TerminalHandlers.IsWatching("term-01", "acc-service"));
            var remote = TerminalsTests.Shown<RemoteServiceLiveViewModel>(app);
            // The terminal reports its panel: the keys the page's buttons look up (added one by one, Freeze last).
            TerminalsTests.Until(app, () => remote.Modes.Any(m => m.Description == "Freeze"));
            // The order checked is the order in which the terminal reported the keys.
            Assert.Equal(new[] { "Harmonic", "B", "M", "CF", "PW", "Freeze" }, remote.Modes.Select(m => m.Description));
            // B starts checked before any key is tapped.
            Assert.Equal("Checked", remote.Modes.Single(m => m.Description == "B").DisplayValue);

            app.Do("tap", "button: M");
            // Tapping M must check M and clear B, so only one mode is checked at a time.
            TerminalsTests.Until(app, () => remote.Modes.Single(m => m.Description == "M").DisplayValue == "Checked");
            Assert.Equal("Checked", remote.Modes.Single(m => m.Description == "M").DisplayValue);
            Assert.Equal(string.Empty, remote.Modes.Single(m => m.Description == "B").DisplayValue);
            app.Do("back");
        }, app => AfterSalesHandlers.Connected.Clear());

        [Fact]
        public Task TheRemoteControlsDepthButtonSelectsDepthNotHarmonic() => MobileApp.AsAccount("service", "service123", app =>
        {
            app.Do("tap", "Me");
            app.Do("tap", "Settings");
            app.Do("tap", "After-sales");
            app.Do("tap", "switch: off"); // connect to term-01
            app.WaitFor("RemoteControl.png");
            Assert.Contains("=== RemoteServiceLiveView ===", app.Do("tap", "RemoteControl.png"));
            var remote = TerminalsTests.Shown<RemoteServiceLiveViewModel>(app);
            TerminalsTests.Until(app, () => remote.Modes.Any(m => m.Description == "Freeze"));

            app.Do("tap", "button: Depth");
            // Depth must be selected without HAR also becoming selected.
            TerminalsTests.Until(app, () => remote.DepthModelIsSelected);
            Assert.True(remote.DepthModelIsSelected);
            Assert.False(remote.HARModelIsSelected);
            app.Do("back");
        }, app => AfterSalesHandlers.Connected.Clear());

        [Fact]
        public Task ALiveMessageInAChatOpensTheTerminalsVideoUntilItIsClosed() => MobileApp.AsAccount("doctor", "doctor123", app =>
        {
            // Shares term-01 into the chat with Maria: the chat's + > Live, the terminal picker's row.
            app.Do("tap", "Community");
            app.Do("tap", "button: Contacts");
            app.Do("tap", "Maria Ionescu");
            app.Do("tap", "Send message");
            app.Do("tap", "MoreFeature.png");
            // The trailing newline ties the match to the line that ends with Live.
            app.Do("tap", "Live\n");
            app.WaitFor("Ultrasound room 1");
            var chat = app.Do("tap", "Ultrasound room 1");
            Assert.Contains("=== ChatTablePage ===", chat);
            Assert.Contains("PlayLive.png", chat); // the live message with the terminal
            Assert.Contains("Ultrasound room 1", chat);
            // Before the live message is tapped, the chat shows no video.
            Assert.DoesNotContain("CloseVideo.png", app.Settle());

            app.Do("tap", "Tap to watch live");
            TerminalsTests.Until(app, () => TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.True(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.Contains("CloseVideo.png", app.WaitFor("CloseVideo.png")); // the chat's video of the terminal
            // The page's connecting text goes away only once pictures reach the player.
            TerminalsTests.Until(app, () => !app.Settle().Contains("Connecting to the live video")); // its pictures arrive
            Assert.DoesNotContain("Connecting to the live video", app.Settle());

            // Closing the chat's video must end the watching and remove the close button.
            app.Do("tap", "CloseVideo.png");
            TerminalsTests.Until(app, () => !TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.False(TerminalHandlers.IsWatching("term-01", "acc-doctor"));
            Assert.DoesNotContain("CloseVideo.png", app.Settle());
        });

        [Fact]
        public void AFrameOfATerminalAndItsCameraSplitsIntoTheirTwoImages()
        {
            var frame = new LiveDataBytes();
            System.GC.SuppressFinalize(frame); // its finalizer hands its bitmap to the app's platform manager
            // The eight bytes put the terminal's image first and the camera's after it, as the two
            // assertions below show.
            frame.Update(new byte[] { 1, 1, 1, 1, 2, 2, 2, 2 }, 4, 4, 1, 1, 1);
            Assert.Equal(new byte[] { 1, 1, 1, 1 }, frame.TerminalData);
            Assert.Equal(new byte[] { 2, 2, 2, 2 }, frame.CameraData);
        }
    }
}
