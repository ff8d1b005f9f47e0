/*
 * Keeps one client connection to the cloud server alive and runs account login, registration,
 * password recovery and logout over it. The Leaf setter is the hub: assigning a leaf tears down
 * the old connection, its keepers and feature modules, then hooks message handling and a
 * ConnectionKeeper onto the new one. Logins send a request through Leaf, then start a heartbeat
 * and initialize every feature module with the returned account id. When the keeper reports the
 * link offline, OnOfflined rebuilds the leaf and logs back in with stored credentials. Most
 * operations run under one shared lock, so logins and leaf swaps never interleave.
 */
using System;
using System.Threading.Tasks;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Transfer;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;

using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Login;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient
{
    internal class vCloudClientManager : ClientManager, IvCloudClientManager
    {
        /// <summary>
        /// Interval passed to every HeartRateKeeper created after a successful login.
        /// </summary>
        private const int HeartRateTime = 1;

        /// <summary>
        /// Guards the leaf swap and the stored session fields; C# lock is reentrant, so OnOfflined
        /// can call Login or VisitorLogin on the same thread without deadlocking.
        /// </summary>
        private readonly object _clientLoker = new object();
        private string _currentUniqueCode = string.Empty;
        /// <summary>
        /// Recreated each time a non-null leaf is assigned; its Offlined event drives OnOfflined.
        /// </summary>
        private ConnectionKeeper _connectionKeeper;
        /// <summary>
        /// Exists only after a successful login on a Dual-mode leaf; OnOfflined stops it and sets
        /// it to null.
        /// </summary>
        private HeartRateKeeper _heartRateKeeper;
        /// <summary>
        /// Replaced each time a leaf is rebuilt, so the current server address and port from the
        /// system manager are read again.
        /// </summary>
        private ITcpCreator _tcpCreator;

        #region member
        /// <summary>
        /// Set by Login and VisitorLogin, and read by the reconnect path, the notification handlers
        /// and GetAccountDataMessage.
        /// </summary>
        private LoginSource _loginSource;
        private string _sessionId;
        private ClientLeaf _leaf;
        /// <summary>
        /// Stored by Login so OnOfflined can log in again and RunVideoManagement can pass it to the
        /// child process.
        /// </summary>
        private string _password;
        private string _accountName;
        private string _accountId;
        private ISystemManager _systemManager;
        private ClientAccountMessage _accountDataMessage;

        public ClientAccountMessage AccountDataMessage => _accountDataMessage;

        #endregion

        /// <summary>
        /// Raised from OnOfflined before the reconnect attempt, but only when a last-login profile
        /// exists.
        /// </summary>
        public event EventHandler AccountRelogining;
        /// <summary>
        /// Raised only after an automatic re-login inside OnOfflined returns Success.
        /// </summary>
        public event EventHandler AccountRelogin;
        public event EventHandler ConnectionReplaced;
        public event EventHandler<string> AccountPasswordChanged;

        /// <summary>
        /// Raised only when an automatic visitor re-login returns ReconnectionFailed; other failure
        /// statuses are only logged.
        /// </summary>
        public event EventHandler<LoginStatus> VisitorReloginFail;
        public event EventHandler<bool> ScanLoginState;

        #region Properties

        /// <summary>
        /// False whenever Leaf is null, which happens after disposal or after a notification
        /// handler clears Leaf for a non-mobile source.
        /// </summary>
        public bool IsConnected => Leaf != null && Leaf.Online;

        public ServerNetWork NetworkType { get; set; }

        public IUpgrader Upgrader { get; private set; }

        public IRemedical Remedical { get; }

        public IRemoteDiagnosis RemoteDiagnosis { get; }

        public ICommunity Community { get; }

        public IMessageCenter MessageCenter { get; }

        public IAccount Account { get; }

        public IReport Report { get; }

        public IShare Share { get; }

        public ILive Live { get; }

        public IWorkOrderSystem WorkOrderSystem { get; }

        public ITraining Training { get; }

        public IDataStatistics DataStatistics { get; }

        public IAssignTerminal AssignTerminal { get; }

        public ILiveTalking LiveTalking { get; }

        public IAfterSales AfterSales { get; }

        public ICarotid Carotid { get; }

        public ITeaching Teaching { get; }

        public IAIDiagnosis AIDiagnosis { get; }

        public ClientLeaf Leaf
        {
            get { return _leaf; }
            // Assigning the same instance does nothing, so a repeated assignment never closes a
            // live connection.
            set
            {
                if (!ReferenceEquals(_leaf, value))
                {
                    if (null != _leaf)
                    {
                        // Old-leaf teardown happens before the new leaf is stored: the heartbeat
                        // and keeper are stopped and unsubscribed first, so neither can act on a
                        // closed leaf or raise Offlined for it.
                        _heartRateKeeper?.Stop();

                        if (null != _connectionKeeper)
                        {
                            _connectionKeeper.Offlined -= OnOfflined;
                            _connectionKeeper.Stop();
                        }

                        _leaf.MessageArrived -= OnMessageArrived;
                        _leaf.Close();

                        // Each feature module listed here is disposed whenever the leaf is
                        // replaced or cleared; Login and VisitorLogin initialize the modules again
                        // on the new leaf.
                        Remedical.Dispose();
                        MessageCenter.Dispose();
                        Account.Dispose();
                        Report.Dispose();
                        Community.Dispose();
                        WorkOrderSystem.Dispose();
                        Training.Dispose();
                        LiveTalking.Dispose();
                        AfterSales.Dispose();
                        Share.Dispose();
                        Carotid.Dispose();
                        Teaching.Dispose();
                        DataStatistics.Dispose();
                        RemoteDiagnosis.Dispose();
                    }

                    _leaf = value;

                    if (null != _leaf)
                    {
                        _leaf.MessageArrived += OnMessageArrived;

                        // Every non-null leaf gets its own ConnectionKeeper, built from the leaf
                        // just stored.
                        _connectionKeeper = new ConnectionKeeper(Leaf);
                        _connectionKeeper.Offlined += OnOfflined;
                        _connectionKeeper.Start();
                    }

                    // An existing upgrader is disposed when the leaf is cleared and is otherwise
                    // re-pointed at the new leaf; only when no upgrader exists yet is one created,
                    // as on the first assignment in the constructor.
                    if (this.Upgrader is Upgrader upgrader)
                    {
                        if (value == null)
                            upgrader.Dispose();
                        else
                            upgrader.Reset(_leaf);
                    }

                    if (null != _leaf && null == this.Upgrader)
                        this.Upgrader = new Upgrader(_leaf);
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds every feature module before the first leaf is assigned; with _leaf still null,
        /// that first assignment skips the teardown branch. The leaf's address comes from the
        /// system manager. ClientTagsInitializer.Initialize runs before the first ClientLeaf is
        /// created.
        /// </summary>
        public vCloudClientManager()
        {
            Logger.WriteLineDebug("vCloudClientManager construct begin");
            this.Remedical = new Remedical();
            Logger.WriteLineDebug("vCloudClientManager Remedical end");
            this.RemoteDiagnosis = new RemoteDiagnosis();
            Logger.WriteLineDebug("vCloudClientManager RemoteDiagnosis end");
            this.Community = new Community();
            Logger.WriteLineDebug("vCloudClientManager Community end");
            this.MessageCenter = new MessageCenter();
            Logger.WriteLineDebug("vCloudClientManager MessageCenter end");
            this.Account = new Account();
            Logger.WriteLineDebug("vCloudClientManager Account end");
            this.Report = new Report();
            this.Share = new Share();
            Logger.WriteLineDebug("vCloudClientManager Report end");
            this.Live = new Live();
            Logger.WriteLineDebug("vCloudClientManager Live end");
            this.WorkOrderSystem = new WorkOrderSystem();
            Logger.WriteLineDebug("vCloudClientManager WorkOrderSystem end");
            this.AssignTerminal = new AssignTerminal();
            Logger.WriteLineDebug("vCloudClientManager AssignTerminal end");
            this.Training = new Training();
            Logger.WriteLineDebug("vCloudClientManager Training end");
            this.LiveTalking = new LiveTalking();
            Logger.WriteLineDebug("vCloudClientManager LiveTalking end");
            this.AfterSales = new AfterSales();
            Logger.WriteLineDebug("vCloudClientManager AfterSales end");
            this.Carotid = new Carotid();
            this.Teaching = new Teaching();
            this.DataStatistics = new DataStatistics();
            this.AIDiagnosis = new AIDiagnosis();
            _systemManager = AppManager.Instance.GetManager<ISystemManager>();
            _tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
            Logger.WriteLineDebug("vCloudClientManager _tcpCreator end");
            ClientTagsInitializer.Initialize();
            Logger.WriteLineDebug("vCloudClientManager ClientTagsInitializer.Initialize() end");
            // Assigning through the property starts the ConnectionKeeper and creates the Upgrader
            // for this first leaf.
            Leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, _tcpCreator);
            Logger.WriteLineDebug("vCloudClientManager Leaf end");

            // Each newly built leaf gets this callback, so it can ask for the current account data
            // whenever it needs it.
            Leaf.RegisterGetAccountDataMessageFunc(GetAccountDataMessage);
            Logger.WriteLineDebug("vCloudClientManager construct end");
        }

        #region Private

        /// <summary>
        /// Runs when the ConnectionKeeper raises Offlined. It stops the heartbeat and tries to
        /// build a new online leaf. If one comes up, it logs in again: as a visitor when the
        /// account manager reports a visitor, otherwise with the stored name and password. Any
        /// exception is logged rather than thrown back into the keeper.
        /// </summary>
        private void OnOfflined(object sender, EventArgs eventArgs)
        {
            lock (_clientLoker)
            {
                try
                {
                    // A null Leaf means the client was disposed or deliberately disconnected, so
                    // no reconnect is tried.
                    if (Leaf == null)
                    {
                        return;
                    }
                    Logger.WriteLineInfo("OnOfflined Enter");
                    _heartRateKeeper?.Stop();
                    _heartRateKeeper = null;
                    var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                    if (localDataManager.ProfileOfLastLogin != null)
                    {
                        OnAccountRelogining();
                    }
                    // When TryResetClientLeaf gets a new online leaf, the Leaf setter stops and
                    // unhooks the keeper that raised this event and starts a new one. When it does
                    // not, the old offline Leaf stays and the Online check below skips re-login.
                    TryResetClientLeaf();

                    if (Leaf.Online)
                    {
                        var accountManager = AppManager.Instance.GetManager<IAccountManager>();
                        if (accountManager.IsVisitor && localDataManager.ProfileOfLastLogin != null)
                        {
                            //游客自动重连
                            var status = VisitorLogin(_loginSource, localDataManager.AccountId, _sessionId);
                            if (status == LoginStatus.Success)
                            {
                                OnAccountRelogin();
                            }
                            else if (status == LoginStatus.ReconnectionFailed)
                            {
                                VisitorReloginFail?.Invoke(this, status);
                            }
                            Logger.WriteLineInfo($"ReLogin Status:{status.ToString()}");
                        }
                        else
                        {
                            var loginMng = AppManager.Instance.GetManager<ILoginManager>();
                            var loginArgs = loginMng.LoginArgs;
                            // Account re-login runs only when the login manager's last arguments
                            // were offline or ended with Unknown status, a last-login profile
                            // exists, and both stored credentials are non-blank. The ClientId
                            // saved in the profile is reused so the server sees the same client.
                            if (null != loginArgs
                                && (loginArgs.IsOffLine || loginArgs.LoginStatus == LoginStatus.Unknown)
                                && null != localDataManager.ProfileOfLastLogin
                                && !string.IsNullOrWhiteSpace(_accountName)
                                && !string.IsNullOrWhiteSpace(_password))
                            {
                                var oldClientId = localDataManager.AccountProfileConfig.AccountProfileItem.ClientId;
                                Logger.WriteLineInfo("Auto login after reconnected");
                                if (Login(_accountName, _password, _loginSource, oldClientId) == LoginStatus.Success)
                                {
                                    OnAccountRelogin();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"OnOfflined{ex}");
                }
            }
        }

        /// <summary>
        /// Checks each incoming message against both notification types independently. The OK reply
        /// is sent before handling because each handler replaces or clears Leaf, and the setter
        /// closes the leaf this message arrived on.
        /// </summary>
        private void OnMessageArrived(object sender, MessageArrivedEventArgs e)
        {
            var connectionReplacedNotification = ConnectionReplacedNotification.Convert(e.Message);
            if (null != connectionReplacedNotification)
            {
                e.Reply(CCR.OK);

                OnHandleConnectionReplacedNotification();
            }
            var changeUserPasswordNotification = ChangeUserPasswordNotification.Convert(e.Message);
            if (null != changeUserPasswordNotification)
            {
                e.Reply(CCR.OK);
                OnHandleUserPasswordChangedNotification(changeUserPasswordNotification.AccountId);
            }
        }

        /// <summary>
        /// A mobile source gets a fresh leaf right away without waiting for it to be online; any
        /// other source has Leaf cleared, which tears everything down and stops reconnecting. The
        /// event is raised outside the lock.
        /// </summary>
        private void OnHandleUserPasswordChangedNotification(string accountId)
        {
            lock (_clientLoker)
            {
                if (_loginSource == LoginSource.MobileDevice)
                {
                    _tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
                    Leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, _tcpCreator);

                    Leaf.RegisterGetAccountDataMessageFunc(GetAccountDataMessage);
                }
                else
                {
                    Leaf = null;
                }
            }

            OnAccountPasswordChanged(accountId);
        }

        /// <summary>
        /// Rewrites the last-login profile entry with its process id, account id, name and client
        /// id, with an empty string and the two flags shown, and stores it. AccountPasswordChanged
        /// is raised even when no profile exists.
        /// </summary>
        private void OnAccountPasswordChanged(string accountId)
        {
            var localDataManger = AppManager.Instance.GetManager<ILocalDataManager>();
            var configurationManger = localDataManger.AccountProfileConfig;
            var lastLogin = localDataManger.ProfileOfLastLogin;
            if (lastLogin != null)
            {
                configurationManger.AddOrUpate(lastLogin.ProcessId, lastLogin.AccountId, lastLogin.AccountName,
                    string.Empty, true, false, configurationManger.AccountProfileItem.ClientId);
                localDataManger.Store(configurationManger);
            }
            AccountPasswordChanged?.Invoke(this, accountId);
        }

        /// <summary>
        /// Follows the same mobile-versus-other rule as the password-changed handler, then raises
        /// ConnectionReplaced after the lock is released.
        /// </summary>
        private void OnHandleConnectionReplacedNotification()
        {
            lock (_clientLoker)
            {
                if (_loginSource == LoginSource.MobileDevice)
                {
                    _tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
                    Leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, _tcpCreator);

                    Leaf.RegisterGetAccountDataMessageFunc(GetAccountDataMessage);
                }
                else
                {
                    Leaf = null;
                }
            }

            ConnectionReplaced?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Public entry point for TryResetClientLeaf; the private method expects the caller to
        /// already hold _clientLoker.
        /// </summary>
        public void ResetClientLeafWithLock()
        {
            lock (_clientLoker)
            {
                TryResetClientLeaf();
            }
        }
        /// <summary>
        /// Builds a candidate leaf against the current address and adopts it only if it is online.
        /// An offline candidate is closed and the current Leaf is kept. With no valid address, no
        /// leaf is built, but _tcpCreator has already been replaced.
        /// </summary>
        private void TryResetClientLeaf()
        {
            Logger.WriteLineInfo("TryResetClientLeaf- new TcpCreator");
            _tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
            Logger.WriteLineInfo("TryResetClientLeaf- new ClientLeaf");
            if (_tcpCreator.HasValidIpAddress == false)//连接地址无效，避免因一直循环重连导致app里response json解析报错（该log文件连接地址ip和端口为空）
            {
                return;
            }
            var leaf = new ClientLeaf(new LeafIdContext(), LeafMode.Dual, _tcpCreator);
            if (leaf.Online)
            {
                Leaf = leaf;
                Leaf.RegisterGetAccountDataMessageFunc(GetAccountDataMessage);
            }
            else
            {
                leaf.Close();
            }
            Logger.WriteLineInfo("TryResetClientLeaf- new ClientLeaf end");
        }

        //获取账户信息
        private Message GetAccountDataMessage()
        {
            var accountDataMessage = new ClientAccountMessage
            {
                AccountId = _accountId ?? string.Empty,
                AccountName = _accountName ?? string.Empty,
                SessionId = _sessionId ?? string.Empty,
                Source = _loginSource,
            };
            return accountDataMessage;
        }
        #endregion

        #region Login & Logout & Visitor Login & Visitor Logout

        /// <summary>
        /// Stores the source and credentials before checking the connection, so a later reconnect
        /// in OnOfflined can reuse them even if this call fails. Returns the server's status when a
        /// LoginResult2 comes back. Timeout and not-connected exceptions map to their own statuses.
        /// Returns Unknown when not connected, when there is no result, or on any other exception.
        /// </summary>
        public LoginStatus Login(string accountName, string password, LoginSource loginSource, string clientId, bool isOffine = false)
        {
            lock (_clientLoker)
            {
                _loginSource = loginSource;
                _accountName = accountName;
                _password = password;

                if (IsConnected)
                {
                    //替换服务器后，重新生成leaf连新的服务器
                    bool isSucc = _systemManager.IsReplaceLoginServer();
                    // When the login server has been replaced, a new leaf is tried first so the
                    // request goes to the current address.
                    if (isSucc)
                    {
                        this.TryResetClientLeaf();//获取最新的地址
                    }

                    Logger.WriteLineInfo("Send LoginRequest");
                    var request = new ClientLoginRequest2
                    {
                        Name = accountName,
                        Password = password,
                        Source = loginSource,
                        ClientId = clientId,
                        ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                        Force = true,
                    };

                    try
                    {
                        var commonResult = Leaf.Send(request, 10000);
                        var result = LoginResult2.Convert(commonResult);
                        if (null != result)
                        {
                            // Network type, session id and account id are taken from any result,
                            // including failed ones.
                            NetworkType = result.NetworkType;
                            _sessionId = result.AccountSessionId;
                            _accountId = result.AccountId;
                            var status = result.Status;
                            if (status == LoginStatus.Success)
                            {
                                Logger.WriteLineInfo("LoginRequest Success - account:" + accountName);
                                // Every leaf created in this class uses Dual mode, so the
                                // heartbeat normally starts here; any previous keeper is stopped
                                // first so only one runs.
                                if (Leaf.Mode == LeafMode.Dual)
                                {
                                    _heartRateKeeper?.Stop();
                                    _heartRateKeeper = new HeartRateKeeper(_sessionId, Leaf, HeartRateTime);
                                    _heartRateKeeper.Start();
                                }

                                // A module that fails to initialize is only logged; the caller
                                // still gets Success.
                                try
                                {
                                    Logger.WriteLineInfo("Begin to initialzie different modules");
                                    Remedical.Initialize(_accountId, Leaf);
                                    Community.Initialize(_accountId, Leaf);
                                    MessageCenter.Initialize(_accountId, Leaf);
                                    Account.Initialize(_accountId, Leaf);
                                    Report.Initialize(_accountId, Leaf);
                                    Live.Initialize(_accountId, Leaf);
                                    WorkOrderSystem.Initialize(_accountId, Leaf);
                                    AssignTerminal.Initialize(_accountId, Leaf);
                                    Training.Initialize(_accountId, Leaf);
                                    LiveTalking.Initialize(_accountId, Leaf);
                                    AfterSales.Initialize(_accountId, Leaf);
                                    Share.Initialize(_accountId, Leaf);
                                    Carotid.Initialize(_accountId, Leaf);
                                    Teaching.Initialize(_accountId, Leaf);
                                    RemoteDiagnosis.Initialize(_accountId, Leaf);
                                    DataStatistics.Initialize(_accountId, Leaf);
                                    AIDiagnosis.Initialize(_accountId, Leaf);
                                    Logger.WriteLineInfo("End to initialzie different modules");
                                }
                                catch (Exception e)
                                {
                                    Logger.WriteLineError($"Initialize after login sucess ex:{e}");
                                }
                            }
                            else if (isOffine && status == LoginStatus.WrongPassword)
                            {
                                OnAccountPasswordChanged(_accountId);
                            }
                            return result.Status;
                        }
                    }
                    catch (ConnectionTimeoutException)
                    {
                        return LoginStatus.ConnectionTmeout;
                    }
                    catch (NotConnectedException)
                    {
                        return LoginStatus.ConnectServerFailed;
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"Login ex:{e}");
                    }
                }
                return LoginStatus.Unknown;
            }
        }

        /// <summary>
        /// Sends the scan code with the account id stored by the last Login. Returns true only when
        /// the reply converts to a result equal to CCR.OK. It takes no lock, and only
        /// InvalidOperationException is caught; other exceptions reach the caller.
        /// </summary>
        public bool ScanLogin(string uniqueCode, LoginSource loginSource, string additionalInformation)
        {
            try
            {
                var request = new ScanLoginRequest
                {
                    UniqueCode = uniqueCode,
                    AccountId = _accountId,
                    LoginSource = loginSource,
                    AdditionalInformation = additionalInformation,
                };
                var result = Leaf.Send(request, 10000);
                if (null != result)
                {
                    var commonResult = ResultMessage.Convert(result);
                    if (commonResult != null)
                    {
                        if (commonResult == CCR.OK)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (InvalidOperationException e)
            {
                Logger.WriteLineError($"ScanLogin error：{e}");
            }

            return false;
        }

        /// <summary>
        /// Like Login, switches to a new leaf first when the login server was replaced. Returns
        /// RegistFail when no reply comes back or the reply is not a RegistAccountResult.
        /// </summary>
        public RegistAccountStatus SendVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage)
        {
            lock (_clientLoker)
            {
                //替换服务器后，重新生成leaf连新的服务器
                bool isSucc = _systemManager.IsReplaceLoginServer();
                if (isSucc)
                {
                    this.TryResetClientLeaf();//获取最新的地址
                }

                var request = new SendVerifyCodeRequest
                {
                    RegistInfo = registInfo,
                    RegistInfoCategory = registInfoCategory,
                    ClientLanguage = clientLanguage
                };
                var commonResult = Leaf.Send(request, 10000);
                if (null != commonResult)
                {
                    var result = RegistAccountResult.Convert(commonResult);
                    if (null != result)
                    {
                        return result.RegistAccountStatus;
                    }
                }
                return RegistAccountStatus.RegistFail;
            }
        }

        /// <summary>
        /// Same flow as SendVerifyCode, carrying the verify code and the new account's name and
        /// password.
        /// </summary>
        public RegistAccountStatus RegistAccount(string registInfo, string verifyCode, string userName, string password,
            RegistInfoCategory registInfoCategory)
        {
            lock (_clientLoker)
            {
                //替换服务器后，重新生成leaf连新的服务器
                bool isSucc = _systemManager.IsReplaceLoginServer();
                if (isSucc)
                {
                    this.TryResetClientLeaf();//获取最新的地址
                }

                var request = new RegistAccountRequest
                {
                    RegistInfo = registInfo,
                    VerifyCode = verifyCode,
                    AccountName = userName,
                    Password = password,
                    RegistInfoCategory = registInfoCategory
                };
                var commonResult = Leaf.Send(request, 10000);
                if (null != commonResult)
                {
                    var result = RegistAccountResult.Convert(commonResult);
                    if (null != result)
                    {
                        return result.RegistAccountStatus;
                    }
                }
                return RegistAccountStatus.RegistFail;
            }
        }

        /// <summary>
        /// Runs the logoff on a thread-pool thread under the lock. The finally block runs on every
        /// path, including a successful return. It clears the cached storage URLs and, when asked,
        /// tries to open a fresh connection, so the client can stay connected without a session.
        /// Returns Unknown when the call throws or no LogoffResult comes back.
        /// </summary>
        public async Task<LogoffStatus> LogoutAsync(bool needKeepConnection = false)
        {
            var status = await Task.Run(() =>
            {
                lock (_clientLoker)
                {
                    try
                    {
                        var request = new ClientLogoffRequest
                        {
                            Name = _accountName,
                            Password = _password,
                            Source = _loginSource,
                        };
                        var response = Leaf.Send(request, 10000);
                        var result = LogoffResult.Convert(response);
                        if (null != result)
                        {
                            return result.Status;
                        }

                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"LogoutAsync ex {e}");
                    }
                    finally
                    {
                        //清除缓存的URL路径
                        StorageUrlHelper.ClearCachStorageUrl();
                        try
                        {
                            if (needKeepConnection)
                            {
                                TryResetClientLeaf();
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($"KeepConnection failed, ex: {e}");
                        }

                    }
                    return LogoffStatus.Unknown;
                }
            });
            return status;
        }

        /// <summary>
        /// Like Login, but with no credentials to store and no server-replacement check. Only
        /// _sessionId and _loginSource are stored; the returned account id feeds module
        /// initialization but is not kept in _accountId. Returns MaxVisitor when not connected,
        /// when there is no result, or on a general send exception; the outer catch maps anything
        /// else to Unknown.
        /// </summary>
        public LoginStatus VisitorLogin(LoginSource loginSource, string visitorAccountId = "", string sessionId = "")
        {
            try
            {
                lock (_clientLoker)
                {
                    _loginSource = loginSource;

                    if (IsConnected)
                    {
                        var request = new VisitorLoginRequest
                        {
                            Source = loginSource,
                            AccountId = visitorAccountId,
                            SessionId = sessionId
                        };

                        try
                        {
                            var commonResult = Leaf.Send(request, 10000);
                            var result = LoginResult.Convert(commonResult);
                            if (null != result)
                            {
                                _sessionId = result.AccountSessionId;
                                var accountId = result.AccountId;
                                var status = result.Status;
                                if (status == LoginStatus.Success)
                                {
                                    Logger.WriteLineInfo("Visitor Login Success " + accountId);
                                    if (Leaf.Mode == LeafMode.Dual)
                                    {
                                        _heartRateKeeper?.Stop();
                                        _heartRateKeeper = new HeartRateKeeper(_sessionId, Leaf, HeartRateTime);
                                        _heartRateKeeper.Start();
                                    }


                                    try
                                    {
                                        Remedical.Initialize(accountId, Leaf);
                                        Community.Initialize(accountId, Leaf);
                                        MessageCenter.Initialize(accountId, Leaf);
                                        Account.Initialize(accountId, Leaf);
                                        Report.Initialize(accountId, Leaf);
                                        Live.Initialize(accountId, Leaf);
                                        WorkOrderSystem.Initialize(accountId, Leaf);
                                        AssignTerminal.Initialize(accountId, Leaf);
                                        Training.Initialize(accountId, Leaf);
                                        LiveTalking.Initialize(accountId, Leaf);
                                        // The visitor path initializes fewer modules than Login:
                                        // AfterSales and Share are not included.
                                        Carotid.Initialize(accountId, Leaf);
                                        Teaching.Initialize(accountId, Leaf);
                                        RemoteDiagnosis.Initialize(accountId, Leaf);
                                        DataStatistics.Initialize(accountId, Leaf);
                                        AIDiagnosis.Initialize(accountId, Leaf);
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.WriteLineError($"Visitor Initialize after login sucess ex:{e}");
                                    }

                                }
                                return result.Status;
                            }
                        }
                        catch (ConnectionTimeoutException)
                        {
                            return LoginStatus.ConnectionTmeout;
                        }
                        catch (NotConnectedException)
                        {
                            return LoginStatus.ConnectServerFailed;
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($"VisitorLogin ex:{e}");
                        }
                    }
                    return LoginStatus.MaxVisitor;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"VisitorLogin failed: {e}");
                return LoginStatus.Unknown;
            }
        }

        /// <summary>
        /// Mirrors LogoutAsync, but the account id comes from the local data manager rather than a
        /// field, and no name or password is sent.
        /// </summary>
        public async Task<LogoffStatus> VisitorLogoutAsync(bool needKeepConnection = false)
        {
            var status = await Task.Run(() =>
            {
                lock (_clientLoker)
                {
                    try
                    {
                        var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
                        var request = new VisitorLogoffRequest
                        {
                            AccountId = localDataManager.AccountId,
                            Source = _loginSource,
                        };
                        var response = Leaf.Send(request, 10000);
                        var result = LogoffResult.Convert(response);
                        if (null != result)
                        {
                            return result.Status;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError($"VisitorLogoutAsync ex {e}");
                    }
                    finally
                    {
                        //清除缓存的URL路径
                        StorageUrlHelper.ClearCachStorageUrl();

                        try
                        {
                            if (needKeepConnection)
                            {
                                TryResetClientLeaf();
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError($"KeepConnection failed, ex: {e}");
                        }

                    }
                    return LogoffStatus.Unknown;
                }
            });
            return status;
        }

        #endregion

        #region Recover Password

        /// <summary>
        /// The recovery requests take no lock and do no server-replacement check. When no recovery
        /// result comes back, this overload returns ConnectFail.
        /// </summary>
        public RecoverPasswordStatus SendRecoverPasswordVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage)
        {
            var request = new SendRecoverPasswordVerifyCodeRequest
            {
                AccountInfo = registInfo,
                RegistInfoCategory = registInfoCategory,
                ClientLanguage = clientLanguage
            };
            var commonResult = Leaf.Send(request, 10000);
            if (null != commonResult)
            {
                var result = RecoverPasswordResult.Convert(commonResult);
                if (null != result)
                {
                    return result.RecoverPasswordStatus;
                }
            }
            return RecoverPasswordStatus.ConnectFail;
        }

        /// <summary>
        /// The verify-code variant returns UnKnown, not ConnectFail, when no recovery result comes
        /// back.
        /// </summary>
        public RecoverPasswordStatus RecoverPassword(string registInfo, string verifyCode, string password, RegistInfoCategory category)
        {
            var request = new RecoverPasswordRequest
            {
                AccountInfo = registInfo,
                VerifyCode = verifyCode,
                Password = password,
                RegistInfoCategory = category,
            };
            var commonResult = Leaf.Send(request, 10000);
            if (null != commonResult)
            {
                var result = RecoverPasswordResult.Convert(commonResult);
                if (null != result)
                {
                    return result.RecoverPasswordStatus;
                }
            }
            return RecoverPasswordStatus.UnKnown;
        }

        /// <summary>
        /// Question-based recovery sends only the account info and the new password, and returns
        /// ConnectFail when no result comes back.
        /// </summary>
        public RecoverPasswordStatus RecoverPassword(string registInfo, string password)
        {
            var request = new RecoverPasswordByQuestionRequest
            {
                AccountInfo = registInfo,
                Password = password,
            };
            var commonResult = Leaf.Send(request, 10000);
            if (null != commonResult)
            {
                var result = RecoverPasswordResult.Convert(commonResult);
                if (null != result)
                {
                    return result.RecoverPasswordStatus;
                }
            }
            return RecoverPasswordStatus.ConnectFail;
        }
        #endregion

        #region Launch Video Management

        /// <summary>
        /// Starts the video management executable from the application base directory. It passes
        /// the server as "address:port", the current language, and the stored account name and
        /// password after -u and -p, each quoted. Close releases this side's handle right after
        /// Start; the child keeps running. Returns false and logs on any exception, such as a
        /// missing executable.
        /// </summary>
        public bool RunVideoManagement()
        {
            string videoManagementFullPath = string.Empty;
            try
            {
                videoManagementFullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vCloud.Video.Management.exe");
                using (var process = new Process())
                {
                    process.StartInfo.FileName = videoManagementFullPath;
                    process.StartInfo.Arguments = $"{QuoteArgument($"{_systemManager.ServerAddress}:{_systemManager.Port}")} {QuoteArgument(TranslateHelper.CurrentLanguage)} -u {QuoteArgument(_accountName)} -p {QuoteArgument(_password)}";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.RedirectStandardError = true;
                    process.StartInfo.CreateNoWindow = false;
                    process.Start();
                    process.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"RunVideoManagement {videoManagementFullPath} error:{e}");
                return false;
            }
        }

        /// <summary>
        /// Quotes one argument for Windows command-line parsing, treating null as empty.
        /// Backslashes before a quote are doubled and the quote is escaped, so a\"b becomes a\\\"b.
        /// Trailing backslashes are doubled so they cannot escape the closing quote, so dir\
        /// becomes "dir\\".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", "$1$1\\\"");
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        #endregion

        #region Clear Download File Cache

        /// <summary>
        /// Deletes only the files directly inside the cache folder; Directory.GetFiles without a
        /// search option skips subfolders, and a missing folder is ignored.
        /// </summary>
        public async Task ClearDownloadFileCacheAsync()
        {
            await Task.Run(() =>
            {
                var platformMng = AppManager.Instance.GetManager<IPlatformManager>();
                var downloadFileCacheFolder = platformMng.DownloadFileCacheFolder;
                if (Directory.Exists(downloadFileCacheFolder))
                {
                    var files = Directory.GetFiles(downloadFileCacheFolder);
                    foreach(var file in files)
                    {
                        FileHelper.DeleteFile(file);
                    }
                }
            });
        }
        #endregion

        /// <summary>
        /// Clearing Leaf under the lock runs the setter's teardown, which stops the keepers, closes
        /// the connection and disposes the modules.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            lock (_clientLoker)
            {
                Leaf = null;
            }
        }

        #region Protected Functions

        protected virtual void OnAccountRelogining()
        {
            AccountRelogining?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAccountRelogin()
        {
            AccountRelogin?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Restarts whichever keepers exist: each is stopped before it is started again, and a
        /// keeper that is null is skipped.
        /// </summary>
        public void StartBackgroundKeeper()
        {
            _connectionKeeper?.Stop();
            _heartRateKeeper?.Stop();

            _connectionKeeper?.Start();
            _heartRateKeeper?.Start();
        }
    }
}
