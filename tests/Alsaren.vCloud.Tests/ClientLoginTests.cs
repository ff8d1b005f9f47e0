using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Mobile;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Stubs.Server;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Stubs.Host;
using Stubs.Host.Mobile;
using Xamarin.Forms;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>
    /// Issue 6: AppManager initialized with the Mobile PlatformManager (over the host's device stand-ins, without the
    /// Forms app and pages) logs in through ILoginManager to the stand-in server with an account the server holds, and
    /// logs off again. The stand-in server takes a free port; the client is switched to it the way the server setting page
    /// does it (a custom server address made the default, then the client leaf reset).
    /// </summary>
    [Collection("Forms")]
    public class ClientLoginTests
    {
        [Fact]
        public async Task MobileClientLogsInThroughTheLoginManagerAndLogsOff()
        {
            using var server = new StandInServer();
            server.Start(0);
            var data = StartData.Load(Path.Combine(AppContext.BaseDirectory, "Handlers", "start-data.json"));
            LoginHandlers.Register(server, data, "http://127.0.0.1:1/");

            var loop = new UiLoop();
            new Thread(() => loop.Run(null)) { IsBackground = true }.Start();
            var folder = Path.Combine(Path.GetTempPath(), "client-login-" + Guid.NewGuid().ToString("N"));
            try
            {
                loop.Invoke(() => FormsPlatform.Init(loop, Device.Android, folder));
                AppManager.FenritorFolder = Path.Combine(folder, AppManager.FenritorFolderName);
                AppManager.DirectoryDcimFolder = Path.Combine(folder, "DCIM");
                Directory.CreateDirectory(AppManager.FenritorFolder);
                Directory.CreateDirectory(AppManager.DirectoryDcimFolder);
                AppManager.Instance.Start(true, true);
                var permissions = new PermissionsHelper
                {
                    RequestPermissionsRecordAudio = () => Task.FromResult(true),
                    RequestPermissionsCamera = () => Task.FromResult(true),
                    RequestPermissionsReadContacts = () => Task.FromResult(true),
                    RequestPermissionsReadPhoto = () => Task.FromResult(true),
                    HasPermission = permission => true,
                };
                var platformManager = new PlatformManager(() => { }, folder, new DbHelper(), new ImageHelper(),
                    () => new HintMessageIndicator(), new ContactsHelper(), new KeyboardHelper(), new PushHelper(),
                    new MediaHelper(), new AudioPlayHelper(), new CameraHelper(), new LivePlayManager(),
                    new AudioPlayer(), OSType.Android, new QrCodeImageCreator(), () => { }, loop.Invoke,
                    () => Path.Combine(folder, "Fonts"), 1f, () => Task.CompletedTask,
                    keepWake => { }, statusBarVisible => { }, permissions, shareInfo => { }, appName => false);
                await Task.Run(() => AppManager.Instance.Initialize(platformManager));
                AppManager.Instance.WaitIntialized();
                platformManager.AppRootFolderPath = folder;

                var serverConfig = AppManager.Instance.GetManager<IClientServerConfigManager>().ServerConfig;
                var address = "127.0.0.1:" + server.Port;
                serverConfig.AddServerAddress(address);
                serverConfig.DedaultServerUrl = serverConfig.ServerUrls.First(u => u.ServerAddress == address);
                AppManager.Instance.GetManager<IvCloudClientManager>().ResetClientLeafWithLock();

                var loginManager = AppManager.Instance.GetManager<ILoginManager>();
                var logins = new TaskCompletionSource<LoginArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
                loginManager.Login += (sender, e) => logins.TrySetResult(e);

                await Task.Run(() => loginManager.AccountLogin(Environment.ProcessId, "doctor", "doctor123", LoginSource.MobileDevice));
                var result = await logins.Task.WaitAsync(TimeSpan.FromSeconds(30));

                Assert.Equal(LoginStatus.LoginSuccess, result.LoginStatus);
                Assert.Equal("acc-doctor", AppManager.Instance.GetManager<IvCloudClientManager>().Account.AccountId);
                Assert.Contains("acc-doctor", data.Sessions.Values);
                Assert.Contains(ClientPluginContainer.AvailablePlugins, p => p.Type == PluginType.QrCodePage); // MainPage's account tab

                Assert.Equal(LogoffStatus.Success, await loginManager.LogOffAsync());
                Assert.Empty(data.Sessions);
            }
            finally
            {
                loop.Stop();
            }
        }
    }
}
