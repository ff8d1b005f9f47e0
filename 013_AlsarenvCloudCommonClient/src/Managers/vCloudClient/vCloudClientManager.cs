/*
 * Keeps the client's single server connection, a ClientLeaf built over a TcpCreator that takes its
 * address and port from the server config manager. Over that connection it runs account and
 * visitor login, logoff, registration, password recovery and a few lookups. The Leaf setter is
 * where a connection is swapped: it stops the keepers, closes the old leaf and disposes the
 * feature modules, then attaches a message handler and a new connection keeper to the new leaf. A
 * successful login initializes the modules with the account id and leaf and starts a heart-rate
 * keeper. When the connection keeper reports offline, OnOfflined rebuilds the leaf and replays the
 * last login. Most methods that rebuild the leaf or send login and logoff requests share one lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime;
using System.Threading.Tasks;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Network;
using Alsaren.IUS.Common.Setting;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Storage;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Initializers;
using Alsaren.vCloud.Protocol.Messages;
using Alsaren.vCloud.Protocol.Messages.Client;
using Alsaren.vCloud.Protocol.Messages.Client.Account;
using Alsaren.vCloud.Protocol.Messages.Client.Login;
using Alsaren.vCloud.Protocol.Messages.Client.Remedical.TerminialReords;
using Alsaren.vCloud.Protocol.Messages.Client.Storage;
using Alsaren.vCloud.Protocol.Messages.Client.Teaching;
using Alsaren.vCloud.Protocol.Messages.Login;
using Alsaren.vCloud.Protocol.Messages.RegisterAccount;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Network.Leaf;
using Alsaren.IUS.Common.Network.Tcp;
using Alsaren.IUS.Common.Transfer;
using Alsaren.vCloud.Protocol.Messages.Common;
using Alsaren.IUS.Common;
using System.Text;

namespace Alsaren.vCloud.Common.Client.Managers.vCloudClient
{
    /// <summary>
    /// Every leaf built here registers SetAccountDataToMessage, so its requests carry the account
    /// id, name, session id and source stored by the most recent login.
    /// </summary>
    public class vCloudClientManager : ClientManager, IvCloudClientManager
    {
        /// <summary>
        /// Raised only when a non-null leaf is installed, after its connection keeper has started.
        /// </summary>
        public event Action LeafChanged;
        /// <summary>
        /// Passed unchanged as the third constructor argument of each HeartRateKeeper created after
        /// a login.
        /// </summary>
        private const int HeartRateTime = 1;
        /// <summary>
        /// A new keeper is created for each non-null leaf. The old keeper is unsubscribed and
        /// stopped first, so only the current keeper's Offlined event reaches OnOfflined.
        /// </summary>
        private ConnectionKeeper _connectionKeeper;
        /// <summary>
        /// Exists only after a successful login on a SelfKeeping leaf. OnOfflined stops it and sets
        /// it to null, and only the next successful login creates another.
        /// </summary>
        private HeartRateKeeper _heartRateKeeper;
        /// <summary>
        /// Rebuilt from the current address and port each time a fresh leaf is made, so a default
        /// server changed in the config takes effect on the next reset.
        /// </summary>
        private ITcpCreator _tcpCreator;
        /// <summary>
        /// Source of the last Login or VisitorLogin call. SetLeafNull and the password-change
        /// handler use it to choose between a fresh leaf (ClientMode) and no leaf at all.
        /// </summary>
        private LoginSource _loginSource;
        /// <summary>
        /// Session id from the last login reply. It feeds the heart-rate keeper, the account data
        /// stamped on messages and the visitor relogin in OnOfflined.
        /// </summary>
        private string _sessionId;
        /// <summary>
        /// Guards leaf replacement and the login, logoff and registration exchanges. Monitor locks
        /// are reentrant, so OnOfflined can call Login while it already holds this lock.
        /// </summary>
        private object _clientLoker = new object();

        private ClientLeaf _leaf;
        public ClientLeaf Leaf
        {
            get
            {
                return _leaf;
            }
            // Assigning the instance already held does nothing. Otherwise the teardown below runs
            // only when an old leaf exists, and the setup runs only when the new value is not
            // null. Setting null therefore stops everything and leaves no running connection
            // keeper.
            set
            {
                if (_leaf != value)
                {
                    if (_leaf != null)
                    {
                        // The keepers work against the old leaf, so they are stopped before that
                        // leaf is closed.
                        _heartRateKeeper?.Stop();

                        if (_connectionKeeper != null)
                        {
                            // Unsubscribing before Stop means any later Offlined raised by the old
                            // keeper no longer reaches OnOfflined.
                            _connectionKeeper.Offlined -= OnOfflined;
                            _connectionKeeper?.Stop();
                        }

                        _leaf.MessageArrived -= OnMessageArrived;
                        _leaf.Close();

                        // The modules are disposed on every leaf change. They get a leaf back only
                        // through Initialize on the next successful login.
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

                    if (_leaf != null)
                    {
                        _leaf.MessageArrived += OnMessageArrived;

                        // The new keeper watches this leaf. Its Offlined event is the only way
                        // into the reconnect path in OnOfflined.
                        _connectionKeeper = new ConnectionKeeper(this.Leaf);
                        _connectionKeeper.Offlined += OnOfflined;
                        _connectionKeeper.Start();

                        LeafChanged?.Invoke();
                    }

                    // The upgrader is handled here only when it is the concrete Upgrader type. A
                    // null leaf disposes it, and a new leaf is handed to Reset.
                    Upgrader upgrader = this.Upgrader as Upgrader;
                    if (upgrader != null)
                    {
                        if (value == null)
                        {
                            upgrader.Dispose();
                        }
                        else
                        {
                            upgrader.Reset(_leaf);
                        }
                    }

                    // An upgrader is created only when none is set yet. An existing one was
                    // already reset above.
                    if (_leaf != null && this.Upgrader == null)
                    {
                        this.Upgrader = new Upgrader(_leaf);
                    }
                }
            }
        }

        public IUpgrader Upgrader { get; set; }

        public IRemedical Remedical { get; }

        public IRemoteDiagnosis RemoteDiagnosis { get; }

        public ICommunity Community { get; }

        public IMessageCenter MessageCenter { get; }

        public IAccount Account { get; }

        /// <summary>
        /// Falls back to the enum's default value when Account is null.
        /// </summary>
        public ServerNetWork NetworkType => Account?.NetworkType ?? default;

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

        public IFrontPage FrontPage { get; }

        public ILiveWatcher LiveWatcher { get; private set; }

        public ILiveMeeting LiveMeeting { get; }

        public bool IsExisting { get; set; }

        /// <summary>
        /// Set after each successful account login. It is null when the server reply can't be
        /// converted and empty when no reply arrives.
        /// </summary>
        public string CurrentDomainName { get; set; }

        /// <summary>
        /// Replaced with a new dictionary on each successful account login, before the request is
        /// sent. A failed fetch therefore leaves it empty or only partly filled.
        /// </summary>
        public Dictionary<string, string> RegisterConfigs { get; set; }

        /// <summary>
        /// Raised after a successful account login, once the domain and register configs are
        /// loaded. It fires before the heart-rate keeper starts and before the modules are
        /// initialized.
        /// </summary>
        public event Action Onloaded;

        /// <summary>
        /// Raised by OnOfflined before reconnecting, but only when a last-login profile exists
        /// locally.
        /// </summary>
        public event EventHandler AccountRelogining;
        /// <summary>
        /// Raised after OnOfflined has logged the account or visitor back in successfully.
        /// </summary>
        public event EventHandler AccountRelogin;
        /// <summary>
        /// ConnectionReplacing and ConnectionReplaced are raised back to back with empty args when
        /// the server sends a connection-replaced notification. The leaf is left as it is.
        /// </summary>
        public event EventHandler ConnectionReplacing;
        public event EventHandler ConnectionReplaced;
        /// <summary>
        /// Carries the account id taken from the server notification, or the id from the login
        /// reply when an offline login returns PasswordChanged.
        /// </summary>
        public event EventHandler<string> AccountPasswordChanged;
        /// <summary>
        /// Raised only when a visitor relogin after reconnect returns CannotVisitorLogin. Other
        /// failures are only logged.
        /// </summary>
        public event EventHandler<LoginStatus> VisitorReloginFail;
        public event EventHandler<bool> ScanLoginState;

        /// <summary>
        /// Login and VisitorLogin send nothing unless this is true. Instead they return None or
        /// ServerError.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                return Leaf != null && Leaf.Online;
            }
        }

        /// <summary>
        /// Set from each Login call before the connection check. OnOfflined replays it, logoff
        /// sends it, and RunVideoManagement passes it on.
        /// </summary>
        private string _password;
        private string _accountName;
        /// <summary>
        /// Taken from the last account login reply. It is sent as the user id in screenshot lookups
        /// and stamped on outgoing messages.
        /// </summary>
        private string _accountId;
        private IClientServerConfigManager _systemManager;        
        private IClientConfigurationManager _clientConfigurationManager;

        /// <summary>
        /// The feature modules are created first. The first Leaf assignment finds no old leaf, so
        /// nothing is disposed, and it starts a connection keeper and creates the Upgrader.
        /// </summary>
        public vCloudClientManager()
        {
            Logger.WriteLineDebug("vCloudClientManager construct begin");
            Remedical = new Remedical();
            Logger.WriteLineDebug("vCloudClientManager Remedical end");
            RemoteDiagnosis = new RemoteDiagnosis();
            Logger.WriteLineDebug("vCloudClientManager RemoteDiagnosis end");
            Community = new Community();
            Logger.WriteLineDebug("vCloudClientManager Community end");
            MessageCenter = new MessageCenter();
            Logger.WriteLineDebug("vCloudClientManager MessageCenter end");
            Account = new Account();
            Logger.WriteLineDebug("vCloudClientManager Account end");
            Report = new Report();
            Share = new Share();
            Logger.WriteLineDebug("vCloudClientManager Report end");
            Live = new Live();
            Logger.WriteLineDebug("vCloudClientManager Live end");
            WorkOrderSystem = new WorkOrderSystem();
            Logger.WriteLineDebug("vCloudClientManager WorkOrderSystem end");
            AssignTerminal = new AssignTerminal();
            Logger.WriteLineDebug("vCloudClientManager AssignTerminal end");
            Training = new Training();
            Logger.WriteLineDebug("vCloudClientManager Training end");
            LiveTalking = new LiveTalking();
            Logger.WriteLineDebug("vCloudClientManager LiveTalking end");
            AfterSales = new AfterSales();
            Logger.WriteLineDebug("vCloudClientManager AfterSales end");
            LiveWatcher = new LiveWatcher();
            Logger.WriteLineDebug("vCloudClientManager Live watcher end");
            Carotid = new Carotid();
            Teaching = new Teaching();
            DataStatistics = new DataStatistics();
            AIDiagnosis = new AIDiagnosis();
            FrontPage = new FrontPage();
            LiveMeeting = new LiveMeeting();
            // Must come before the TcpCreator, which reads its address and port.
            _systemManager = AppManager.Instance.GetManager<IClientServerConfigManager>();
            _tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
            Logger.WriteLineDebug("vCloudClientManager _tcpCreator end");
            ClientTagsInitializer.Initialize();
            Logger.WriteLineDebug("vCloudClientManager ClientTagsInitializer.Initialize() end");
            Leaf = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, _tcpCreator);
            Logger.WriteLineDebug("vCloudClientManager Leaf end");
            // Registered right after the leaf is assigned, so later sends on this leaf are stamped
            // with account data.
            Leaf.RegisterSetAccountDataMessageFunc(SetAccountDataToMessage);
            Logger.WriteLineDebug("vCloudClientManager construct end");
            // Uploads request authorization through GetAuthorization, which sends on whichever
            // Leaf is current when it is called.
            UploadHelper.GetAuthorization = GetAuthorization;
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
        }

        /// <summary>
        /// Runs under the lock when the connection keeper reports offline. It stops the heart-rate
        /// keeper and raises AccountRelogining if a last-login profile exists, then tries to
        /// install a fresh online leaf. If Leaf is online afterwards, a visitor is logged back in
        /// with the stored session. An account user is logged back in with the stored name and
        /// password, but only if the last login succeeded or was offline. Any exception is logged
        /// and not rethrown.
        /// </summary>
        private void OnOfflined(object sender, EventArgs eventArgs)
        {
            lock (_clientLoker)
            {
                try
                {
                    // Leaf is null after disposal, after SetLeafNull, or after a password-change
                    // notification outside ClientMode. Nothing is rebuilt in that case.
                    if (Leaf == null)
                    {
                        Logger.WriteLineInfo("OnOfflined Leaf is null");
                        return;
                    }
                    
                    Logger.WriteLineInfo("OnOfflined Enter");

                    _heartRateKeeper?.Stop();
                    _heartRateKeeper = null;

                    var localData = AppManager.Instance.GetManager<ILocalDataManager>();

                    if (localData.ProfileOfLastLogin != null)
                    {
                        Logger.WriteLineError("OnAccountRelogining");
                        this.OnAccountRelogining();
                    }

                    // The fresh leaf replaces Leaf only if it is online right after construction.
                    // Otherwise Leaf stays the offline instance, the check below fails and no
                    // relogin is tried.
                    TryResetClientLeaf();

                    if (Leaf.Online)
                    {
                        if (AppManager.Instance.GetManager<IAccountManager>().IsVisitor && localData.ProfileOfLastLogin != null)
                        {
                            // Uses the visitor account id from local data and the session id kept
                            // from the previous login.
                            var relogInStatus = VisitorLogin(_loginSource, localData.AccountId, _sessionId);
                            if (relogInStatus == LoginStatus.LoginSuccess)
                            {
                                OnAccountRelogin();
                            }
                            else if (relogInStatus == LoginStatus.CannotVisitorLogin) 
                            {
                                this.VisitorReloginFail?.Invoke(this, relogInStatus);
                            }
                            Logger.WriteLineInfo("ReLogin Status:"+ relogInStatus.ToString());
                            // Returns here so a visitor never falls through to the account relogin
                            // below.
                            return;
                        }

                        var loginArgs = AppManager.Instance.GetManager<ILoginManager>().LoginArgs;
                        // Replays the login only when the previous login was in offline mode or
                        // ended in success.
                        if (loginArgs != null && (loginArgs.IsOffLine || loginArgs.LoginStatus == LoginStatus.LoginSuccess))
                        {
                            // A password is required unless single-login is on. In that mode Login
                            // sends an empty password with a free-login token.
                            if (localData.ProfileOfLastLogin != null && !string.IsNullOrWhiteSpace(_accountName)
                                && (!string.IsNullOrWhiteSpace(_password) || _clientConfigurationManager.IsSingleLogin))
                            {
                                // Example: profile ClientId "abc" and account name "doctor1" give
                                // client id "abc_doctor1".
                                var clientId = localData.AccountProfileConfig.AccountProfileItem.ClientId + "_" + _accountName;
                                Logger.WriteLineInfo("Auto login after reconnected");
                                // Uses Login's defaults: isOffine is false and tokenId is empty,
                                // so single-login falls back to the configured TokenId.
                                var status = this.Login(_accountName, _password, _loginSource, clientId);

                                if (status == LoginStatus.LoginSuccess)
                                {
                                    this.OnAccountRelogin();
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.WriteLineError(string.Format("OnOfflined{0}",e));
                }
            }
        }

        /// <summary>
        /// Runs for every message on the current leaf. Each Convert returns null for a message of
        /// another kind, so both checks are tried independently on each message.
        /// </summary>
        private void OnMessageArrived(object sender, Message e)
        {
            var connectionReplacedNotification = ConnectionReplacedNotification.Convert(e);
            if (connectionReplacedNotification != null)
            {
                this.OnHandleConnectionReplacedNotification();
            }
            var changeUserPasswordNotification = ChangeUserPasswordNotification.Convert(e);
            if(changeUserPasswordNotification != null)
            {
                this.OnHandleUserPasswordChangedNotification(changeUserPasswordNotification.AccountId);
            }
        }

        /// <summary>
        /// Under the lock, ClientMode installs a fresh leaf, and any other source drops the leaf.
        /// Either assignment disposes the modules through the setter. The event is raised after the
        /// lock is released.
        /// </summary>
        private void OnHandleUserPasswordChangedNotification(string accountId)
        {            
            lock (_clientLoker)
            {
                if (this._loginSource == LoginSource.ClientMode)
                {
                    this._tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
                    this.Leaf = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, this._tcpCreator);
                    this.Leaf.RegisterSetAccountDataMessageFunc(SetAccountDataToMessage);
                }
                else this.Leaf = null;
            }
            this.OnAccountPasswordChanged(accountId);
        }

        /// <summary>
        /// When a last-login profile exists, it is rewritten with an empty password and stored,
        /// keeping the process id, account id, name and client id. AccountPasswordChanged is raised
        /// whether or not a profile existed.
        /// </summary>
        private void OnAccountPasswordChanged(string accountId)
        {
            var localData = AppManager.Instance.GetManager<ILocalDataManager>();
            var accountProfileConfig = localData.AccountProfileConfig;
            var profileOfLastLogin = localData.ProfileOfLastLogin;

            if (profileOfLastLogin != null)
            {
                accountProfileConfig.AddOrUpate(
                    profileOfLastLogin.ProcessId,
                    profileOfLastLogin.AccountId,
                    profileOfLastLogin.AccountName,
                    string.Empty,
                    // AccountProfileConfig.AddOrUpate takes (rememberPassword, autoLogin): no password is kept here,
                    // auto-login stays on (the older call named them isAutoLogin / isLocalData).
                    false,
                    true,
                    accountProfileConfig.AccountProfileItem.ClientId);

                localData.Store(accountProfileConfig); //store the changed password by local data
            }
            this.AccountPasswordChanged?.Invoke(this, accountId);
        }

        private void OnHandleConnectionReplacedNotification()
        {
            this.ConnectionReplacing?.Invoke(this, EventArgs.Empty);
            this.ConnectionReplaced?.Invoke(this, EventArgs.Empty);
            Logger.WriteLineInfo("Connection replace notification is handled");
        }

        /// <summary>
        /// Entry point for callers outside the lock. Methods that already hold it call
        /// TryResetClientLeaf directly.
        /// </summary>
        public void ResetClientLeafWithLock()
        {
            lock (_clientLoker)
            {
                this.TryResetClientLeaf();
            }
        }

        /// <summary>
        /// Builds a new TcpCreator from the current config and then a new leaf. The new leaf is
        /// adopted through the setter only if it is online right after construction. If it is
        /// offline it is closed and the current Leaf stays in place.
        /// </summary>
        private void TryResetClientLeaf()
        {
            Logger.WriteLineInfo("TryResetClientLeaf- new TcpCreator:" + _systemManager.ServerAddress);
            this._tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
            Logger.WriteLineInfo("TryResetClientLeaf- new ClientLeaf");            
            // Returns without touching Leaf when the creator has no valid IP address. The
            // _tcpCreator field has already been replaced at this point.
            if (!_tcpCreator.HasValidIpAddress)
                return;           
            var clientLeaf = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, this._tcpCreator);            
            if(clientLeaf.Online)
            {
                this.Leaf = clientLeaf;
                // Registered after the setter has installed the leaf, so later sends on it carry
                // account data.
                this.Leaf.RegisterSetAccountDataMessageFunc(SetAccountDataToMessage);
            }
            else
            {
                clientLeaf.Close();
            }
            Logger.WriteLineInfo("TryResetClientLeaf- new ClientLeaf end");
        }

        /// <summary>
        /// Stores the source, name and password before checking the connection, so OnOfflined can
        /// replay them even if this attempt fails. Returns the server's status when the reply
        /// converts, Timeout or Disconnected for those two exceptions, and None when not connected,
        /// when the reply is unusable or on any other exception.
        /// </summary>
        public LoginStatus Login(string accountName, string password, LoginSource loginSource, string clientId, bool isOffine = false, string tokenId = "", bool authType = false, string verifyCode="")
        {
            lock (_clientLoker)
            {
                this._loginSource = loginSource;
                this._accountName = accountName;
                this._password = password;
                if (this.IsConnected)
                {
                    Logger.WriteLineInfo("Send LoginRequest with accountName " + accountName + ",client id"+ clientId);
                    var localConfig = AppManager.Instance.GetManager<IClientConfigurationManager>();
                    var clientConfig = AppManager.Instance.GetManager<IClientConfigurationManager>();
                    string newPassword = localConfig.NewPassword;
                    // In the all-in-one version a configured NewPassword replaces the password
                    // sent. The _password field keeps the argument as passed in.
                    if (!string.IsNullOrEmpty(newPassword) && clientConfig.IsAllInOneVersion)
                    {
                        password = newPassword;
                    }
                    // May switch the default server and rebuild Leaf. The request below is sent on
                    // whichever Leaf is current after that.
                    TryResetDefaultServerByAccountInfo(accountName, LoginType.Account);
                    ClientRequestMessage request;
                    // Three request shapes, all with Force set. Single-login sends an empty
                    // password with the given token, or the configured TokenId when the token is
                    // empty. authType sends LoginRequest4 with the verification code. Otherwise
                    // ClientLoginRequest2 is sent.
                    if (localConfig.IsSingleLogin)
                    {
                        request = new ClientLoginRequest3
                        {
                            Name = accountName,
                            Password = string.Empty,
                            Source = loginSource,
                            ClientId = clientId,
                            ClientVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                            Force = true,
                            FreeLoginToken = string.IsNullOrEmpty(tokenId) ?_clientConfigurationManager.TokenId: tokenId,
                        };
                    }
                    else if (authType)
                    {
                        request = new LoginRequest4
                        {
                            Name = accountName,
                            Password = password,
                            Source = loginSource,
                            ClientId = clientId,
                            VerifyCode = verifyCode,
                            ClientVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                            Force = true,                            
                            Type = LoginType.Account,
                        };
                    }
                    else
                    {
                        request = new ClientLoginRequest2
                        {
                            Name = accountName,
                            Password = password,
                            Source = loginSource,
                            ClientId = clientId,
                            ClientVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                            Force = true
                        };
                    }

                    try
                    {
                        // Whichever request type was sent, the reply is read as LoginResult2. A
                        // null conversion skips to the None return at the end.
                        var loginResult = LoginResult2.Convert(Leaf.Send(request, 10000));
                        if (loginResult != null)
                        {
                            // The session and account ids are stored whatever the status, so later
                            // messages carry them even after a failed login.
                            _sessionId = loginResult.AccountSessionId;
                            _accountId = loginResult.AccountId;
                            var status = loginResult.Status;
                            if (status == LoginStatus.LoginSuccess)
                            {
                                Logger.WriteLineInfo("LoginRequest Success - account:" + accountName);
                                // The home page domain and register configs are fetched before
                                // Onloaded, so handlers see them already filled in. A failed fetch
                                // is only logged, so the login still succeeds.
                                try
                                {
                                    this.CurrentDomainName = GetHomePageDomain();
                                    FindRegisterConfigs();
                                }
                                catch (Exception e)
                                {
                                    Logger.WriteLineError(string.Format("Load home page domain or register configs ex:{0}", e));
                                }
                                this.Onloaded?.Invoke();
                                // A heart-rate keeper runs only on SelfKeeping leaves. The
                                // previous one is stopped first, so at most one runs.
                                if (Leaf.Mode == LeafMode.SelfKeeping)
                                {
                                    _heartRateKeeper?.Stop();
                                    _heartRateKeeper = new HeartRateKeeper(_sessionId, Leaf, HeartRateTime);
                                    _heartRateKeeper.Start();
                                }
                                // All modules share one try block. An exception from one skips the
                                // modules after it, but the login is still reported as successful.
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
                                    FrontPage.Initialize(_accountId, Leaf);
                                    LiveWatcher.Initialize(_accountId, Leaf);
                                    LiveMeeting.Initialize(_accountId, Leaf);
                                    Logger.WriteLineInfo("End to initialzie different modules");
                                }
                                catch (Exception e)
                                {
                                    Logger.WriteLineError(string.Format("Initialize after login sucess ex:{0}", e));
                                }
                            }
                            else if (isOffine && status == LoginStatus.PasswordChanged)
                            {
                                this.OnAccountPasswordChanged(_accountId);
                            }

                            return loginResult.Status;
                        }
                    }
                    catch (ConnectionTimeoutException ex)
                    {
                        Logger.WriteLineError(string.Format("{0}",ex));
                        return LoginStatus.Timeout;
                    }
                    catch (NotConnectedException)
                    {
                        return LoginStatus.Disconnected;
                    }
                    catch(Exception e)
                    {
                        Logger.WriteLineError(string.Format("Login ex:{0}",e));
                    }
                }
                return LoginStatus.None;
            }
        }

        /// <summary>
        /// Sends the scan code with the current account id and takes no lock. It returns true only
        /// when the reply converts to a result equal to CCR.OK. Only InvalidOperationException is
        /// caught; any other exception from Send reaches the caller.
        /// </summary>
        public bool ScanLogin(string uniqueCode, LoginSource loginSource, string additionalInformation)
        {
            try
            {
                var result = new ScanLoginRequest
                {
                    UniqueCode = uniqueCode,
                    AccountId = _accountId,
                    LoginSource = loginSource,
                    AdditionalInformation = additionalInformation
                };

                var ret = this.Leaf.Send(result, 10000);

                if (ret != null)
                {
                    var resultMessage = ResultMessage.Convert(ret);
                    if (resultMessage != null && resultMessage == CCR.OK)
                    {
                        return true;
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                Logger.WriteLineError($"ScanLogin error：{ex}");
            }

            return false;
        }

        /// <summary>
        /// Returns the server's status. It returns CommunicationFailed when there is no reply or
        /// the reply doesn't convert. Exceptions from Send are not caught.
        /// </summary>
        public RegistAccountStatus SendVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage)
        {
            lock (_clientLoker)
            {
                var result = new SendVerifyCodeRequest
                {
                    RegistInfo = registInfo,
                    RegistInfoCategory = registInfoCategory,
                    ClientLanguage = clientLanguage
                };

                var ret = this.Leaf.Send(result, 10000);

                if (ret != null)
                {
                    var verifyCodeResult = RegistAccountResult.Convert(ret);
                    if (verifyCodeResult != null)
                    {
                        return verifyCodeResult.RegistAccountStatus;
                    }
                }

                return RegistAccountStatus.CommunicationFailed;
            }
        }

        /// <summary>
        /// Same reply handling as SendVerifyCode: the server's status, or CommunicationFailed when
        /// there is no usable reply. Exceptions from Send reach the caller.
        /// </summary>
        public RegistAccountStatus RegistAccount(string registInfo, string verifyCode, string userName, string password, RegistInfoCategory registInfoCategory)
        {
            lock (_clientLoker)
            {
                var result = new RegistAccountRequest
                {
                    RegistInfo = registInfo,
                    VerifyCode = verifyCode,
                    AccountName = userName,
                    Password = password,
                    RegistInfoCategory = registInfoCategory
                };


                var ret = this.Leaf.Send(result, 10000);

                if (ret != null)
                {
                    var registAccountResult = RegistAccountResult.Convert(ret);
                    if (registAccountResult != null)
                    {
                        return registAccountResult.RegistAccountStatus;
                    }
                }

                return RegistAccountStatus.CommunicationFailed;
            }

        }

        /// <summary>
        /// Runs on the thread pool under the lock and sends the stored name, password and source.
        /// It returns the server status, or None on no usable reply or an exception. The finally
        /// block runs before the status is handed back, so with needKeepConnection a fresh leaf is
        /// tried even after a successful logoff.
        /// </summary>
        public async Task<LogoffStatus> LogoutAsync(bool needKeepConnection = false)
        {
            return await Task.Run(() =>
            {
                lock (_clientLoker)
                {
                    try
                    {

                        var manager = AppManager.Instance.GetManager<ILocalDataManager>();
                        var request = new ClientLogoffRequest()
                        {
                            Name = _accountName,
                            Password = _password,
                            Source = _loginSource,
                        };

                        var result = LogoffResult.Convert(Leaf.Send(request, 10000));
                        if (result != null)
                        {
                            return result.Status;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError(string.Format("LogoutAsync ex {0}", e));
                    }
                    finally
                    {
                        try
                        {
                            if (needKeepConnection)
                            {
                                this.TryResetClientLeaf();
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError(string.Format("KeepConnection failed, ex: {0}", e));
                        }
                    }

                    return LogoffStatus.None;
                }
            });
        }

        /// <summary>
        /// Stores the source and sends a visitor login on the current leaf. It returns the server
        /// status, Timeout or Disconnected. It returns ServerError when not connected, when the
        /// reply doesn't convert or on other exceptions inside the inner try. It returns None only
        /// if an exception escapes to the outer try.
        /// </summary>
        public LoginStatus VisitorLogin(LoginSource loginSource, string visitorAccountId = "", string sessionId = "")
        {
            try
            {
                lock (_clientLoker)
                {
                    this._loginSource = loginSource;
                    if (this.IsConnected)
                    {
                        var request = new VisitorLoginRequest
                        {
                            Source = loginSource,
                            AccountId = visitorAccountId,
                            SessionId = sessionId
                        };

                        try
                        {
                            var loginResult = LoginResult.Convert(Leaf.Send(request, 10000));
                            if (loginResult != null)
                            {
                                // Only the session id is kept. The account id stays local to this
                                // call and is not written to _accountId.
                                _sessionId = loginResult.AccountSessionId;
                                var accountId = loginResult.AccountId;
                                if (loginResult.Status == LoginStatus.LoginSuccess)
                                {
                                    Logger.WriteLineInfo("Visitor Login Success " + accountId);
                                    if (Leaf.Mode == LeafMode.SelfKeeping)
                                    {
                                        _heartRateKeeper?.Stop();
                                        _heartRateKeeper = new HeartRateKeeper(_sessionId, Leaf, HeartRateTime);
                                        _heartRateKeeper.Start();
                                    }
                                    // Initializes the same modules as Login except AfterSales,
                                    // Share and LiveWatcher. No Onloaded event is raised.
                                    try
                                    {
                                        Remedical.Initialize(accountId,Leaf);
                                        Community.Initialize(accountId, Leaf);
                                        MessageCenter.Initialize(accountId, Leaf);
                                        Account.Initialize(accountId, Leaf);
                                        Report.Initialize(accountId, Leaf);                                        
                                        Live.Initialize(accountId, Leaf);
                                        WorkOrderSystem.Initialize(accountId, Leaf);
                                        AssignTerminal.Initialize(accountId, Leaf);
                                        Training.Initialize(accountId, Leaf);
                                        LiveTalking.Initialize(accountId, Leaf);
                                        Carotid.Initialize(accountId, Leaf);
                                        Teaching.Initialize(accountId, Leaf);
                                        RemoteDiagnosis.Initialize(accountId, Leaf);
                                        DataStatistics.Initialize(accountId, Leaf);
                                        AIDiagnosis.Initialize(accountId, Leaf);
                                        FrontPage.Initialize(accountId, Leaf);
                                        LiveMeeting.Initialize(accountId, Leaf);
                                    }
                                    catch (Exception e)
                                    {
                                        Logger.WriteLineError(string.Format("Visitor Initialize after login sucess ex:{0}", e));
                                    }
                                }

                                return loginResult.Status;
                            }
                        }
                        catch (ConnectionTimeoutException)
                        {
                            return LoginStatus.Timeout;
                        }
                        catch (NotConnectedException)
                        {
                            return LoginStatus.Disconnected;
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError(string.Format("VisitorLogin ex:{0}", e));
                        }
                    }
                    return LoginStatus.ServerError;
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError(string.Format("VisitorLogin failed: {0}", e));
                return LoginStatus.None;
            }
        }

        /// <summary>
        /// Like LogoutAsync, but the visitor account id is read from local data rather than from a
        /// stored field.
        /// </summary>
        public async Task<LogoffStatus> VisitorLogoutAsync(bool needKeepConnection = false)
        {
            return await Task.Run(() =>
            {
                lock (_clientLoker)
                {
                    try
                    {
                        var manager = AppManager.Instance.GetManager<ILocalDataManager>();
                        var request = new VisitorLogoffRequest()
                        {
                            AccountId = manager.AccountId,
                            Source = _loginSource
                        };

                        var result = LogoffResult.Convert(Leaf.Send(request, 10000));
                        if (result != null)
                        {
                            return result.Status;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.WriteLineError(string.Format("VisitorLogoutAsync ex {0}", e));
                    }
                    finally
                    {
                        try
                        {
                            if (needKeepConnection)
                            {
                                this.TryResetClientLeaf();
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.WriteLineError(string.Format("KeepConnection failed, ex: {0}", e));
                        }
                    }

                    return LogoffStatus.None;
                }
            });
        }

        /// <summary>
        /// Takes no lock. It returns CommunicationFailed when there is no usable reply, and
        /// exceptions from Send reach the caller.
        /// </summary>
        public RecoverPasswordStatus SendRecoverPasswordVerifyCode(string registInfo, RegistInfoCategory registInfoCategory, string clientLanguage)
        {
            var result = new SendRecoverPasswordVerifyCodeRequest
            {
                AccountInfo = registInfo,
                RegistInfoCategory = registInfoCategory,
                ClientLanguage = clientLanguage
            };

            var ret = this.Leaf.Send(result, 10000);

            if (ret != null)
            {
                var recoverPasswordStatus = RecoverPasswordResult.Convert(ret);
                if (recoverPasswordStatus != null)
                {
                    return recoverPasswordStatus.RecoverPasswordStatus;
                }
            }

            return RecoverPasswordStatus.CommunicationFailed;
        }

        /// <summary>
        /// Unlike the other recovery calls, this one returns Fail rather than CommunicationFailed
        /// when there is no usable reply.
        /// </summary>
        public RecoverPasswordStatus RecoverPassword(string registInfo, string verifyCode, string password, RegistInfoCategory category)
        {
            var result = new RecoverPasswordRequest()
            {
                AccountInfo = registInfo,
                VerifyCode = verifyCode,
                Password = password,
                RegistInfoCategory = category
            };

            var ret = this.Leaf.Send(result, 10000);

            if (ret != null)
            {
                var recoverPasswordStatus = RecoverPasswordResult.Convert(ret);
                if (recoverPasswordStatus != null)
                {
                    return recoverPasswordStatus.RecoverPasswordStatus;
                }
            }

            return RecoverPasswordStatus.Fail;
        }

        /// <summary>
        /// Recovery by security question: only the account info and the new password are sent.
        /// CommunicationFailed is returned when there is no usable reply.
        /// </summary>
        public RecoverPasswordStatus RecoverPassword(string registInfo, string password)
        {
            var result = new RecoverPasswordByQuestionRequest()
            {
                AccountInfo = registInfo,
                Password = password
            };

            var ret = this.Leaf.Send(result, 10000);

            if (ret != null)
            {
                var recoverPasswordStatus = RecoverPasswordResult.Convert(ret);
                if (recoverPasswordStatus != null)
                {
                    return recoverPasswordStatus.RecoverPasswordStatus;
                }
            }

            return RecoverPasswordStatus.CommunicationFailed;
        }
        /// <summary>
        /// Never returns null. On no reply, an unconvertible reply or an exception, the caller gets
        /// a LoginAuthInfo with default values.
        /// </summary>
        public LoginAuthInfo GetUserLoginAuthType(string accountName)
        {
            LoginAuthInfo user = new LoginAuthInfo();
            try
            {
                using (var request = new GetUserLoginAuthTypeRequest())
                {
                    request.Name = accountName;
                    var ret = this.Leaf.Send(request, 10000);
                    if (ret != null)
                    {
                        var result = GetUserLoginAuthTypeResult.Convert(ret);
                        if (result != null)
                        {
                            user.AuthType = result.AuthType;
                            user.Phone = result.Phone;
                            return user;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"vCloudClientManager GetUserLoginAuthType error:{ex}");
            }
            return user;
        }

        /// <summary>
        /// Sends asynchronously. It returns the server's IsSuccess, or false on no reply, an
        /// unconvertible reply or any exception.
        /// </summary>
        public async Task<bool> GetTowFactorVerifyCode(string accountName)
        {
            try
            {
                using (var request = new GetTowFactorVerifyCodeClientRequest())
                {
                    request.Name = accountName;
                    var ret = await this.Leaf.SendAsync(request, 10000);
                    if (ret != null)
                    {
                        var result = GetTowFactorVerifyCodeClientResult.Convert(ret);
                        if (result != null)
                        {                            
                            Logger.WriteLineInfo($"vCloudClinentManager GetTowFactorVerifyCode result:{result.IsSuccess}");
                            return result.IsSuccess;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"vCloudClientManager GetTowFactorVerifyCode error:{ex}");
            }
            return false;
        }

        /// <summary>
        /// When isUploadWonderful is set, the first running process whose name contains the tool's
        /// name is killed and awaited first. A Win32Exception there returns false. The tool is then
        /// started with the server, language, credentials, role and flags as arguments, plus any
        /// editDatas pairs. It returns true once the process has started, and false on any
        /// exception.
        /// </summary>
        public bool RunVideoManagement(bool isUploadWonderful = false, bool isOverseasWonderfulCase = false,
            Dictionary<string, string> editDatas = null)
        {
            if (isUploadWonderful)
            {
                var process = Process.GetProcesses().FirstOrDefault(a =>
                    a.ProcessName.Contains("vCloud.Video.Management"));
                if (process != null)
                {
                    try
                    {
                        process.Kill();
                        process.WaitForExit();
                    }
                    catch (Win32Exception ex)
                    {
                        Logger.WriteLineError("vCloudClientManager RunVideoManagement " + ex.Message);
                        return false;
                    }
                }
            }

            var path = string.Empty;
            try
            {
                var accountManager = AppManager.Instance.GetManager<IAccountManager>();

                var roleType = accountManager?.CurrentAccountDetail?.RoleType;
                var userId = accountManager?.CurrentAccountDetail?.Id;
                // True only for an OutpatientSpecialist whose feature list has no "coursesreplay"
                // entry (compared in lower case). A null account manager or detail gives a null
                // role, and the result is false.
                var isVideoCourseAuthority =
                    roleType == RoleType.OutpatientSpecialist &&
                    !accountManager.Features.Any(x => x.Name.ToLower() == "coursesreplay");

                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vCloud.Video.Management.exe");
                // In single-login mode the stored _password field itself becomes this marker.
                // Later logoff requests and reconnect replays then carry the marker as well.
                if (AppManager.Instance.GetManager<IClientConfigurationManager>().IsSingleLogin)
                {
                    _password = "IsSingleLogin";
                }

                using (var pConsole = new Process())
                {
                    pConsole.StartInfo.FileName = path;
                    // Each user value is wrapped in quotes after EscapeArgument. A null user id,
                    // for example, becomes -i "".
                    pConsole.StartInfo.Arguments = string.Format(
                        "\"{0}:{1}\" \"{2}\" -u \"{3}\" -p \"{4}\" -r \"{5}\" -f \"{6}\" -o \"{7}\" -t \"{8}\" -i \"{9}\"",
                        _systemManager.ServerAddress, _systemManager.Port, TranslateHelper.CurrentLanguage,
                        EscapeArgument(_accountName), EscapeArgument(_password), roleType, isUploadWonderful, isOverseasWonderfulCase,
                        isVideoCourseAuthority, EscapeArgument(userId));
                    if (editDatas != null)
                    {
                        foreach (var data in editDatas)
                        {
                            // Example: the pair ("-x", a"b) appends -x "a\"b". The key is appended
                            // as it stands, without quotes or escaping.
                            pConsole.StartInfo.Arguments += " " + data.Key + " \"" + EscapeArgument(data.Value) + "\"";
                        }
                    }

                    pConsole.StartInfo.UseShellExecute = false;
                    pConsole.StartInfo.RedirectStandardInput = true;
                    pConsole.StartInfo.RedirectStandardOutput = true;
                    pConsole.StartInfo.RedirectStandardError = true;
                    pConsole.StartInfo.CreateNoWindow = false;
                    pConsole.Start();
                    // Close only releases this object's handle. The started program keeps running
                    // and this method does not wait for it.
                    pConsole.Close();
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"RunVideoManagement {path} error:{ex}");
                return false;
            }
        }

        /// <summary>
        /// Escapes a value for use inside double quotes on a Windows command line. Backslashes are
        /// counted and written out only at the next character. Before a quote they are doubled plus
        /// one, and before any other character they are written as they were. Trailing backslashes
        /// are doubled so they cannot escape the closing quote the caller adds. Example: a\"b
        /// becomes a\\\"b, and C:\dir\ becomes C:\dir\\. Null or empty input gives an empty string.
        /// </summary>
        private static string EscapeArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            var backslashes = 0;
            foreach (var ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                builder.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(ch);
                backslashes = 0;
            }
            builder.Append('\\', backslashes * 2);
            return builder.ToString();
        }

        /// <summary>
        /// Deletes only the files directly in the cache folder. Subfolders are left alone, and a
        /// missing folder means nothing is done.
        /// </summary>
        public async Task ClearDownloadFileCacheAsync()
        {
            await Task.Run(() =>
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                var folder = platformManager.DownloadFileCacheFolder;
                if (Directory.Exists(folder))
                {
                    var files = Directory.GetFiles(folder);
                    foreach (var file in files)
                    {
                        FileHelper.DeleteFile(file);
                    }
                }
            });
        }

        /// <summary>
        /// Clearing Leaf through the setter stops the keepers, closes the leaf and disposes the
        /// modules and the Upgrader.
        /// </summary>
        protected override void OnDisposeManagedResource()
        {
            lock (_clientLoker)
            {
                this.Leaf = null;
            }
        }

        protected virtual void OnAccountRelogining()
        {
            this.AccountRelogining?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAccountRelogin()
        {
            this.AccountRelogin?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each keeper that exists is stopped and then started again, and missing ones are skipped.
        /// After an offline event the heart-rate keeper is null until the next successful login.
        /// </summary>
        public void StartBackgroundKeeper()
        {
            this._connectionKeeper?.Stop();
            this._heartRateKeeper?.Stop();

            this._connectionKeeper?.Start();
            this._heartRateKeeper?.Start();
        }

        /// <summary>
        /// Called for each outgoing message on the leaf. A ClientRequestMessage always gets a fresh
        /// account block, replacing whatever it had. A DictionaryMessage gets the account id only
        /// when it has none, and any other message passes through unchanged.
        /// </summary>
        private Message SetAccountDataToMessage(Message message)
        {
            if (message is ClientRequestMessage cMessage)
            {
                cMessage.AccountData = GetAccountDataMessage() as ClientAccountMessage;
            }
            else if (message is DictionaryMessage dMessage)
            {
                if (GetAccountDataMessage() is ClientAccountMessage accountMessage && dMessage != null && string.IsNullOrWhiteSpace(dMessage.GetAccountId()))
                {
                    dMessage.SetAccountBaseId(accountMessage.AccountId);
                }
            }
            return message;
        }

        /// <summary>
        /// Null fields become empty strings. Before any login the id, name and session are all
        /// empty and Source is the enum default.
        /// </summary>
        private Message GetAccountDataMessage()
        {
            return new ClientAccountMessage()
            {
                AccountId = this._accountId ?? string.Empty,
                AccountName = this._accountName ?? string.Empty,
                SessionId = this._sessionId ?? string.Empty,
                Source = this._loginSource,
            };
        }

        /// <summary>
        /// When predefined server URLs exist, the current default is kept and the server is not
        /// asked. Otherwise the server is asked which server the account belongs to. If it replies
        /// with both a name and a URL, that becomes the default and the leaf is rebuilt. Failures
        /// are only logged, so the login continues on the current leaf.
        /// </summary>
        private void TryResetDefaultServerByAccountInfo(string accountName, LoginType accountType)
        {
            try
            {
                var serverAddressConfig = this._systemManager.ServerConfig;
                var defaultServerUrl = serverAddressConfig.DedaultServerUrl;
                if (serverAddressConfig.ServerUrls.Count > 0) //just check from predefined urls when user customizes the env              
                {
                    Logger.WriteLineInfo("current login server url:" + defaultServerUrl.ServerAddress);
                    return;
                }
                var request = new GetSpecifiedUrlByAccountInfoRequest()
                {
                    Name = accountName,
                    AccountType = accountType,
                };

                var ret = this.Leaf.Send(request, 10000);

                if (ret != null)
                {
                    var result = GetSpecifiedUrlByAccountInfoResult.Convert(ret);
                    if (result != null)
                    {
                        var newServerName = result.ServerName;
                        var newServerUrl = result.ServerUrl;
                        if (!string.IsNullOrEmpty(newServerUrl) && !string.IsNullOrEmpty(newServerName))
                        {
                            serverAddressConfig.DedaultServerUrl = new ServerUrlItem(newServerName, newServerUrl,false);                           
                            Logger.WriteLineInfo("default server url changed,current server url:" + newServerUrl);
                            this.TryResetClientLeaf();
                            return;
                        }
                    }
                }
                Logger.WriteLineInfo("current login server url:" + defaultServerUrl.ServerAddress);
            }
            catch (ConnectionTimeoutException)
            {
                Logger.WriteLineError("get specified server url timeout");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"get specified server url error:{ex}");
            }
        }

        /// <summary>
        /// Returns the authorization from the reply, or an empty string when the reply doesn't
        /// convert. Any failure is replaced by a generic Exception with a fixed message.
        /// </summary>
        private string GetAuthorization(string fileName)
        {
            try
            {
                var authorization = string.Empty;
                var request = new GetAuthorizationRequest();
                request.FileName = fileName;
                var result = GetAuthorizationResult.Convert(Leaf.Send(request, 10000));
                if (result != null)
                {
                    authorization = result.Authorization;
                }

                return authorization;
            }
            catch (Exception)
            {
                throw new Exception("get authentication form server error");
            }
        }

        /// <summary>
        /// In ClientMode this installs a fresh leaf with account data registered, just as the
        /// password-change handler does. For any other source Leaf becomes null. Either way the
        /// setter disposes the modules.
        /// </summary>
        public void SetLeafNull()
        {
            lock (_clientLoker)
            {
                if (_loginSource == LoginSource.ClientMode)
                {
                    _tcpCreator = new TcpCreator(_systemManager.ServerAddress, _systemManager.Port);
                    Leaf = new ClientLeaf(new LeafIdContext(), LeafMode.SelfKeeping, _tcpCreator);
                    Leaf.RegisterSetAccountDataMessageFunc(SetAccountDataToMessage);
                }
                else Leaf = null;
            }
        }

        /// <summary>
        /// Returns null when the reply doesn't convert and empty when there is no reply. Exceptions
        /// reach Login, which logs them.
        /// </summary>
        private string GetHomePageDomain()
        {
            using (var request = new GetHomePageDomainRequest())
            {
                var ret = this.Leaf.Send(request, 10000);
                if (ret != null)
                {
                    var result = GetHomePageDomainResult.Convert(ret);
                    return result?.Domain;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The dictionary is replaced before the request is sent. A duplicate Code makes Add throw,
        /// which leaves only the entries added so far, and Login logs the exception.
        /// </summary>
        private void FindRegisterConfigs()
        {
            this.RegisterConfigs = new Dictionary<string, string>();
            using (var request = new FindRegisterConfigsRequest())
            {
                var ret = this.Leaf.Send(request, 10000);
                if (ret != null)
                {
                    var result = FindRegisterConfigsResult.Convert(ret);
                    if (result != null)
                    {
                        foreach (var config in result.RegisterConfigs)
                        {
                            this.RegisterConfigs.Add(config.Code, config.Value);
                        }
                        return;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Sends the stored account id and maps each organization's id, description and name into
        /// an OrganizationInfo, leaving the other fields empty. The list is built in full before
        /// AddRange, so an exception leaves the result empty rather than partly filled.
        /// </summary>
        public List<OrganizationInfo> FindScreenshotOrganization()
        {
            var organization = new List<OrganizationInfo>();
            try
            {
                using (var request = new FindScreenshotOrganizationRequest())
                {
                    request.UserId = this._accountId;
                    var ret = Leaf.Send(request, 10000);
                    if (ret != null)
                    {
                        var result = FindScreenshotOrganizationResult.Convert(ret);
                        organization.AddRange(result.Organizations
                            .Select(n => new OrganizationInfo(n.OrganizationId, n.Description,String.Empty,String.Empty, n.Name, String.Empty)).ToList());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"vCloudClientManager FindScreenshotOrganization error:{ex}");
            }

            return organization;
        }
    }
}
