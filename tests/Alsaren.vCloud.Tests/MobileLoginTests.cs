using System;
using System.IO;
using System.Threading;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Stubs.Server;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Stubs.Host;
using Stubs.Host.Mobile;
using Xamarin.Forms;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    /// <summary>The Mobile app started as the host does, its LoginManager logging in and out against stubs/Server.</summary>
    [Collection("Forms")]
    public class MobileLoginTests
    {
        [Fact]
        public void LoginManagerLogsInWithTheServersPasswordAndLogsOff()
        {
            using var server = new StandInServer();
            server.Start(0);
            var data = StartData.Load(Path.Combine(AppContext.BaseDirectory, "Handlers", "start-data.json"));
            LoginHandlers.Register(server, data, "http://127.0.0.1:1/");
            var loop = new UiLoop();
            new Thread(() => loop.Run(null)) { IsBackground = true }.Start();
            var folder = Path.Combine(Path.GetTempPath(), "mobile-login-" + Guid.NewGuid().ToString("N"));
            try
            {
                loop.Invoke(() => FormsPlatform.Init(loop, Device.Android, folder));
                MobileStart.Run(folder, loop.Invoke, () => { });
                // The embedded Setting.conf names 127.0.0.1:9000; this test's server listens on a free port.
                var serverConfig = AppManager.Instance.GetManager<IClientServerConfigManager>().ServerConfig;
                serverConfig.DedaultServerUrl = new ServerUrlItem("Test", "127.0.0.1:" + server.Port, true);
                AppManager.Instance.GetManager<IvCloudClientManager>().ResetClientLeafWithLock();
                var loginManager = AppManager.Instance.GetManager<ILoginManager>();

                loginManager.AccountLogin(0, "doctor", "wrong", LoginSource.MobileDevice);
                Assert.Equal(LoginStatus.WrongPassword, loginManager.LoginArgs.LoginStatus);
                loginManager.AccountLogin(0, "doctor", "doctor123", LoginSource.MobileDevice);
                Assert.Equal(LoginStatus.LoginSuccess, loginManager.LoginArgs.LoginStatus);
                Assert.Single(data.Sessions);

                Assert.Equal(LogoffStatus.Success, loginManager.LogOffAsync(true, true).GetAwaiter().GetResult());
                Assert.Empty(data.Sessions);
                Assert.Null(loginManager.LoginArgs);
            }
            finally
            {
                loop.Stop();
            }
        }
    }
}
