using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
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
    /// The Mobile app, started as the host starts it, logs in through ILoginManager to the stand-in server with
    /// an account the server holds (a wrong password or an unknown account is refused), and logs off again.
    /// </summary>
    [Collection("Forms")]
    public class ClientLoginTests
    {
        [Fact]
        public async Task MobileClientLogsInThroughTheLoginManagerAndLogsOff()
        {
            var app = MobileApp.Current;
            Assert.Equal(LoginStatus.WrongPassword, (await app.LogInAsync("doctor", "wrong")).LoginStatus);
            Assert.Equal(LoginStatus.WrongAccount, (await app.LogInAsync("nobody", "doctor123")).LoginStatus);
            var result = await app.LogInAsync("doctor", "doctor123");

            Assert.Equal(LoginStatus.LoginSuccess, result.LoginStatus);
            Assert.Equal("acc-doctor", app.Manager<IvCloudClientManager>().Account.AccountId);
            Assert.Contains("acc-doctor", app.Data.Sessions.Values);
            Assert.Contains(ClientPluginContainer.AvailablePlugins, p => p.Type == PluginType.QrCodePage); // MainPage's account tab

            Assert.Equal(LogoffStatus.Success, await app.Manager<ILoginManager>().LogOffAsync());
            Assert.Empty(app.Data.Sessions);
        }

        /// <summary>The server refuses a heartbeat whose session it does not hold: the admin client's keeper says
        /// access is denied.</summary>
        [Fact]
        public async Task ARefusedHeartbeatRaisesAccessDenied()
        {
            var app = MobileApp.Current;
            var leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Normal, new TcpCreator("127.0.0.1", app.Server.Port));
            var keeper = new Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients.HeartRateKeeper("expired", leaf, 1);
            var denied = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            keeper.AccessDenieded += (sender, e) => denied.TrySetResult(true);
            keeper.Start();
            try
            {
                Assert.True(await denied.Task.WaitAsync(TimeSpan.FromSeconds(5)));
            }
            finally
            {
                keeper.Stop();
                leaf.Close();
            }
        }
    }
}
