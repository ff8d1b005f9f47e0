/*
 * Drives the main window's view model: it builds the map from feature names to plugin types,
 * starts the login page for the platform, and turns plugin add and remove notifications into tool
 * commands, main menu items and the chat page. After login, data loads in two stages: each
 * manager's LoadDataBeforeShowMainPage from local storage, then LoadDataAfterShowMainPage over the
 * network when the client is connected. HasLoadUserInfo and IsVisible are set through the main
 * dispatcher along the way. Account, live-talking, RTC and connection events from managers
 * obtained through AppManager drive hints, page navigation and reloads, and DoDispose detaches the
 * handlers the constructor attached. A static OfflineHintViewModel is shared by all instances and
 * shown when the connection drops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.Utilities;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Common.Commands;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Managers;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.AfterSales.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Account.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.Plugins;
using Alsaren.vCloud.Common.Client.Shared.Plugins.BasicDataManagement.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.Utilities;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.DiagnosisTerm.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Guide.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.Statistics.ViewModels;
using Alsaren.vCloud.Common.Client.Shared.Plugins.System.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Common.ViewModels
{
	public class MainPageViewModel : ModalPageViewModel
	{
	    /// <summary>
	    /// These constants serve as both the name and the Description of tool commands.
	    /// OnPluginCollectionChanged finds a command to remove by comparing its Description with
	    /// one of these values, so a change here changes which command is found. ReportTemplate and
	    /// CoursesReplay are also feature-name keys in _plugins.
	    /// </summary>
	    private  const string SystemSetting = "SystemSetting";
	    private const string AfterSales = "AfterSales";
	    private  const string EntryEditor = "EntryEditor";
	    private  const string ReportTemplate = "ReportTemplate";
        private const string CoursesReplay = "CoursesReplay";

        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
	    private readonly ILiveTalkingManager _liveTalkingManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IMessageManager _messageManager;
        private readonly IAccountManager _accountManager;
        private readonly IRtcChatLiveManager _rtcChaLiveManager;
        /// <summary>
        /// Holds the constructor argument, which can differ from _platformManager.LoginSource. The
        /// argument decides the second group of PC feature names, whether the guide view model
        /// exists, and whether added plugins become tool commands. The platform's value decides the
        /// first group, the upgrade check and ShowLoginPage.
        /// </summary>
        private readonly LoginSource _loginSource;

        /// <summary>
        /// Maps feature names reported by the account manager to plugin types.
        /// OnFeatureCollectionChanged drops any feature whose name is not a key. It is filled in
        /// the constructor, whose later steps can clear it and put in a short fixed set.
        /// </summary>
        private readonly Dictionary<string, PluginType> _plugins;

		private string _userName;
        private byte[] _accountHeadIconSource;
		/// <summary>
		/// Backing field for the static OfflineHint property. It is created on first read and
		/// shared by every MainPageViewModel instance.
		/// </summary>
		private static OfflineHintViewModel _offlineHint;
        private DeviceManagementPlugin _deviceManagementPlugin;
        private UserManagementPlugin _userManagementPlugin;
	    /// <summary>
	    /// Becomes true once account data has loaded, or when the network stage is skipped or fails
	    /// in AfterOnLogin, so bindings can leave their loading state.
	    /// </summary>
	    private bool _hasLoadUserInfo;
	    /// <summary>
	    /// Copy of IsAllInOneVersion taken at construction. Being a bool copy, it does not follow
	    /// later changes in the configuration manager.
	    /// </summary>
	    private bool _isAllInOnVersion;
	    private IClientConfigurationManager _clientConfigurationManager;
        /// <summary>
        /// Created by ShowLoginPage(string[]). OnLocalServerStarted shows it later when the local
        /// server has to connect first.
        /// </summary>
        private LoginPageViewModel _loginViewModel;

        /// <summary>
        /// Assigned in the constructor and runs OnShowPersonalCenterCommand.
        /// </summary>
        public ICommand ShowPersonalCenterCommand { get; }

	    /// <summary>
	    /// Raises PropertyChanged on every set, even when the same array is assigned again;
	    /// OnAccountDetailUpdated fills it from the SmallAvatar item.
	    /// </summary>
	    public byte[] AccountHeadIconSource
	    {
	        get
			{ 
				return _accountHeadIconSource;
			}
	        private set
	        {
	            _accountHeadIconSource = value;
	            OnPropertyChanged(() => AccountHeadIconSource);
	        }
	    }

		/// <summary>
		/// Unlike AccountHeadIconSource and UserName, this raises PropertyChanged only when the
		/// value actually changes.
		/// </summary>
		public bool HasLoadUserInfo
		{
			get => _hasLoadUserInfo;
			set {
				if (_hasLoadUserInfo != value)
				{
					_hasLoadUserInfo = value;
					OnPropertyChanged(() => HasLoadUserInfo);
				}
			}
		}

        /// <summary>
        /// Set from the Community plugin's view model on a PC login source and cleared when that
        /// plugin is removed. It stays null in the all-in-one version, so every reader checks for
        /// null first.
        /// </summary>
        public ChatPageViewModel ChatPage { get; private set; }

        public string UserName
        {
            get => _userName;
            private set
            {
                _userName = value;
                OnPropertyChanged(() => UserName);
            }
        }

        /// <summary>
        /// Ordered by the PluginType of each item by the insertion in OnPluginCollectionChanged.
        /// DoDispose disposes each item.
        /// </summary>
        public ObservableCollection<IMainMenuItemViewModel> MainMenuItems { get; }


        /// <summary>
        /// OpenReportTemplateView raises this with the designer process's main window handle once
        /// that window exists.
        /// </summary>
        public EventHandler<IntPtr> ShowSecondScreen;

        /// <summary>
        /// Starts with ClearCache only. Other commands are inserted or removed as plugins appear
        /// and disappear, always through the main dispatcher.
        /// </summary>
        public ObservableCollection<ImageCommand> ToolCommands { get; private set; }



        /// <summary>
        /// Lazily created on first read. Because the backing field is static, every instance and
        /// every reader sees the same hint.
        /// </summary>
        public static OfflineHintViewModel OfflineHint => _offlineHint ?? (_offlineHint = new OfflineHintViewModel());

        public TerminalGuideViewModel GuideViewModel { get; }

        public ObservableCollection<ImageCommand> BasicBackgroudSettingCommands { get; private set; }

        /// <summary>
        /// Re-evaluated on every read, so it reflects the configuration manager's current
        /// HasServerManagementPermission.
        /// </summary>
        public bool HasAccessToBackGroudManagement => HasDataManagementAccess();


        /// <summary>
        /// The order of steps matters. The plugin map is built, managers are fetched and their
        /// events subscribed, and the login page is started. The current plugins are then replayed
        /// through OnPluginCollectionChanged so tool commands and menu items exist before any later
        /// change event arrives. The last blocks extend or replace the plugin map.
        /// </summary>
        public MainPageViewModel(
            LoginSource loginSource = LoginSource.MobileDevice, string[] startArgs = null)
        {
            Logger.WriteLineInfo("MainPageViewModel construct begin");
            ToolCommands = new ObservableCollection<ImageCommand>()
            {
                new ImageCommand("ClearCache", OnExecuteClearCache, "ClearCache", null)
            };
            // Fixed commands for the device and user management pages. Each handler creates its
            // plugin on first use and reuses it afterwards.
            BasicBackgroudSettingCommands = new ObservableCollection<ImageCommand>()
            {
                new ImageCommand("DeviceManagement", OnExecuteOpenDeviceManagement,"DeviceManagement",null),
                new ImageCommand("UserManagement", OnExecuteOpenUserManagement,"UserManagement",null)
            };
            // Hidden until one of the login paths sets IsVisible through the main dispatcher.
            IsVisible = false;
            MainMenuItems = new ObservableCollection<IMainMenuItemViewModel>();
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            _isAllInOnVersion = _clientConfigurationManager.IsAllInOneVersion;
            // Base feature names, used for every login source. Later blocks add to this map with
            // Dictionary.Add, which throws on a duplicate key. The groups added below share no key
            // with this set or with each other.
            _plugins = new Dictionary<string, PluginType>()
            {
                { "Community", PluginType.Community },
                { "Remedical", PluginType.Remedical },
                { "Live", PluginType.Live },
                { "WorkOrderStystem", PluginType.WorkOrderStystem},
                { "DiagnosisTerm", PluginType.DiagnosisTerm },
                { "Training", PluginType.Training }
            };

            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Keyed on the platform's login source, unlike the second PC group further down, which
            // uses the constructor argument.
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                _plugins.Add(ReportTemplate, PluginType.ReportTemplate);
                _plugins.Add("DataStatistics", PluginType.DataStatistics);
                _plugins.Add("AIDiagnosis", PluginType.AIDiagnosis);
            }

            _loginSource = loginSource;
            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _liveTalkingManager = AppManager.Instance.GetManager<ILiveTalkingManager>();
            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
	        var guideManager = AppManager.Instance.GetManager<ITerminalGuideManager>();

            _accountManager.AccountDetailUpdated += OnAccountDetailUpdated;
            _accountManager.FeatureCollectionChanged += OnFeatureCollectionChanged;

            _liveTalkingManager.StartLiveTalkingReceived += OnLiveTalkingStarted;
            _liveTalkingManager.ChatLiveStarted += OnChatLiveStarted;


            _rtcChaLiveManager = AppManager.Instance.GetManager<IRtcChatLiveManager>();
            _rtcChaLiveManager.ChatRequestArrived += OnChatRequestArrived;
            _rtcChaLiveManager.RtmpReplaced += OnRtmpReplaced;

            ClientPluginContainer.PluginCollectionChanged += OnPluginCollectionChanged;

	        _uiManager = AppManager.Instance.GetManager<IUIManager>();

	        // ShowLoginPage is async void. The constructor continues once that method reaches its
	        // first await and does not wait for it to finish, so the connection events below are
	        // subscribed after the login page has started.
	        ShowLoginPage(startArgs);

            _vCloudClientManager.AccountRelogining += OnConnectionOffLine;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;

            // Desktop clients start a version check during construction. Mobile clients start it
            // from ShowLoginPage() or from the data-loading paths instead.
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                _vCloudClientManager.Upgrader.StartCheckNewVersion(false);
            }

            // Replays every plugin already in the container as an addition with no removals. This
            // makes tool commands, menu items and ChatPage match the container's current state.
            OnPluginCollectionChanged(null, new CollectionChangedArgs<IClientPlugin>(null, ClientPluginContainer.AvailablePlugins));

            ShowPersonalCenterCommand = new RelayCommand(OnShowPersonalCenterCommand);

            // In the all-in-one version, the client configuration takes its server address from
            // the system manager.
            if (_clientConfigurationManager.IsAllInOneVersion)
            {
                _clientConfigurationManager.SetSeverAddress(AppManager.Instance.GetManager<ISystemManager>().ServerAddress);
            }

            // Second group of PC-only feature names, keyed on the constructor argument. None of
            // these names is already present, so the Add calls do not throw.
            if (loginSource == LoginSource.PersonalComputer)
            {
                _plugins.Add("Service", PluginType.PatchManager);
                _plugins.Add("SalesAgent", PluginType.AfterSales);
                _plugins.Add(CoursesReplay, PluginType.CoursesReplay);
	            _plugins.Add("Teaching", PluginType.Teaching);
                _plugins.Add("RemoteDiagnosis", PluginType.RemoteDiagnosis);

                // Initialize guide model only for personal computer version
                GuideViewModel = new TerminalGuideViewModel(guideManager.GuideConfig);
            }

            // On a Carotid OEM platform only Remedical remains in the map. As a result,
            // OnFeatureCollectionChanged can add no other plugin type there.
            if (_platformManager.IsCarotidOem)
            {
                _plugins.Clear();
                _plugins.Add("Remedical",PluginType.Remedical);
            }

            // Runs after the OEM check, so in the all-in-one version these three entries replace
            // whatever the earlier steps left in the map.
            if (_isAllInOnVersion)
            {
                _plugins.Clear();
                _plugins.Add(ReportTemplate, PluginType.ReportTemplate);
                _plugins.Add("DiagnosisTerm", PluginType.DiagnosisTerm);
                _plugins.Add("Remedical", PluginType.Remedical);
            }



            Logger.WriteLineInfo("MainPageViewModel construct end");
        }

        /// <summary>
        /// Builds a comma-separated member list. For members A and B the loop gives "A,B," and
        /// TrimEnd leaves "A,B"; with no members the text stays empty. The translated text is
        /// formatted with that list. The hint is shown only when the RTC manager has no current
        /// living table id and no terminal info.
        /// </summary>
        private void OnRtmpReplaced(object sender, RtcTerminalOccupiedInfo rtcTerminalOccupiedInfo)
        {
            var text = string.Empty;
            foreach (string name in rtcTerminalOccupiedInfo.Members)
            {
                text = text + name + ",";
            }

            text = text.TrimEnd(',');
            var message = string.Format(TranslateHelper.Translate("TerminalIsLivingInRtcChatRoom"), text);

            if (string.IsNullOrEmpty(_rtcChaLiveManager.CurrentLivingTableId)
                && _rtcChaLiveManager.TerminalInfo == null)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager
                        .ShowHintMessage(message);
                });
            }
        }

        /// <summary>
        /// Only PC clients react. A new chat request is ignored while a chat recipient page is the
        /// current page. The recipient page is built and shown on the main dispatcher, and its
        /// RecieveSuccess event is routed to OnRecieveSuccess.
        /// </summary>
        private void OnChatRequestArrived(object sender, ChatInitiatorInfo e)
        {
            if (_platformManager.OSType != OSType.PC)
                return;


            if (_uiManager.CurrentPage.ViewModel is IChatRecipientPageViewModel)
            {
                return;
            }

            Logger.WriteLineInfo("To display chat living Page");
            _platformManager
                .MainDispatcher
                .Invoke(() =>
                {
                    var recipientPageViewModel = new ChatRecipientPageViewModel(e);
                    recipientPageViewModel.RecieveSuccess += OnRecieveSuccess;

                    _uiManager
                        .ShowPage<IChatRecipientPageViewModel>(recipientPageViewModel,
                            false, false);
                });
        }

        /// <summary>
        /// Hides both ChatPage tabs. ChatPage can be null, for example in the all-in-one version or
        /// when no Community plugin was added on a PC login source, hence the check.
        /// </summary>
        private void OnRecieveSuccess(object sender, EventArgs e)
        {
            if (ChatPage !=null)
            {
                ChatPage.ContactsTab.IsVisible = false;
                ChatPage.ChatTab.IsVisible = false;
            }
        }

        /// <summary>
        /// Entry point for Android and iOS only. With no stored profile, or with auto-login off, it
        /// starts a version check and awaits the login page. With auto-login on, it skips the page.
        /// Either way the main page becomes visible afterwards. Exceptions are logged here, because
        /// an async void method cannot pass them to its caller.
        /// </summary>
        internal async void ShowLoginPage()
        {
			if (_platformManager.OSType != OSType.Android && _platformManager.OSType != OSType.IOS)
            {
                return;
            }

            try
            {
                var lastLoginProfile = GetLastLoginProfile();
                if (null == lastLoginProfile || !lastLoginProfile.AutoLogin)
                {
                    _vCloudClientManager.Upgrader.StartCheckNewVersion(false);

                    var loginViewModel = new LoginPageViewModel()
                    {
                        IsAutoLogin = true,
                    };
                    await _uiManager.ShowPageAsync<ILoginPageViewModel>(loginViewModel, false);
                }

                _platformManager.MainDispatcher.Invoke(() => IsVisible = true);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ShowLoginPage ex:{e}");
            }
        }

        /// <summary>
        /// Android and iOS only. Android runs LoadDataAfterAutoLogin inside a modal action labelled
        /// "LoadingFeature" and passes contiueAction and the version check as that action's
        /// follow-up. iOS runs the same three steps in order on the calling thread. IsVisible is
        /// set through the dispatcher afterwards.
        /// </summary>
        internal void LoadData(AccountProfile lastLoginProfile, Action contiueAction)
        {

			if (_platformManager.OSType != OSType.Android && _platformManager.OSType != OSType.IOS)
            {
                return;
            }

            try
            {
                if (_platformManager.OSType == OSType.Android)
                {
                    _platformManager
                        .MainDispatcher
                        .DoModalAction(() =>
                         {
                             LoadDataAfterAutoLogin(lastLoginProfile);

                         }, (
                             "LoadingFeature"),
                         () =>
                         {
                             contiueAction();
                             _vCloudClientManager.Upgrader.StartCheckNewVersion(false);
                         });
                }
                else
                {
                    LoadDataAfterAutoLogin(lastLoginProfile);
                    contiueAction();
                    _vCloudClientManager.Upgrader.StartCheckNewVersion(false);
                }

                _platformManager.MainDispatcher.Invoke(() => IsVisible = true);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"LoadData ex:{e}");
            }
        }


        /// <summary>
        /// Fetches the configuration manager again on each call instead of using the cached field.
        /// </summary>
        private bool HasDataManagementAccess()
        {
            var clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            return clientConfigureManager.HasServerManagementPermission;
        }


        /// <summary>
        /// Creates the plugin on first use. Data is loaded only after the page has been shown. If
        /// the plugin's view model is not a DeviceManagementViewModel, nothing happens.
        /// </summary>
        private async void OnExecuteOpenDeviceManagement(object obj)
        {
            try
            {
                if (_deviceManagementPlugin == null)
                    _deviceManagementPlugin = new DeviceManagementPlugin();

                if (_deviceManagementPlugin.ViewModel is DeviceManagementViewModel deviceManagementViewModel)
                {
                    await
                        _uiManager.ShowPageAsync<IDeviceManagementViewModel>(deviceManagementViewModel);
                    deviceManagementViewModel.LoadAllDataInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show device management window ex :{ex}");
            }
        }

        /// <summary>
        /// Same pattern as the device management handler: lazy plugin creation, show the page, then
        /// load its data.
        /// </summary>
        private async void OnExecuteOpenUserManagement(object obj)
        {
            try
            {
                if (_userManagementPlugin == null)
                    _userManagementPlugin = new UserManagementPlugin();

                if (_userManagementPlugin.ViewModel is UserManagementViewModel userManagementViewModel)
                {
                    await
                        _uiManager.ShowPageAsync<IUserManagementViewModel>(userManagementViewModel);
                    userManagementViewModel.LoadAllDataInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show user management window ex :{ex}");
            }
        }

        /// <summary>
        /// Auto-login path. Local data and account data load synchronously on the caller's thread.
        /// The remaining managers then load on a thread-pool task, followed by a login with the
        /// stored profile. The network stage runs only when that login reports Success and the
        /// client is connected; otherwise this method sets no flag and shows nothing further.
        /// </summary>
        private void LoadDataAfterAutoLogin(AccountProfile lastLoginProfile)
        {
	        var localDataMgr = AppManager.Instance.GetManager<ILocalDataManager>();
	        localDataMgr.LoadDataBeforeShowMainPage();
    
	        _accountManager.LoadDataBeforeShowMainPage();

	        Task.Run(() =>
            {

	            var system = AppManager.Instance.GetManager<ISystemManager>();
	            system.LoadDataBeforeShowMainPage();

	            var training = AppManager.Instance.GetManager<ITrainingManager>();
	            training.LoadDataBeforeShowMainPage();

	            var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
	            contactsManager.LoadDataBeforeShowMainPage();

                var groupManager = AppManager.Instance.GetManager<IGroupManager>();
                groupManager.LoadDataBeforeShowMainPage();

                var messageManager = AppManager.Instance.GetManager<IMessageManager>();
                messageManager.LoadDataBeforeShowMainPage();

                var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
                reportTemplateManager.LoadDataBeforeShowMainPage();

                var loginManager = AppManager.Instance.GetManager<ILoginManager>();
                // Uses the account name and password saved in the last login profile and the
                // platform's login source. The outcome is read back from loginManager.LoginArgs;
                // the call's return value is not used.
                loginManager.AccountLogin(0, lastLoginProfile.AccountName, lastLoginProfile.AccountPassord, _platformManager.LoginSource,true,true, true);

                if (null != loginManager.LoginArgs &&
                    loginManager.LoginArgs.LoginStatus == Protocol.Infrastructures.LoginStatus.Success && _vCloudClientManager.IsConnected)
                {
                    LoadDataAfterShowMainPage();
                }
            });
        }

        /// <summary>
        /// Manual-login path for Android and iOS only. It runs as a modal action labelled
        /// "LoadingFeature", with contiueAction as the follow-up. Local data always loads; network
        /// data loads only when the client is connected.
        /// </summary>
        internal void LoadDataAfterManualLogin(Action contiueAction)
        {
            if (_platformManager.OSType != OSType.Android && _platformManager.OSType != OSType.IOS)
            {
                return;
            }

            _platformManager.MainDispatcher.DoModalAction(
                //1. Get needed data after login
                () =>
                {
                    LoadLocalDataBeforeShowMainPage();

                    if (_vCloudClientManager.IsConnected)
                    {
                        //In this step, may change the ConnectionStatus, thus the menu item will be displayed.
                        _accountManager.LoadDataAfterShowMainPage();

                        // With an account detail present, contacts and messages load on a
                        // background task that the modal action does not wait for. Without one,
                        // they load in line before the modal action ends.
                        if (_accountManager.CurrentAccountDetail != null)
                        {
                            Task.Run(() =>
                            {
                                var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                                contactsManager.LoadDataAfterShowMainPage();
                                _messageManager.LoadDataAfterShowMainPage();
                            });
                        }
                        else
                        {
                            var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                            contactsManager.LoadDataAfterShowMainPage();
                            _messageManager.LoadDataAfterShowMainPage();
                        }
                    }
                }, "LoadingFeature",
                contiueAction);
        }


        /// <summary>
        /// Starts the external report template designer. Example: AccountIdFolder "D:\acc\42" gives
        /// the template folder "D:\acc\42\ReportTemplates". A DefaultReportTemplateFolder of
        /// "D:\app\Templates" makes GetDirectoryName return "D:\app", so the designer is looked for
        /// as "D:\app\ReportTemplateDesigner.exe". Nothing happens if that parent is empty, if any
        /// process named ReportTemplateDesigner is running, or if the exe does not exist.
        /// </summary>
        private void OpenReportTemplateView(object obj)
        {
            string userReportTemplateFolder =
                Path.Combine(_platformManager.AccountIdFolder, "ReportTemplates");
            var defaultReportTemplatePath = Path.GetDirectoryName(_platformManager.DefaultReportTemplateFolder);

            if (string.IsNullOrEmpty(defaultReportTemplatePath))
                return;

            var pros = System.Diagnostics.Process.GetProcessesByName("ReportTemplateDesigner");
            if(pros.Any())
            {
                return;
            }

            var templateDesignerPath = Path.Combine(defaultReportTemplatePath, "ReportTemplateDesigner.exe");
            if (File.Exists(templateDesignerPath))
            {
                Task.Run(async () =>
                {
                    var p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = templateDesignerPath;
                    // Arguments are joined with semicolons in this order: template folder, current
                    // language, then "CartSystemVersion" or "OtherVersions". Example:
                    // "D:\acc\42\ReportTemplates;language;OtherVersions".
                    p.StartInfo.Arguments = userReportTemplateFolder + ";" + TranslateHelper.CurrentLanguage;
                    var clientConfigureManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
                    p.StartInfo.Arguments += clientConfigureManager.IsCartSystemVersion ? ";CartSystemVersion" : ";OtherVersions";
                    if (p.Start())
                    {
                        // Polls every 300 ms until the process reports a main window, then passes
                        // that handle to ShowSecondScreen subscribers. The whole sequence runs on
                        // a thread-pool task, so the tool command returns at once.
                        while (p.MainWindowHandle == IntPtr.Zero)
                        {
                            await Task.Delay(300);
                        }

                        var handle = p.MainWindowHandle;

                        ShowSecondScreen?.Invoke(this, handle);
                    }
                });
            }
        }

        /// <summary>
        /// An empty table id does nothing. A table the message manager cannot create is logged and
        /// skipped. Table members are read from local data for this table id before the page is
        /// shown. On a PC login source, the live stream is then started on a thread-pool task.
        /// Failures are caught here because the handler is async void.
        /// </summary>
        private async void OnChatLiveStarted(object sender, string chatTableId)
        {
            try
            {
                if (!string.IsNullOrEmpty(chatTableId))
                {
                    var chatTable = await _messageManager.CreateChatTableAsync(chatTableId);

                    if (chatTable == null)
                    {
                        Logger.WriteLineError("Chat table " + chatTableId + " is not existed");
                        return;
                    }

                    chatTable.TableMembers = _localDataManager.GetMany<LocalTableMember>(m => m.TableId == chatTableId);
                    await ChatTablePageCreator.ShowChatTablePage(chatTable);

                    if (_platformManager.LoginSource == LoginSource.PersonalComputer)
                        await Task.Run(() =>
                        {
                            _liveTalkingManager.StartLive();
                        });
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnChatLiveStarted error:{e}");
            }
        }

        /// <summary>
        /// Shows the receiver page through the main dispatcher. The task returned by ShowPageAsync
        /// is not awaited, so the handler does not wait for the page.
        /// </summary>
        private void OnLiveTalkingStarted(object sender, Managers.Interfaces.Data.Community.LiveTalkingInfo e)
        {
            _platformManager
                .MainDispatcher
                .Invoke(() =>
                {
                    _uiManager.ShowPageAsync<ILiveTalkingReceieverPageViewModel>(new LiveTalkingReceieverPageViewModel(e), false, false);
                });
        }


        /// <summary>
        /// Bound to the CoursesReplay tool command; the command parameter is ignored.
        /// </summary>
        private void OnExecuteCoursesReplay(object o1)
        {
            _vCloudClientManager
                .RunVideoManagement();
        }
        

        /// <summary>
        /// Builds a parenthesised list of what will be cleared, based on the loaded plugins. With
        /// both Community and Remedical, content goes from the chat text to "chat,remedical" and
        /// then to "(chat,remedical)". With Remedical alone no comma is added. With neither,
        /// content stays empty and gets no parentheses. Carotid OEM platforms use a different
        /// translation key for the Remedical part. The cache is cleared only after a Yes answer.
        /// </summary>
        private void OnExecuteClearCache(object o1)
        {
            string msg = TranslateHelper.Translate("DeleteLocalCache");
            string content = string.Empty;
            if (ClientPluginContainer.AvailablePlugins.Any(x => x.Type == PluginType.Community))
            {
                content = TranslateHelper.Translate("LocalChatMessage");
            }

            if (ClientPluginContainer.AvailablePlugins.Any(x => x.Type == PluginType.Remedical))
            {
                content = string.IsNullOrEmpty(content) ? content : content + ",";
                content += _platformManager.IsCarotidOem?
                    TranslateHelper.Translate("UltrasoundCahche") : TranslateHelper.Translate("RemedicalCahche");
            }

            if (!string.IsNullOrEmpty(content))
            {
                content = "(" + content + ")";
            }

            if (_uiManager.ShowMessageBox("Warning",
                    string.Format(msg,content),
                    MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                ClearCacheHelper.ClearCache();
                //Clear cached successfully.
                _uiManager.ShowHintMessage("ClearCacheSuccess");
            }
        }

        /// <summary>
        /// Adapter from the tool command's object parameter, which is ignored, to
        /// ShowSystemSettingPage with its default tab argument.
        /// </summary>
        private void OnShowSystemSettingPage(object o)
        {
            ShowSystemSettingPage();
        }

        /// <summary>
        /// Looks up the System plugin. If the plugin is absent, or its view model is not a
        /// SystemSettingViewModel, nothing is shown. The tab is selected before the page is shown.
        /// The show call goes through the main dispatcher, and its task is not awaited.
        /// </summary>
        public void ShowSystemSettingPage(bool isDefaultPage = false)
        {
            try
            {
                var sevice = ClientPluginContainer.AvailablePlugins
                    .FirstOrDefault(x => x.Type == PluginType.System);
                if (sevice?.ViewModel is SystemSettingViewModel systemSettingViewModel)
                {
                    systemSettingViewModel.SetSelectedTabItem(isDefaultPage);

                    _platformManager.MainDispatcher.Invoke(()
                        => _uiManager.ShowPageAsync<ISystemSettingPageViewModel>(systemSettingViewModel));
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show system setting page ex :{e}");
            }
        }

        /// <summary>
        /// When a DataStatistics plugin is loaded, its ClickCommand runs and the method returns.
        /// Only otherwise does it fall back to the system settings page, opened on the requested
        /// tab and awaited. Errors are logged.
        /// </summary>
        public async void ShowHomePage(bool isDefaultPage = false)
        {
            try
            {
                var dataStatisticPlugin = ClientPluginContainer.AvailablePlugins
                    .FirstOrDefault(x => x.Type == PluginType.DataStatistics);

                if (dataStatisticPlugin?.ViewModel is DataStatisticsViewModel dataViewModel)
                {
                    dataViewModel.ClickCommand.Execute(null);
                    return;
                }

                var systemPlugin = ClientPluginContainer.AvailablePlugins
                    .FirstOrDefault(x => x.Type == PluginType.System);

                if (systemPlugin?.ViewModel is SystemSettingViewModel systemSettingViewModel)
                {
                    systemSettingViewModel.SetSelectedTabItem(isDefaultPage);

                    await _uiManager.ShowPageAsync<ISystemSettingPageViewModel>(systemSettingViewModel);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show system setting page ex :{e}");
            }
        }

        /// <summary>
        /// Reuses the after-sales view model the UI manager already holds, or creates a new one. If
        /// the held view model is another IAfterSalesPageViewModel type, the cast throws and the
        /// catch logs it. Initialize runs after the page is shown, each time the page is opened.
        /// </summary>
        public async void ShowAfterSalesPage(object o)
        {
            try
            {
                var afterSalesPageViewModel = _uiManager.GetPageViewModel<IAfterSalesPageViewModel>();
                var viewModel = afterSalesPageViewModel == null
                    ? new AfterSalesPageViewModel()
                    : (AfterSalesPageViewModel)afterSalesPageViewModel;

                await _uiManager.ShowPageAsync<IAfterSalesPageViewModel>(viewModel);
                await viewModel.Initialize();
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show system setting page ex :{e}");
            }
        }

        /// <summary>
        /// Initialize runs on a thread-pool task, and the terms page is shown only after that task
        /// completes.
        /// </summary>
        private async void OnShowTermWindow(object o)
        {
            try
            {
                var termPlugin = ClientPluginContainer.AvailablePlugins
                    .FirstOrDefault(x => x.Type == PluginType.DiagnosisTerm);

                if (termPlugin?.ViewModel is TermsViewViewModel termViewModel)
                {
                    await Task.Run(() =>
                    {
                        termViewModel.Initialize();
                    });
                    await
                        _uiManager.ShowPageAsync<ITermsViewViewModel>(termViewModel, false);
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"Show term window ex :{e}");
            }
        }

        /// <summary>
        /// Desktop login flow; it returns at once when the platform's login source is MobileDevice.
        /// In the all-in-one version the license is checked first. In Local mode with no connection
        /// yet, showing the login page is left to OnLocalServerStarted on a background task. In
        /// every other case the page is awaited and AfterOnLogin runs when ShowPageAsync completes.
        /// </summary>
        private async void ShowLoginPage(string[] startArgs)
        {
            Logger.WriteLineInfo("ShowLoginPage begin");
            try
            {
                if (_platformManager.LoginSource == LoginSource.MobileDevice)
                {
                    return;
                }

                _loginViewModel = new LoginPageViewModel(startArgs);

                var clientConfigure = AppManager.Instance.GetManager<IClientConfigurationManager>();

                if (_isAllInOnVersion)
                {
                    _clientConfigurationManager.CheckLicense();

					if (!_vCloudClientManager.IsConnected
                        && _clientConfigurationManager.AllInOneClientMode == AllInOneClientMode.Local)
                    {
                        await Task.Run(OnLocalServerStarted);
                    }
                    else
                    {
                        clientConfigure.IsLocalServerStarted = true;
                        await _uiManager.ShowPageAsync<ILoginPageViewModel>(_loginViewModel, false);
                        AfterOnLogin();
                    }
                }
                else
                {
                    await _uiManager.ShowPageAsync<ILoginPageViewModel>(_loginViewModel, false);
                    AfterOnLogin();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"ShowLoginPage ex: {e}");
            }
            Logger.WriteLineInfo("ShowLoginPage end");
        }

        /// <summary>
        /// Blocks a thread-pool thread, checking every 500 ms, until the client is connected or the
        /// mode is no longer Local. Then, on the main dispatcher, it marks the local server as
        /// started, shows the login page, runs AfterOnLogin, and calls LoginManagement on the local
        /// server manager when server management permission is present.
        /// </summary>
        private async void OnLocalServerStarted()
        {
            while (!_vCloudClientManager.IsConnected 
                && _clientConfigurationManager.AllInOneClientMode == AllInOneClientMode.Local )
            {
                System.Threading.Thread.Sleep(500);
            }

            _platformManager.MainDispatcher.Invoke(async () =>
            {
                _clientConfigurationManager.IsLocalServerStarted = true;
                await _uiManager.ShowPageAsync<ILoginPageViewModel>(_loginViewModel, false);
                AfterOnLogin();

                if (_clientConfigurationManager.HasServerManagementPermission)
                {
                    AppManager.Instance.GetManager<ILocalServerManager>().LoginManagement();
                }
            });
        }

        /// <summary>
        /// myPageViewModel is null when the My plugin is absent or its view model is not a
        /// MyPageViewModel. After the page is shown, the chat page's tabs are hidden, as in
        /// OnRecieveSuccess.
        /// </summary>
        private async void OnShowPersonalCenterCommand(object o)
        {            
            try
            {
                var myPlugin = ClientPluginContainer.AvailablePlugins
                    .FirstOrDefault(x => x.Type == PluginType.My);
                var myPageViewModel = myPlugin?.ViewModel as MyPageViewModel;
                await _uiManager.ShowPageAsync<IMyPageViewModel>(myPageViewModel, true, true);

                if (ChatPage != null)
                {
                    ChatPage.ContactsTab.IsVisible = false;
                    ChatPage.ChatTab.IsVisible = false;
                }

            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnShowPersonalCenterCommand ex :{e}");
            }
        }

        /// <summary>
        /// Returns null when there is no profile item or no last-login profile. ShowLoginPage()
        /// treats null the same as a profile with auto-login turned off.
        /// </summary>
        private AccountProfile GetLastLoginProfile()
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            AccountProfileItem accountProfileItem = localDataManager.AccountProfileConfig.AccountProfileItem;

            if (accountProfileItem?.ProfileOfLastLogin != null)
            {
                return accountProfileItem.ProfileOfLastLogin;
            }
            return null;
        }

        /// <summary>
        /// A mobile login source asks for confirmation before closing; any other login source
        /// closes at once.
        /// </summary>
        protected override void OnClosedRequest()
        {
            var platformMgr = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformMgr.LoginSource == Protocol.Infrastructures.LoginSource.MobileDevice)
            {
                if (ConfirmLogOff())
                    base.OnClosedRequest();
            }
            else
            {
                base.OnClosedRequest();
            }
        }

        //Confirm Whether Log Off
        public bool ConfirmLogOff()
        {
            // Returns true only when the user answers Yes in the YesNo box.
            if (_uiManager.ShowMessageBox("Logoff", "LogOffConfirm",
                    MessageBoxButtonEnum.YesNo) == MessageBoxResult.Yes)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detaches every handler the constructor attached, so the managers and the static plugin
        /// container stop holding references to this instance. It then disposes the local server
        /// manager in the all-in-one version, the chat page, and each main menu item.
        /// </summary>
        protected override void DoDispose()
        {
            _accountManager.FeatureCollectionChanged -= OnFeatureCollectionChanged;
            _accountManager.AccountDetailUpdated -= OnAccountDetailUpdated;

            _liveTalkingManager.StartLiveTalkingReceived -= OnLiveTalkingStarted;
            _liveTalkingManager.ChatLiveStarted -= OnChatLiveStarted;

            _vCloudClientManager.AccountRelogining -= OnConnectionOffLine;
            _vCloudClientManager.AccountRelogin -= OnAccountRelogin;
            ClientPluginContainer.PluginCollectionChanged -= OnPluginCollectionChanged;

            if (_isAllInOnVersion)
            {
                var localServerManager = AppManager.Instance.GetManager<ILocalServerManager>();
                localServerManager?.Dispose();
            }
            _rtcChaLiveManager.ChatRequestArrived -= OnChatRequestArrived;
            _rtcChaLiveManager.RtmpReplaced -= OnRtmpReplaced;

            ChatPage?.Dispose();
            foreach (IMainMenuItemViewModel item in MainMenuItems)
            {
                item.Dispose();
            }
        }

        /// <summary>
        /// Avatar and name updates are handled independently. For a NickName or FullName update,
        /// the current account detail's FullName is used when it has non-whitespace text. Otherwise
        /// DisplayName is used; a FullName of "  ", for example, falls back to DisplayName.
        /// </summary>
        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs args)
        {
            var accountDetailItem = args.Items.FirstOrDefault(i => i.AccountItemType == AccountItemType.SmallAvatar);
            if (accountDetailItem != null)
            {
                AccountHeadIconSource = accountDetailItem.GetValue<byte[]>();
            }

            var nickNameItem =
                args.Items.FirstOrDefault(i =>
                    i.AccountItemType == AccountItemType.NickName || i.AccountItemType == AccountItemType.FullName);
            if (nickNameItem != null)
            {
                if (!string.IsNullOrWhiteSpace(_accountManager.CurrentAccountDetail.FullName))
                {
                    UserName = _accountManager.CurrentAccountDetail.FullName;
                }
                else
                {
                    UserName = _accountManager.CurrentAccountDetail.DisplayName;
                }
            }
        }

        private void OnAccountRelogin(object sender, EventArgs eventArgs)
        {
            //After reconnetion, load network data for main page.
            if (IsVisible)
            {
                LoadDataAfterShowMainPage(true, false);
            }
        }

        private void OnConnectionOffLine(object sender, EventArgs eventArgs)
        {
            // Acts only while the main page is visible. The hint is shown for clients that are not
            // all-in-one and for all-in-one clients in Remote mode. This handler leaves it hidden
            // for an all-in-one client in Local mode.
            if (IsVisible)
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                platformManager
                    .MainDispatcher.Invoke(
                        () =>
                        {
                            if (_isAllInOnVersion == false || (_isAllInOnVersion && _clientConfigurationManager.AllInOneClientMode == AllInOneClientMode.Remote))
                            {
                                OfflineHint.IsVisible = true;
                            }
                        });
            }
        }

        /// <summary>
        /// Translates feature names into plugin types through _plugins, then asks the container to
        /// synchronise. Unknown names are dropped: an added feature "Live" yields PluginType.Live,
        /// while an unmapped name adds nothing. On Carotid OEM platforms removed features are
        /// ignored, so this handler only adds plugins there.
        /// </summary>
        private void OnFeatureCollectionChanged(object sender, CollectionChangedArgs<Feature> collectionChangedArgs)
        {
            IEnumerable<Feature> addedItems = collectionChangedArgs.AddedItems;
            IEnumerable<Feature> removedItems = collectionChangedArgs.RemovedItems;

            var pluginsToAdd = new List<PluginType>();
            var pluginsTorRemove = new List<PluginType>();

            foreach (Feature feature in addedItems)
            {
                if (_plugins.ContainsKey(feature.Name))
                {
                    pluginsToAdd.Add(_plugins[feature.Name]);
                }
            }

            if (!_platformManager.IsCarotidOem)
            {
                foreach (Feature feature in removedItems)
                {
                    if (_plugins.ContainsKey(feature.Name))
                    {
                        pluginsTorRemove.Add(_plugins[feature.Name]);
                    }
                }
            }

            ClientPluginContainer.SychronizePlugins(pluginsToAdd, pluginsTorRemove);
        }

        private void AfterOnLogin()
        {
            // Desktop login source only. It proceeds when the last login succeeded or the client
            // logged in offline. Local data loads first, and the page becomes visible before any
            // network work starts. Without a connection, or on an exception, HasLoadUserInfo is
            // set directly, because the network stage that would set it does not run.
            if (_platformManager.LoginSource == LoginSource.PersonalComputer)
            {
                try
                {
                    var loginManager = AppManager.Instance.GetManager<ILoginManager>();
                    var args = loginManager.LoginArgs;
                    if (null != args && (args.IsOffLine || args.LoginStatus == LoginStatus.Success))
                    {
                        Logger.WriteLineInfo("Begin MainPageViewModel OnLogin ");
                        LoadLocalDataBeforeShowMainPage();
                        _platformManager.MainDispatcher.Invoke(() => IsVisible = true);
                        if (_vCloudClientManager.IsConnected)
                        {
                            LoadDataAfterShowMainPage();
                        }
                        else
                        {
                            _platformManager.MainDispatcher.Invoke(() =>
                            {
                                HasLoadUserInfo = true;
                            });
                        }
                        Logger.WriteLineInfo("End MainPageViewModel OnLogin ");
                    }
                }
                catch (Exception ex)
                {
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        HasLoadUserInfo = true;
                    });

                    Logger.WriteLineInfo($"MainPage OnLogin ex: {ex} ");
                }
            }
        }
        /// <summary>
        /// Runs each manager's local load in sequence on the calling thread. Local data and account
        /// data come first, as in LoadDataAfterAutoLogin, and this method also loads consultation
        /// reports.
        /// </summary>
        public void LoadLocalDataBeforeShowMainPage()
        {
	        var localDataMgr = AppManager.Instance.GetManager<ILocalDataManager>();
	        localDataMgr.LoadDataBeforeShowMainPage();
    
	        _accountManager.LoadDataBeforeShowMainPage();

			var system = AppManager.Instance.GetManager<ISystemManager>();
	        system.LoadDataBeforeShowMainPage();

	        var training = AppManager.Instance.GetManager<ITrainingManager>();
	        training.LoadDataBeforeShowMainPage();

	        var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
	        contactsManager.LoadDataBeforeShowMainPage();

	        var groupManager = AppManager.Instance.GetManager<IGroupManager>();
	        groupManager.LoadDataBeforeShowMainPage();

	        var messageManager = AppManager.Instance.GetManager<IMessageManager>();
	        messageManager.LoadDataBeforeShowMainPage();

	        var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
	        reportTemplateManager.LoadDataBeforeShowMainPage();

	        var consultationMgr =AppManager.Instance.GetManager<IConsultationReportManager>();
	        consultationMgr.LoadDataBeforeShowMainPage();
        }

        /// <summary>
        /// Optionally hides the shared offline hint through the dispatcher, which happens after a
        /// reconnect. It then awaits the network stage. Android and other platforms take the same
        /// steps. Exceptions are logged because the method is async void.
        /// </summary>
        private async void LoadDataAfterShowMainPage(bool updateConnectionStatus = false, bool needCheckShowGuide = true)
        {
            try
            {
                if (_platformManager.OSType == OSType.Android)
                {
                    if (updateConnectionStatus)
                    {
                        _platformManager
                            .MainDispatcher
                            .Invoke(() =>
                            {
                                //Depends on vCloudClient
                                OfflineHint.IsVisible = false;
                            });
                        await DoLoadDataAfterShowMainPage(needCheckShowGuide);
                    }
                    else
                    {
                        await DoLoadDataAfterShowMainPage(needCheckShowGuide);
                    }
                }
                else
                {
                    if (updateConnectionStatus)
                    {
                        _platformManager
                            .MainDispatcher
                            .Invoke(() =>
                            {
                                //Depends on vCloudClient
                                OfflineHint.IsVisible = false;
                            });
                    }
                    await DoLoadDataAfterShowMainPage(needCheckShowGuide);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"LoadDataAfterShowMainPage ex: {ex} ");
            }
        }


        private async Task DoLoadDataAfterShowMainPage(bool needCheckShowGuide)
        {
            // On a thread-pool task, account data loads first. HasLoadUserInfo is then set through
            // the dispatcher, before contacts and messages load. In the all-in-one version, 1024
            // MiB or less of free space on drive C raises a warning box.
            await Task.Run(() =>
            {
                _accountManager.LoadDataAfterShowMainPage();

                //Remain in start login prcess page
                _platformManager
                    .MainDispatcher
                    .Invoke(() =>
                    {
                        HasLoadUserInfo = true;
                    });

                var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                contactsManager.LoadDataAfterShowMainPage();
      
                var messageManager = AppManager.Instance.GetManager<IMessageManager>();
	            messageManager.LoadDataAfterShowMainPage();

				if (_isAllInOnVersion)
                {
                    if (GetHardDiskFreeSpace("c") <= 1024)
                    {
                        _platformManager
                            .MainDispatcher
                            .Invoke(() => {
                                AppManager.Instance.GetManager<IUIManager>().ShowMessageBoxAsync("HardDiskNotEnough", "HardDiskForSaveIsNotEnough");                    
                            });
                    }
                }
            });
        }

        //Show guide if need
        private void CheckShowGuide()
        {
            // Starts the guide only when the guide manager asks for it, a guide view model exists
            // (created only for a PC login source), and the guide is not already showing. Finished
            // is reset before IsShowGuide is set.
            var guideManager = AppManager.Instance.GetManager<ITerminalGuideManager>();
            bool guideNeeded = guideManager.NeedShowGuide();

            if (guideNeeded)
            {
                if (GuideViewModel != null && !GuideViewModel.IsShowGuide)
                {
                    GuideViewModel.Finished = false;
                    GuideViewModel.IsShowGuide = true;
                }
            }
        }

        private void OnPluginCollectionChanged(object sender, CollectionChangedArgs<IClientPlugin> e)
        {
            // Keeps the toolbar, main menu and chat page in step with the plugin container, and
            // only on PC. Removals are handled before additions. Every UI collection change goes
            // through the main dispatcher. Tool commands are found by Description, which equals
            // the constant they were created with.
            if (_platformManager.OSType != OSType.PC)
                return;

            Logger.WriteLineInfo("OnPluginCollectionChanged begin");
            if (e.RemovedItems != null)
            {
                foreach (IClientPlugin item in e.RemovedItems)
                {
                    if (item.Type == PluginType.System)
                    {
                        _platformManager
                            .MainDispatcher
                            .Invoke(() =>
                            {
                                var command = ToolCommands.FirstOrDefault(c => c.Description == SystemSetting);
                                if (command != null)
                                {
                                    ToolCommands.Remove(command);
                                }
                            });
                    }
	                else if ( item.Type == PluginType.AfterSales || item.Type == PluginType.PatchManager)
	                {
		                // AfterSales and PatchManager share one tool command, so removing either
		                // plugin removes it.
		                _platformManager
			                .MainDispatcher
			                .Invoke(() =>
			                {   
				                var command = ToolCommands.FirstOrDefault(c => c.Description == AfterSales);
				                if (command != null)
				                {
					                ToolCommands.Remove(command);
				                }
			                });

	                }
                    else if (item.Type == PluginType.CoursesReplay)
                    {
                        _platformManager
                            .MainDispatcher
                            .Invoke(() =>
                            {
                                var command = ToolCommands.FirstOrDefault(c => c.Description == CoursesReplay);
                                if (command != null)
                                {
                                    ToolCommands.Remove(command);
                                }
                            });
                    }
                    else if (item.Type == PluginType.DiagnosisTerm)
	                {
						_platformManager
							.MainDispatcher
							.Invoke(() =>
							{   
								var command = ToolCommands.FirstOrDefault(c => c.Description == EntryEditor);
								if (command != null)
								{
									ToolCommands.Remove(command);
								}
							});
					}
					else if (item.Type == PluginType.ReportTemplate)
					{
						_platformManager
							.MainDispatcher
							.Invoke(() =>
							{   
								var command = ToolCommands.FirstOrDefault(c => c.Description == ReportTemplate);
								if (command != null)
								{
									ToolCommands.Remove(command);
								}
							});
					}
                    else if (item.Type == PluginType.Community)
                    {
                        // Removing the Community plugin clears ChatPage and raises its change
                        // notification.
                        _platformManager
                            .MainDispatcher
                            .Invoke(() =>
                            {
                                ChatPage = null;
                                OnPropertyChanged(() => ChatPage);
                            });
                    }
                    else
                    {
                        // If the plugin being removed is DataStatistics and its page is the
                        // current main content page (matched by Description), the view switches to
                        // the system settings default tab before the menu item is removed.
                        if (_uiManager.CurrentMainContentPage != null &&
                            item.Type == PluginType.DataStatistics &&
                            item.ViewModel.Description ==
                                ((IViewModel)_uiManager.CurrentMainContentPage.ViewModel).Description)
                        {
                            ShowSystemSettingPage(true);
                        }

                        _platformManager
                            .MainDispatcher
                            .Invoke(() =>
                            {
                                if (item.ViewModel is IMainMenuItemViewModel mainMenuItem)
                                {
                                    MainMenuItems.Remove(mainMenuItem);
                                }
                            });
                    }
                }
            }

            if (e.AddedItems != null)
            {
                foreach (IClientPlugin item in e.AddedItems)
                {
                    // Only a PC login source turns these plugin types into tool commands or the
                    // chat page. For other login sources, every plugin goes to the menu insertion
                    // below. On PC the My plugin gets neither a tool command nor a menu item;
                    // OnShowPersonalCenterCommand opens it instead.
                    if (_loginSource == LoginSource.PersonalComputer)
                    {
                        if (item.Type == PluginType.My)
                        {
                            continue;
                        }
	                    if (item.Type == PluginType.AfterSales || item.Type == PluginType.PatchManager)
                        {
                            _platformManager
                                .MainDispatcher
                                .Invoke(() =>
                                {
                                    // Inserted at index 0, ahead of ClearCache. It is added only
                                    // once, even when both AfterSales and PatchManager are added.
                                    if (!ToolCommands.Any(t => t.Description == AfterSales))
                                    {
                                        ToolCommands.Insert(0,
                                            new ImageCommand(AfterSales, ShowAfterSalesPage, AfterSales,
                                                null));
                                    }
                                });
                            continue;
                        }

                        // CoursesReplay adds a tool command only outside the cart system version.
                        // Either way the plugin stops here and never reaches the menu.
                        if (item.Type == PluginType.CoursesReplay)
                        {
                            if (!_clientConfigurationManager.IsCartSystemVersion)
                            {
                                _platformManager
                                    .MainDispatcher
                                    .Invoke(() =>
                                    {
                                        ToolCommands.Add(new ImageCommand(CoursesReplay, OnExecuteCoursesReplay, 
                                                CoursesReplay, null));
                                    });
                            }
                            continue;
                        }
                        // System, DiagnosisTerm and ReportTemplate each append their command to
                        // the end of ToolCommands.
                        if (item.Type == PluginType.System)
                        {
                            _platformManager
                                .MainDispatcher
                                .Invoke(() =>
                                {
                                    ToolCommands.Add(new ImageCommand(SystemSetting, OnShowSystemSettingPage,
                                        SystemSetting, null));
                                });
                            continue;
                        }
						if (item.Type == PluginType.DiagnosisTerm)
						{
							_platformManager
								.MainDispatcher
								.Invoke(() =>
								{
									ToolCommands.Add(new ImageCommand(EntryEditor, OnShowTermWindow,
										EntryEditor, null));
								});
							continue;
						}
	                    if (item.Type == PluginType.ReportTemplate)
	                    {
		                    _platformManager
			                    .MainDispatcher
			                    .Invoke(() =>
			                    {
				                    ToolCommands.Add(new ImageCommand(ReportTemplate, OpenReportTemplateView,
					                    ReportTemplate, null));
			                    });
		                    continue;
	                    }
                        if (item.Type == PluginType.Community)
                        {
                            _platformManager
                                .MainDispatcher
                                .Invoke(() =>
                                {
                                    // In the all-in-one version ChatPage stays null even when the
                                    // Community plugin is added.
                                    ChatPage = _isAllInOnVersion ? null : item.ViewModel as ChatPageViewModel;
                                    OnPropertyChanged(() => ChatPage);
                                });
                            continue;
                        }
                    }

                    // Inserts the item so that MainMenuItems stays ordered by the underlying value
                    // of PluginType. Example with existing values 2 and 5: a new 3 passes 2, fails
                    // 3>5 at i=1 and is inserted at 1, giving 2,3,5. A new 7 passes both and, at
                    // the last index, is appended. A new 5 fails 5>5 and goes before the existing
                    // 5. View models that are not main menu items are skipped.
                    var viewModel = item.ViewModel;
                    if (viewModel is IMainMenuItemViewModel mainMenuItem)
                    {
                        //Sort the IMainMenuItemViewModels
                        if (MainMenuItems.Count == 0)
                        {
                            _platformManager
                                .MainDispatcher
                                .Invoke(() => MainMenuItems.Add(mainMenuItem));
                        }
                        else
                        {
                            List<IMainMenuItemViewModel> list = MainMenuItems.ToList();
                            for(int i = 0; i < list.Count; i++)
                            {
                                if (mainMenuItem.PluginType > list[i].PluginType)
                                {
                                    if (i == list.Count - 1)
                                    {
                                        _platformManager
                                            .MainDispatcher
                                            .Invoke(() => MainMenuItems.Add(mainMenuItem));
                                        break;
                                    }
                                }
                                else
                                {
                                    _platformManager
                                        .MainDispatcher
                                        .Invoke(() => MainMenuItems.Insert(i, mainMenuItem));
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            Logger.WriteLineInfo("OnPluginCollectionChanged end");
        }

        /// <summary>
        /// Returns free space in whole MiB for the named drive. "c" becomes "c:\" and is compared
        /// with each drive's Name, both upper-cased. Example: 1,610,612,736 free bytes gives 1536,
        /// which is above the 1024 warning threshold. When no drive matches, the result is 0.
        /// </summary>
        private long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            long totalFreeSpace = 0;
            str_HardDiskName = str_HardDiskName + ":\\";
            var drives = DriveInfo.GetDrives();
            foreach (var drive in drives)
            {
                if (drive.Name.ToUpper() == str_HardDiskName.ToUpper())
                {
                    totalFreeSpace = drive.TotalFreeSpace / (1024 * 1024);
                }
            }

            return totalFreeSpace;
        }


        /// <summary>
        /// View model behind the static OfflineHint. It starts hidden and logs the new IsVisible
        /// value whenever the base class calls OnIsVisible.
        /// </summary>
        public class OfflineHintViewModel : ViewModel
        {
            public OfflineHintViewModel()
            {
                IsVisible = false;
            }

            protected override void OnIsVisible()
            {
                Logger.WriteLineInfo($"OfflineHint IsVisible changed - {IsVisible}");
            }
        }
    }
}
