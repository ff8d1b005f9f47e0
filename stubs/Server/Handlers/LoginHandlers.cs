// stubs/Server — stand-in for the vCloud server: answers the requests of the app's start and login flow (server
// selection, login with the password checked against the data file, heartbeat, log off) from StartData.
using System;
using System.Linq;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.vCloud.Protocol.Messages.Login;
using Alsaren.vCloud.Protocol.Messages.ServerRegistry;

namespace Alsaren.vCloud.Stubs.Server.Handlers
{
    public static class LoginHandlers
    {
        /// <summary>
        /// Wires the start and login handlers (and the account and tab data ones) into the server.
        /// </summary>
        public static void Register(StandInServer server, StartData data, string storageUrl)
        {
            ClientTagsInitializer.Initialize();
            var handlers = server.Handlers;
            var address = "127.0.0.1:" + server.Port;
            // One server: never a customer-dedicated one.
            handlers.Register<CheckIpIsCustomServerRequest>((request, leaf) => new CheckIpIsCustomServerResult
            {
                IsCustomServer = false,
                ServerInfo = new CheckIpIsCustomServerResultServerInfoMessage { Name = "FenritorServer", ServerAddress = address },
            });
            handlers.Register<GetSpecifiedUrlByAccountInfoRequest>((request, leaf) => new GetSpecifiedUrlByAccountInfoResult
            {
                ServerName = "FenritorServer",
                ServerUrl = address,
            });
            handlers.Register<GetUserLoginAuthTypeRequest>((request, leaf) => new GetUserLoginAuthTypeResult
            {
                AuthType = LoginAuthType.None,
            });
            // ClientLoginRequest2 and ClientLogoffRequest share their base classes' tags and Convert.
            handlers.Register<LoginRequest2>((request, leaf) => Login(server, data, request.Name, request.Password, leaf));
            handlers.Register<ClientLoginRequest3>((request, leaf) => Login(server, data, request.Name, request.Password, leaf));
            handlers.Register<LoginRequest4>((request, leaf) => Login(server, data, request.Name, request.Password, leaf));
            handlers.Register<GetHomePageDomainRequest>((request, leaf) => new GetHomePageDomainResult { Domain = storageUrl });
            handlers.Register<FindRegisterConfigsRequest>((request, leaf) => new FindRegisterConfigsResult
            {
                RegisterConfigs = new System.Collections.Generic.List<RegisterConfigMessage>(),
            });
            handlers.Register<HeartRateRequest>((request, leaf) =>
                data.Sessions.ContainsKey(request.AccountSessionId ?? string.Empty) ? CCR.OK : (Message)CCR.SessionUnauthenticated);
            handlers.Register<LogoffRequest>((request, leaf) => Logoff(data, request));
            AccountHandlers.Register(server, data, storageUrl);
            MyAccountHandlers.Register(server, data);
        }

        private static Message Login(StandInServer server, StartData data, string name, string password, ServerLeaf leaf)
        {
            var account = data.FindByName(name);
            var status = account == null ? LoginStatus.WrongAccount
                : account.Password != password ? LoginStatus.WrongPassword
                : LoginStatus.Success;
            var sessionId = status == LoginStatus.Success ? Guid.NewGuid().ToString("N") : string.Empty;
            if (status == LoginStatus.Success)
            {
                data.Sessions[sessionId] = account.Id;
                MyAccountHandlers.ReplaceConnections(server, data, account.Id, sessionId, leaf);
                data.LeafIds[account.Id] = leaf.Id;
            }

            Console.WriteLine($"login {name}: {status}");
            return new LoginResult2
            {
                Status = status,
                AccountId = status == LoginStatus.Success ? account.Id : string.Empty,
                AccountSessionId = sessionId,
            };
        }

        private static Message Logoff(StartData data, LogoffRequest request)
        {
            var account = data.FindByName(request.Name);
            if (account == null)
            {
                return new LogoffResult { Status = LogoffStatus.WrongAccount };
            }

            if (account.Password != request.Password)
            {
                return new LogoffResult { Status = LogoffStatus.WrongPassword };
            }

            var sessionId = request.AccountData?.SessionId;
            data.Sessions.TryRemove(sessionId ?? string.Empty, out _);
            Console.WriteLine($"log off {account.Name}");
            return new LogoffResult { Status = LogoffStatus.Success };
        }

        /// <summary>
        /// The account of the session a request carries, or null when the session is unknown.
        /// </summary>
        public static AccountData AccountOf(StartData data, Message request)
        {
            var accountData = (request as ClientRequestMessage)?.AccountData;
            return accountData != null && data.Sessions.TryGetValue(accountData.SessionId ?? string.Empty, out var id)
                ? data.FindById(id)
                : null;
        }
    }
}
