/*
 * Wraps one ClientLeaf connection for an administrator session. The constructor registers the
 * admin message tags and hooks GetAccountDataMessage into the leaf, so the leaf can ask for the
 * current account data. Login sends an AdminLoginRequest and stores the returned account and
 * session ids. On success it starts a HeartRateKeeper and builds the user, organization and
 * terminal managers, which all share the same leaf and account id. DisposeResources closes the
 * leaf and stops any keeper. The three manager properties stay null until the first successful
 * login.
 */
using System;
using System.Linq;
using System.Text;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Admin.Login;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.vCloud.Protocol.Messages.Login;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager.AdminClients
{
    public class AdminClient
    {
        private string _userName;
        private string _password;
        private LoginSource _loginSource;
        private string _accountSessionId;
        private string _accountId;
        private AdminType _adminType;
        private HeartRateKeeper _heartRateKeeper;
        /// <summary>
        /// HeartRateKeeper uses this value as minutes between beats, through TimeSpan.FromMinutes.
        /// </summary>
        private readonly int _heartRateTime;
        private readonly ClientLeaf _clientLeaf;

        public string AdminId => _accountId;
        public string AdminName => _userName;
        public AdminType AdminType => _adminType;
        public UserManager UserManager { get; private set; }
        public OrganizationManager OrganizationManager { get; private set; }
        public TerminalManager TerminalManager { get; private set; }

        public AdminClient(ITcpCreator tcpCreator, int heartRateTime)
        {
            _heartRateTime = heartRateTime;
            if (tcpCreator == null)
            {
                throw new ArgumentNullException(nameof(tcpCreator));
            }
            AdminTagsInitializer.Initialize();
            _clientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Single, tcpCreator);
            // The callback reads the fields each time it is invoked; before any login it sends
            // empty strings for the id, name and session.
            _clientLeaf.RegisterGetAccountDataMessageFunc(GetAccountDataMessage);
        }

        public LoginStatus Login(string userName, string password, LoginSource loginSource, bool force)
        {
            // Name, password and source are stored even if the login then fails or gets no reply.
            _userName = userName;
            _password = password;
            _loginSource = loginSource;

            var message = new AdminLoginRequest { Name = userName, Password = password, Source = loginSource, Force = force };
            var resultMessage = _clientLeaf.Send(message, 10000);
            var loginResult = LoginResult.Convert(resultMessage);
            // A null conversion result leaves the ids unchanged and yields LoginStatus.Unknown.
            if (loginResult != null)
            {
                // The ids are overwritten for any converted reply, whatever its status.
                _accountId = loginResult.AccountId;
                _accountSessionId = loginResult.AccountSessionId;
                if (loginResult.Status == LoginStatus.Success)
                {
                    // A second successful login stops the earlier keeper before starting another.
                    _heartRateKeeper?.Stop();
                    _heartRateKeeper = new HeartRateKeeper(loginResult.AccountSessionId, _clientLeaf, _heartRateTime);
                    _heartRateKeeper.Start();
                    // Each successful login replaces all three managers with new instances bound
                    // to the new account id.
                    UserManager = new UserManager(_accountId, _clientLeaf);
                    OrganizationManager = new OrganizationManager(_accountId, _clientLeaf);
                    TerminalManager = new TerminalManager(_accountId, _clientLeaf);
                }

                return loginResult.Status;
            }

            return LoginStatus.Unknown;
        }

        private Message GetAccountDataMessage()
        {
            var message = new ClientAccountMessage
            {
                AccountId = _accountId ?? string.Empty,
                AccountName = _userName ?? string.Empty,
                SessionId = _accountSessionId ?? string.Empty,
                Source = _loginSource
            };
            return message;
        }

        public void DisposeResources()
        {
            _clientLeaf.Close();
            // The null-conditional lets this run before any successful login, when no keeper
            // exists.
            _heartRateKeeper?.Stop();
        }
    }
}
