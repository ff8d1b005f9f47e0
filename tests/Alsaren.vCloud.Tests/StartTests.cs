using System.IO;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.vCloud.Protocol.Messages.Login;
using Alsaren.vCloud.Stubs.Server;
using Alsaren.vCloud.Stubs.Server.Handlers;
using Xunit;

namespace Alsaren.vCloud.Tests
{
    public class StartTests
    {
        private static StandInServer StartServer(out StartData data)
        {
            var server = new StandInServer();
            server.Start(0);
            data = StartData.Load(Path.Combine(System.AppContext.BaseDirectory, "Handlers", "start-data.json"));
            LoginHandlers.Register(server, data, "http://127.0.0.1:1/");
            return server;
        }

        private static LoginResult2 Login(ClientLeaf leaf, string name, string password) =>
            LoginResult2.Convert(leaf.Send(new ClientLoginRequest2 { Name = name, Password = password, Source = LoginSource.MobileDevice }, 10000));

        [Fact]
        public void LogInChecksThePasswordAndLogOffEndsTheSession()
        {
            using var server = StartServer(out var data);
            var leaf = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, new TcpCreator("127.0.0.1", server.Port));

            Assert.Equal(LoginStatus.WrongPassword, Login(leaf, "doctor", "wrong").Status);
            Assert.Equal(LoginStatus.WrongAccount, Login(leaf, "nobody", "doctor123").Status);
            var login = Login(leaf, "doctor", "doctor123");
            Assert.Equal(LoginStatus.Success, login.Status);
            Assert.Equal("acc-doctor", login.AccountId);
            Assert.True(data.Sessions.ContainsKey(login.AccountSessionId));

            var logoff = new ClientLogoffRequest { Name = "doctor", Password = "doctor123", Source = LoginSource.MobileDevice };
            logoff.AccountData = new Protocol.Messages.ClientAccountMessage { AccountId = login.AccountId, SessionId = login.AccountSessionId };
            Assert.Equal(LogoffStatus.Success, LogoffResult.Convert(leaf.Send(logoff, 10000)).Status);
            Assert.False(data.Sessions.ContainsKey(login.AccountSessionId));
            leaf.Close();
        }
    }
}
