using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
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
    /// Issue 6: the client logic started with the Mobile PlatformManager (the host's MobileStart) logs in through
    /// ILoginManager to the stand-in server with an account the server holds, and logs off again. The embedded
    /// Setting.conf points the client at 127.0.0.1:9000, so the stand-in server listens there.
    /// </summary>
    [Collection("Forms")]
    public class ClientLoginTests
    {
        [Fact]
        public async Task MobileClientLogsInThroughTheLoginManagerAndLogsOff()
        {
            using var server = new StandInServer();
            server.Start(9000);
            var data = StartData.Load(Path.Combine(AppContext.BaseDirectory, "Handlers", "start-data.json"));
            LoginHandlers.Register(server, data, "http://127.0.0.1:1/");

            var loop = new UiLoop();
            new Thread(() => loop.Run(null)) { IsBackground = true }.Start();
            var folder = Path.Combine(Path.GetTempPath(), "client-login-" + Guid.NewGuid().ToString("N"));
            try
            {
                loop.Invoke(() => FormsPlatform.Init(loop, Device.Android, folder));
                MobileStart.Run(folder, loop.Invoke, () => { });

                var loginManager = AppManager.Instance.GetManager<ILoginManager>();
                var logins = new TaskCompletionSource<LoginArgs>(TaskCreationOptions.RunContinuationsAsynchronously);
                loginManager.Login += (sender, e) => logins.TrySetResult(e);

                await Task.Run(() => loginManager.AccountLogin(Environment.ProcessId, "doctor", "doctor123", LoginSource.MobileDevice));
                var result = await logins.Task.WaitAsync(TimeSpan.FromSeconds(30));

                Assert.Equal(LoginStatus.LoginSuccess, result.LoginStatus);
                Assert.Equal("acc-doctor", AppManager.Instance.GetManager<IvCloudClientManager>().Account.AccountId);
                Assert.Single(data.Sessions);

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
