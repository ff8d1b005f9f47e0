/*
 * Logs an administrator into the server over a ClientLeaf and keeps the session alive with a
 * background heartbeat. The constructor registers SetAccountDataToMessage with the leaf. Login
 * stores the name, source, account id and session id, and that callback copies them into each
 * ClientRequestMessage it is given. Only a login answered with LoginStatus.OK starts a new
 * HeartRateKeeper and builds the user, organization and terminal managers, all sharing one leaf
 * and account id; before that they are null. DisposeResources closes the leaf and stops the
 * keeper.
 */
using System;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.vCloud.Protocol.Messages.Admin.Login;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.vCloud.Protocol.Messages.Login;

namespace Alsaren.vCloud.Common.Client.Managers.BasicDataManager.AdminClients
{
    /// <summary>
    /// Holds one admin session. Each Login call overwrites the fields, so a later login replaces
    /// the identity that SetAccountDataToMessage attaches.
    /// </summary>
    public class AdminClient
    {

        #region Fields

        /// <summary>
        /// _userName, _password and _loginSource keep the values from the last Login call, whatever
        /// its result. _accountSessionId and _accountId are set only when a reply converts.
        /// </summary>
        private string _userName;
        private string _password;
        private LoginSource _loginSource;
        private string _accountSessionId;
        private string _accountId;
        private AdminType _adminType;

        /// <summary>
        /// Null until the first successful login, and replaced on each later one.
        /// </summary>
        private HeartRateKeeper _heartRateKeeper;

        /// <summary>
        /// HeartRateKeeper waits this many minutes between requests. For example, 5 sends about one
        /// request every five minutes unless Stop ends the wait early.
        /// </summary>
        private readonly int _heartRateTime;

        private readonly ClientLeaf _clientLeaf;

        #endregion

        #region Properties

        public string AdminId
        {
            get { return _accountId; }
        }

        public string AdminName
        {
            get { return _userName; }
        }

        public AdminType AdminType
        {
            get { return _adminType; }
        }

        /// <summary>
        /// Set only by a login that returns OK. It is null before that, and a later failed login
        /// keeps the value from the previous success.
        /// </summary>
        public UserManager UserManager { get; private set; }

        public OrganizationManager OrganizationManager { get; private set; }

        public TerminalManager TerminalManager { get; private set; }

        #endregion
        #region Constructor

        /// <summary>
        /// A null tcpCreator throws before the tag initializer runs or the leaf is built. The leaf
        /// is created in blocking mode, and the account-data callback is registered once here for
        /// the client's lifetime.
        /// </summary>
        public AdminClient(ITcpCreator tcpCreator, int heartRateTime)
        {
            _heartRateTime = heartRateTime;

            if (tcpCreator == null)
                throw new ArgumentNullException("tcpCreator");

            AdminTagsInitializer.Initialize();
            _clientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.Blocking, tcpCreator, null);
            _clientLeaf.RegisterSetAccountDataMessageFunc(SetAccountDataToMessage);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sends an AdminLoginRequest, passing a timeout value of 10000 to Send. When the reply
        /// converts to LoginResult, its account and session ids are stored even if the status is
        /// not OK, and the status is returned as it is. When nothing converts, -1 cast to
        /// LoginStatus is returned and the stored ids are left unchanged.
        /// </summary>
        public LoginStatus Login(string userName, string password, LoginSource loginSource, bool force)
        {
            _userName = userName;
            _password = password;
            _loginSource = loginSource;

            var message = new AdminLoginRequest
            {
                Name = userName,
                Password = password,
                Source = loginSource,
                Force = force
            };

            var reply = LoginResult.Convert(_clientLeaf.Send(message, 10000));
            if (reply != null)
            {
                _accountId = reply.AccountId;
                _accountSessionId = reply.AccountSessionId;
                if (reply.Status == LoginStatus.OK)
                {
                    // A second successful login stops the previous keeper before starting a new
                    // one.
                    _heartRateKeeper?.Stop();
                    _heartRateKeeper = new HeartRateKeeper(reply.AccountSessionId, _clientLeaf, _heartRateTime);
                    _heartRateKeeper.Start();

                    // All three managers get the same leaf and the account id from this reply.
                    UserManager = new UserManager(_accountId, _clientLeaf);
                    OrganizationManager = new OrganizationManager(_accountId, _clientLeaf);
                    TerminalManager = new TerminalManager(_accountId, _clientLeaf);
                }

                return reply.Status;
            }

            return (LoginStatus)(-1);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Registered with the leaf in the constructor. Only a ClientRequestMessage gets
        /// AccountData, built fresh from the current fields at each call; any other message is
        /// returned unchanged.
        /// </summary>
        private Message SetAccountDataToMessage(Message message)
        {
            if (message is ClientRequestMessage requestMessage)
            {
                requestMessage.AccountData = GetAccountDataMessage() as ClientAccountMessage;
                return requestMessage;
            }
            return message;
        }

        /// <summary>
        /// Null fields become empty strings, so before any login the account data carries an empty
        /// id, name and session id with the default LoginSource.
        /// </summary>
        private Message GetAccountDataMessage()
        {
            return new ClientAccountMessage
            {
                AccountId = _accountId ?? string.Empty,
                AccountName = _userName ?? string.Empty,
                SessionId = _accountSessionId ?? string.Empty,
                Source = _loginSource
            };
        }


        #endregion
        /// <summary>
        /// Works before any login, because the keeper is stopped only if one exists.
        /// </summary>
        public void DisposeResources()
        {
            _clientLeaf.Close();
            _heartRateKeeper?.Stop();
        }
    }
    /// <summary>
    /// Runs a loop on a thread-pool task that sends a HeartRateRequest with the stored session id.
    /// After each send it waits for the heartbeat interval or until Stop sets the event, and it
    /// repeats until _stopped is true. A reply whose ResultCode is not Success raises
    /// AccessDenieded on the task's thread.
    /// </summary>
    class HeartRateKeeper
    {
        #region Fields

        private readonly string _sessionId;
        private readonly ClientLeaf _clientLeaf;
        /// <summary>
        /// Start and Stop write this flag on the caller's thread while the loop reads it on the
        /// pool thread, which is why it is volatile.
        /// </summary>
        private volatile bool _stopped = false;
        private readonly int _heartRate;

        #endregion

        #region Events

        public event EventHandler AccessDenieded;

        /// <summary>
        /// A manual-reset event: once Stop sets it, it stays signaled and every later WaitOne
        /// returns at once until Start resets it.
        /// </summary>
        private readonly System.Threading.ManualResetEvent _waitEvent = new System.Threading.ManualResetEvent(false);

        public HeartRateKeeper(string sessionId, ClientLeaf clientLeaf, int heartRate)
        {
            _sessionId = sessionId;
            _clientLeaf = clientLeaf;
            _heartRate = heartRate;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Each call launches a new background loop and returns immediately.
        /// </summary>
        public void Start()
        {
            _stopped = false;
            _waitEvent.Reset();
            DoHeartRate();
        }

        public void Stop()
        {
            _stopped = true;
            // Setting the event ends the current wait at once. Start resets it, so a loop started
            // after Stop still waits between heartbeats.
            _waitEvent.Set();
        }

        #endregion

        #region Private methods

        private void DoHeartRate()
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                while (!_stopped)
                {
                    try
                    {
                        var request = new HeartRateRequest
                        {
                            AccountSessionId = _sessionId
                        };

                        var result = ResultMessage.Convert(_clientLeaf.Send(request, 10000));

                        // A missing reply is raised as an exception so it goes through the same
                        // catch as a send failure; only SendException is logged and every other
                        // error is ignored. A nonzero result code means the server refuses the session.
                        if (result == null)
                            throw new System.IO.InvalidDataException();
                        if (result.ResultCode != ResultCode.Success)
                            OnAccessDenieded();
                    }
                    catch (Exception e)
                    {
                        if (e is Alsaren.IUS.Common.Client.Exceptions.SendException)
                        {
                            Logger.WriteLineError($"DoHeartRate error:{e.InnerException}");
                        }
                    }

                    // The wait comes after the send, so the first request goes out at once. For
                    // example, a _heartRate of 3 spaces requests about three minutes apart, plus
                    // the time Send takes.
                    _waitEvent.WaitOne(TimeSpan.FromMinutes(_heartRate));
                }
            });
        }

        private void OnAccessDenieded()
        {
            AccessDenieded?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
    /// <summary>
    /// The parameterless constructor leaves TotalCount at 0 and Entities null; only the other
    /// constructor can set TotalCount.
    /// </summary>
    public class PagedEntities<T> : IPagedEntities<T> where T : IEntity
    {
        public int TotalCount { get; }
        public System.Collections.Generic.IEnumerable<T> Entities { get; private set; }

        public PagedEntities(int totalCount, System.Collections.Generic.IEnumerable<T> entities)
        {
            TotalCount = totalCount;
            Entities = entities;
        }

        public PagedEntities() { }
    }
    public class UserInfo : IUserInfo
    {
        public string Id { get; set; }
        public System.DateTime CreateTime { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public System.Collections.Generic.IEnumerable<string> OrganizationIds { get; set; }
        public System.Collections.Generic.IEnumerable<string> TerminalIds { get; set; }
        public string CreateAccount { get; set; }
        public Alsaren.vCloud.Protocol.Infrastructures.UserPermissions UserPermission { get; set; }
        public Alsaren.vCloud.Protocol.Infrastructures.RoleType RoleType { get; set; }
    }
}
