using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Alsaren.vCloud.Common.Storage.Download;
using Alsaren.vCloud.Mobile;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>The main page after a log-in, Home, a restart, the upgrade check.</summary>
    [Collection("Forms")]
    public class MainPageTests
    {
        /// <summary>The account's features make the main page's tabs (the Live plugin has none) and its header count.</summary>
        [Theory]
        [InlineData("doctor", "doctor123", "Home,Community,Exams,Training,Me")]
        [InlineData("nurse", "nurse123", "Home,Community,Training,Me")]
        public Task MainPageShowsATabPerFeature(string name, string password, string tabs) => MobileApp.AsAccount(name, password, app =>
        {
            string shown = null;
            var count = 0;
            app.Loop.Invoke(() =>
            {
                var tabView = ((MainPage)app.App.MainPage).FindByName<SfTabView>("CustomTabView");
                shown = string.Join(",", tabView.Items.Select(i => i.Title));
                count = tabView.VisibleHeaderCount;
            });
            Assert.Equal(tabs, shown);
            Assert.Equal(tabs.Split(',').Length, count);
        });
    
        /// <summary>After a log-in the server names its storage (GetStorageServerRequest2) and signs each file: a
        /// file uploaded through the message center is stored there and comes back by its token.</summary>
        [Fact]
        public Task UploadGoesToTheServersStorage() => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            var content = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
            var token = await app.Manager<IvCloudClientManager>().MessageCenter.UploadFileAsync(content);
            Assert.Contains(app.Storage.Url + "files/", token);
            Assert.Equal(content, DownloadHelper.GetFile(token).GetBytes());
        });
    
        /// <summary>The login page's Terms of Use link (a span of its formatted text) opens the document page, whose web
        /// view, after a log-in, loads the document from the home page domain the server named.</summary>
        [Fact]
        public async Task TermsOfUseLinkOpensItsDocumentFromTheHomePageDomain()
        {
            var app = MobileApp.Current;
            app.LogInOnScreen("nurse", "nurse123");
            await app.Manager<ILoginManager>().LogOffAsync();
            app.WaitFor("button: Log in");
            var page = app.Do("tap", "link: Terms of Use");
            Assert.Contains("=== UserDocumentPage ===", page);
            var address = System.Text.RegularExpressions.Regex.Match(page, @"web page: (\S+)").Groups[1].Value;
            Assert.Equal(app.Storage.Url + "UsageProtocol", address);
            using var web = new System.Net.Http.HttpClient();
            Assert.Contains("<h1>Terms of Use</h1>", await web.GetStringAsync(address));
            Assert.Contains("button: Log in", app.Do("back"));
        }
    
        /// <summary>A restart while logged in: the main page logs in with the last login's profile (its auto-login,
        /// under the busy pop-up) and the login page that the start shows closes, as after a log-in.</summary>
        [Fact]
        public async Task AutoLoginOfARestartShowsTheMainPage()
        {
            var app = MobileApp.Current;
            app.LogInOnScreen("nurse", "nurse123");
            var profile = app.Manager<ILocalDataManager>().ProfileOfLastLogin;
            Assert.True(profile.AutoLogin);
            await app.Manager<ILoginManager>().LogOffAsync();
            try
            {
                Assert.Contains("=== LoginPage ===", app.WaitFor("button: Log in"));
                app.Loop.Invoke(() => ((MainPageViewModel)app.App.MainPage.BindingContext).LoadData(profile, () => { }));
                var screen = app.WaitFor("button: Me");
                Assert.Contains("=== MainPage ===", screen);
                Assert.Contains("button: Training", screen);
            }
            finally
            {
                await app.Manager<ILoginManager>().LogOffAsync();
            }
        }
    
        /// <summary>Home shows the server's banners and its publicity text and picture, the pictures from the
        /// stand-in storage.</summary>
        [Fact]
        public Task HomeShowsTheServersBannersAndPublicity() => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            var home = (FrontPageViewModel)ClientPluginContainer.AvailablePlugins.First(p => p.Type == PluginType.FrontPage).ViewModel;
            for (var i = 0; i < 100 && (home.ImageData == null || home.Banners.Count < 2 || home.Banners.Any(b => b.ImageData == null)); i++)
                await Task.Delay(100);
            Assert.Equal(new[] { "Remote consultation", "Ultrasound training" }, home.Banners.Select(b => b.Name));
            var stored = System.IO.Path.Combine(app.Folder, "storage", "files", "frontpage_remote-consultation.png");
            Assert.Equal(System.IO.File.ReadAllBytes(stored), home.Banners[0].ImageData);
            Assert.False(home.ShowDefaultImage);
            Assert.Equal(app.Data.Publicity.Text1, home.WeChatDescription);
            Assert.NotNull(home.ImageData);
        });
    
        /// <summary>Settings > Check for updates: with no newer version on the server the app has the latest; with one,
        /// the new-version note shows its description and confirming downloads the package from the server's storage
        /// to its end.</summary>
        [Fact]
        public async Task UpgradeCheckOffersTheServersNewerVersionAndDownloadsIt()
        {
            var app = MobileApp.Current;
            var upgrader = app.Manager<IvCloudClientManager>().Upgrader;
            var found = new List<VersionCheckStatus>();
            EventHandler<NewVersionFoundEventArgs> onFound = (sender, e) => found.Add(e.VersionCheckStatus);
            upgrader.NewVersionFound += onFound;
            var package = System.IO.Path.Combine(upgrader.UpgradeFolder, "vCloudUpgrade_2.0.0.0.apk");
            await MobileApp.AsAccount("doctor", "doctor123", async app =>
            {
                app.Do("tap", "button: Me");
                app.Do("tap", "Settings");
                app.Do("tap", "Check for updates");
                Assert.Equal(new[] { VersionCheckStatus.CurrentIsLatestVersion }, found);

                app.Data.Upgrade = new UpgradeData { Version = "2.0.0.0", Descriptions = { ["English"] = "Faster exam uploads." } };
                Assert.Contains("Faster exam uploads.", app.Do("tap", "Check for updates"));
                Assert.Equal(VersionCheckStatus.FoundNewVersion, found.Last());
                app.Do("tap", "button: Confirm");
                for (var i = 0; i < 100 && !System.IO.File.Exists(package); i++)
                    await Task.Delay(100);
                // The download page closes on the upgrader's DownloadFinished, raised on its task after the package is moved in place.
                TerminalsTests.Until(app, () => !app.Settle().Contains("DownloadNewVersionPage"));
                Assert.DoesNotContain("DownloadNewVersionPage", app.Settle());
                Assert.Equal(1080000, new System.IO.FileInfo(package).Length);
            }, app =>
            {
                upgrader.NewVersionFound -= onFound;
                app.Data.Upgrade = null;
                System.IO.File.Delete(package);
            });
        }
    
        /// <summary>Hold-to-talk in a chat (the text screen's press and release, the recorder stand-in): a voice
        /// message of the held length shows in the open chat.</summary>
        [Fact]
        public Task HoldToTalkRecordsAVoiceMessageOfTheHeldLength() => MobileApp.AsAccount("doctor", "doctor123", async app =>
        {
            app.Do("tap", "Community");
            app.Do("tap", "button: Contacts");
            app.Do("tap", "Maria Ionescu");
            app.Do("tap", "button: Send message");
            app.Do("tap", "Speaker.png"); // to voice input
            app.Do("press", "(press N / release N)");
            await Task.Delay(1500);
            app.Do("release", "(press N / release N)");
            var seconds = System.Text.RegularExpressions.Regex.Match(app.WaitFor("MyVoiceAnimation"), @"\] (\d+)'\n").Groups[1].Value;
            Assert.InRange(int.Parse(seconds), 2, 6);
        });
    }
}
