/*
 * Runs the main window of the client. At startup it shows the login page, then loads manager data
 * in stages after automatic, manual or local-server login. It turns the account's feature names
 * into plugin types through the _plugins table and hands them to
 * ClientPluginContainer.SychronizePlugins, whose PluginCollectionChanged event comes back into
 * OnPluginCollectionChanged. That handler places each plugin in the sorted main menu, in the tool
 * command bar, or in the chat or front page slot. Incoming chat, meeting, consultation and hint
 * events are turned into pages through IUIManager, and UI-bound work is marshalled through the
 * platform's MainDispatcher. DoDispose detaches the handlers it lists and disposes the child view
 * models.
 */
using Alsaren.vCloud.Common.Client.Common.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Client.ViewModels;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.VBoxNetWork;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.Plugins;
using Alsaren.vCloud.Common.Client.Plugins.BasicDataManagement.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Guide.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Statistics.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.System.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.System.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.RemoteDiagnosis.ViewModels;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Protocol.Messages.Admin;
using Alsaren.vCloud.Protocol.Messages.Client.LiveTalking;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;

namespace Alsaren.vCloud.Common.Client.Common.ViewModels
{
    /// <summary>
    ///     view model of Main page
    /// </summary>
    public class MainPageViewModel : ModalPageViewModel
    {
        /// <summary>
        /// Each of these keys is used as both the name and the Description of an ImageCommand.
        /// OnPluginCollectionChanged looks commands up by Description to avoid duplicates and to
        /// remove them, so renaming a key changes both the button and that lookup.
        /// </summary>
        private const string SystemSetting = "SystemSetting";
        private const string AfterSales = "AfterSales";
        private const string AgentManagement = "AgentManagement";
        private const string EntryEditor = "EntryEditor";
        private const string ReportTemplate = "ReportTemplate";
        private const string CoursesReplay = "CoursesReplay";
        private const string CloudDisk = "CloudDisk";

        /// <summary>
        /// Manager references are resolved once in the constructor from AppManager.Instance.
        /// Several methods below resolve the same managers again through GetManager instead of
        /// using these fields.
        /// </summary>
        private readonly IPlatformManager _platformManager;
        private readonly IUIManager _uiManager;
        private readonly IvCloudClientManager _vCloudClientManager;
        private readonly ILocalDataManager _localDataManager;
        private readonly IMessageManager _messageManager;
        private readonly IAccountManager _accountManager;
        private readonly IChatLiveManager _chaLiveManager;
        private readonly IMeetingLiveManager _meetingLiveManager;
        /// <summary>
        /// Holds the constructor argument, which can differ from _platformManager.LoginSource.
        /// OnPluginCollectionChanged tests this value, not the platform manager's, to decide
        /// whether vCloud-specific slots and tool commands apply.
        /// </summary>
        private readonly LoginSource _loginSource;
        /// <summary>
        /// Maps feature names, as the account manager reports them, to plugin types. The default
        /// Dictionary comparer is case-sensitive, so a feature only maps when its Name matches a
        /// key exactly, even though some checks elsewhere lowercase names first.
        /// </summary>
        private readonly Dictionary<string, PluginType> _plugins;
        private string _userName;
        private byte[] _accountHeadIconSource;
        /// <summary>
        /// Static, so every MainPageViewModel instance shares one offline banner. It is created
        /// lazily by the OfflineHint property.
        /// </summary>
        private static OfflineHintViewModel _offlineHint;
        /// <summary>
        /// Created on first use by OnExecuteOpenDeviceManagement and reused afterwards, so the
        /// device management view model keeps its state between openings; the same applies to
        /// _userManagementPlugin.
        /// </summary>
        private DeviceManagementPlugin _deviceManagementPlugin;
        private UserManagementPlugin _userManagementPlugin;
        /// <summary>
        /// Set to true on the UI thread once the post-login account load has run. It is also set
        /// when that load cannot run because the client is offline or AfterOnLogin threw.
        /// </summary>
        private bool _hasLoadUserInfo;
        private bool _isAllInOnVersion;
        /// <summary>
        /// Byte limits passed to AutoClearVCloudFolder after the PC post-login load. 5 * 1024 *
        /// 1024 evaluates in int to 5,242,880, and the final 1024L widens it to long, giving
        /// 5,368,709,120. The line below gives 4 * 1024^3 = 4,294,967,296.
        /// </summary>
        private const long CacheFileUpperBound = 5 * 1024 * 1024 * 1024L;
        private const long CacheFileClearLowerBound = 4L * 1024 * 1024 * 1024;
        /// <summary>
        /// Set before the detection assistant work starts, so the VBox search and the detection
        /// assistant page run at most once per instance, even when relogins repeat the post-show
        /// load.
        /// </summary>
        private bool _detectionAssistantHasShowed;
        /// <summary>
        /// Copied from the constructor argument. The update check at construction is skipped when
        /// this is true, while _accountManager_AccountHospitalUpdated1 reads the configuration
        /// manager's own IsSingleLogin instead.
        /// </summary>
        private bool _isSingleLogin;
        private IClientConfigurationManager _clientConfigurationManager;
        /// <summary>
        /// Created by the private ShowLoginPage overload and shown later by OnLocalServerStarted,
        /// so the same instance serves both the direct and the deferred all-in-one login paths.
        /// </summary>
        private LoginPageViewModel _loginViewModel;
        private readonly IRemoteDiagnosisManager _remoteDiagnosisManager;

        /// <summary>
        ///     command to show personal center
        /// </summary>
        public ICommand ShowPersonalCenterCommand { get; }

        /// <summary>
        /// The account head icon source.
        /// </summary>
        public Byte[] AccountHeadIconSource
        {
            get { return _accountHeadIconSource; }

            private set
            {
                _accountHeadIconSource = value;
                // Raises the change notification on every set, even when the same bytes are
                // assigned again.
                OnPropertyChanged(() => AccountHeadIconSource);
            }
        }

        public bool HasLoadUserInfo
        {
            get { return _hasLoadUserInfo; }
            set
            {
                // The guard keeps repeated true assignments, which come from AfterOnLogin,
                // DoLoadDataAfterShowMainPage and the exception path, from raising PropertyChanged
                // more than once.
                if (_hasLoadUserInfo != value)
                {
                    _hasLoadUserInfo = value;
                    OnPropertyChanged(() => HasLoadUserInfo);
                }
            }
        }

        /// <summary>
        ///     chat page view model
        /// </summary>
        public ChatPageViewModel ChatPage { get; private set; }

        /// <summary>
        ///     front page view model
        /// </summary>
        public vCloud.Common.Client.Plugins.FrontPage.ViewModels.FrontPageViewModel FrontPage { get; private set; }

        /// <summary>
        ///     name of user
        /// </summary>
        public string UserName
        {
            get { return _userName; }

            private set
            {
                _userName = value;
                OnPropertyChanged(() => UserName);
            }
        }

        /// <summary>
        ///     menu items in main page
        /// </summary>
        public ObservableCollection<IMainMenuItemViewModel> MainMenuItems { get; }

        /// <summary>
        ///     tool command
        /// </summary>
        public ObservableCollection<ImageCommand> ToolCommands { get; private set; }

        /// <summary>
        ///     OfflineHint
        /// </summary>
        public static OfflineHintViewModel OfflineHint => _offlineHint ?? (_offlineHint = new OfflineHintViewModel());

        /// <summary>
        ///     TerminalGuideViewModel
        /// </summary>
        public TerminalGuideViewModel GuideViewModel { get; }

        /// <summary>
        ///     BasicBackgroudSettingCommands
        /// </summary>
        public ObservableCollection<ImageCommand> BasicBackgroudSettingCommands { get; private set; }

        /// <summary>
        ///     检查是否有访问后台管理的权限
        /// </summary>
        public bool HasAccessToBackGroudManagement => HasDataManagementAccess();

        private readonly ManualResetEvent
            _event = new ManualResetEvent(false);

        /// <summary>
        /// The constructor builds the fixed tool and background-setting commands and fills _plugins
        /// according to login source and build variant. It then subscribes to manager events,
        /// starts the login page, and replays the container's current plugins so the UI also
        /// reflects plugins registered before this subscription. Note that the first vCloud block
        /// reads _platformManager.LoginSource, while the later one reads the loginSource argument.
        /// </summary>
        public MainPageViewModel(LoginSource loginSource = LoginSource.Carotid, string[] startArgs = null,
            bool isSingleLogin = false)
        {
            Logger.WriteLineInfo("MainPageViewModel construct begin");
            _isSingleLogin = isSingleLogin;
            // ClearCache is the only tool command present from the start. Other tool commands are
            // added and removed as plugins come and go.
            ToolCommands = new ObservableCollection<ImageCommand>
            {
                new ImageCommand("ClearCache", OnExecuteClearCache, "ClearCache")
            };
            BasicBackgroudSettingCommands = new ObservableCollection<ImageCommand>
            {
                new ImageCommand("DeviceManagement", OnExecuteOpenDeviceManagement, "DeviceManagement"),
                new ImageCommand("UserManagement", OnExecuteOpenUserManagement, "UserManagement")
            };
            // The main page starts hidden; login paths set IsVisible to true on the dispatcher
            // once the login or privacy page has been shown.
            IsVisible = false;
            MainMenuItems = new ObservableCollection<IMainMenuItemViewModel>();
            _clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            _isAllInOnVersion = _clientConfigurationManager.IsAllInOneVersion;
            // Base feature-to-plugin table for all login sources. The blocks below extend it, or
            // replace it entirely for Carotid OEM and all-in-one builds.
            _plugins = new Dictionary<string, PluginType>
            {
                {"HomePage", PluginType.FrontPage},
                {"Community", PluginType.Community},
                {"Remedical", PluginType.Remedical},
                {"Live", PluginType.Live},
                {"WorkOrderStystem", PluginType.WorkOrderStystem},
                {"DiagnosisTerm", PluginType.DiagnosisTerm},
                {"Training", PluginType.Training}
            };
            _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            // Dictionary.Add throws ArgumentException on a duplicate key, so the keys added here
            // and in the block at 259 must stay distinct from each other and from the base table.
            if (_platformManager.LoginSource == LoginSource.vCloud)
            {
                _plugins.Add(ReportTemplate, PluginType.ReportTemplate);
                _plugins.Add("DataStatistics", PluginType.DataStatistics);
                _plugins.Add("AIDiagnosis", PluginType.AIDiagnosis);
                _plugins.Add("AgentExamination", PluginType.AgentExamination);
                _plugins.Add("ShareBestCase", PluginType.ShareBestCase);
                _plugins.Add("ApplicationFeedback", PluginType.ApplicationFeedback);
            }
            _loginSource = loginSource;

            _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
            _messageManager = AppManager.Instance.GetManager<IMessageManager>();
            _localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();

            _accountManager = AppManager.Instance.GetManager<IAccountManager>();
            var guideManager = AppManager.Instance.GetManager<ITerminalGuideManager>();
            _accountManager.AccountDetailUpdated += OnAccountDetailUpdated;
            _accountManager.AccountHospitalUpdated += _accountManager_AccountHospitalUpdated1;
            _accountManager.FeatureCollectionChanged += OnFeatureCollectionChanged;

            _chaLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
            _chaLiveManager.Recipient.ChatRequestArrived += OnChatRequestArrived;

            _meetingLiveManager = AppManager.Instance.GetManager<IMeetingLiveManager>();
            _meetingLiveManager.MeetingRecipient.StartMeetingNotificationArrived += OnStartMeetingNotificationArrived;

            ClientPluginContainer.PluginCollectionChanged += OnPluginCollectionChanged;
            _uiManager = AppManager.Instance.GetManager<IUIManager>();

            // The private ShowLoginPage overload is async void. It runs synchronously up to its
            // first await and then returns here, so the subscriptions and table changes that
            // follow may complete before its AfterOnLogin step runs.
            ShowLoginPage(startArgs);
            _accountManager.OnLoginSuccessfuled += OnLoginSuccessfuled;
            _vCloudClientManager.AccountRelogining += OnConnectionOffLine;
            _vCloudClientManager.AccountRelogin += OnAccountRelogin;
            _vCloudClientManager.Account.CustomizedHintMessageArrived += OnCustomizedHintMessageArrived;
            // Both conditions are needed: the update check starts here only for non-single-login
            // vCloud starts. The public ShowLoginPage and LoadData start it on their own paths.
            if (_platformManager.LoginSource == LoginSource.vCloud&& !isSingleLogin)
            {
                _vCloudClientManager.Upgrader.StartCheckNewVersion(false);
            }

            // Replays the container's current plugins as an all-added change, with no removals, so
            // existing plugins get menu items or tool commands just as later additions do.
            OnPluginCollectionChanged(null,
                new CollectionChangedArgs<IClientPlugin>(null, ClientPluginContainer.AvailablePlugins));
            ShowPersonalCenterCommand = new RelayCommand(OnShowPersonalCenterCommand);

            // All-in-one builds copy the server address from the client-server config into the
            // client configuration before any login happens.
            if (_clientConfigurationManager.IsAllInOneVersion)
            {
                var clientServerConfigManager = AppManager.Instance.GetManager<IClientServerConfigManager>();
                _clientConfigurationManager.SetSeverAddress(clientServerConfigManager.ServerAddress);
            }

            // This block tests the argument, not the platform manager. GuideViewModel is assigned
            // only here, so it stays null for other login sources.
            if (loginSource == LoginSource.vCloud)
            {
                _plugins.Add("Service", PluginType.PatchManager);
                _plugins.Add("SalesAgent", PluginType.AfterSales);
                _plugins.Add(CoursesReplay, PluginType.CoursesReplay);
                _plugins.Add("Teaching", PluginType.Teaching);
                _plugins.Add("RemoteDiagnosis", PluginType.RemoteDiagnosis);
                GuideViewModel = new TerminalGuideViewModel(guideManager.GuideConfig);
            }

            // Clear drops every entry added above. If a build is both Carotid OEM and all-in-one,
            // the all-in-one block below runs last, and its three entries are what remain.
            if (_platformManager.IsCarotidOem)
            {
                _plugins.Clear();
                _plugins.Add("Remedical", PluginType.Remedical);
            }

            if (_isAllInOnVersion)
            {
                _plugins.Clear();
                _plugins.Add(ReportTemplate, PluginType.ReportTemplate);
                _plugins.Add("DiagnosisTerm", PluginType.DiagnosisTerm);
                _plugins.Add("Remedical", PluginType.Remedical);
            }

            _remoteDiagnosisManager =
                AppManager.Instance.GetManager<IRemoteDiagnosisManager>();
            _remoteDiagnosisManager.StartConsultation += OnStartConsultation;
            Logger.WriteLineInfo("MainPageViewModel construct end");
        }

        /// <summary>
        /// Runs on hospital updates only in single-login mode. If the account has a feature whose
        /// lowercased name is "remotediagnosis" and the table has a RemoteDiagnosis entry (the
        /// vCloud argument case), it asks the container to add that plugin and then clicks its view
        /// model to open the page.
        /// </summary>
        private void _accountManager_AccountHospitalUpdated1(object sender, EventArgs e)
        {
            if (!_clientConfigurationManager.IsSingleLogin)
            {
                return;
            }

            var isHasRemoteDiagnosisFeature = _accountManager.Features.Any(x =>

                x.Name.ToLower() == "remotediagnosis");

            if (isHasRemoteDiagnosisFeature && _plugins.ContainsKey("RemoteDiagnosis"))
            {
                var pluginsToAdd = new List<PluginType>();
                var pluginsToRemove = new List<PluginType>();
                pluginsToAdd.Add(_plugins["RemoteDiagnosis"]);
                // The empty removal list makes this call add-only.
                ClientPluginContainer.SychronizePlugins(pluginsToAdd, pluginsToRemove);


                Logger.WriteLineInfo("try show RemoteDiagnosisPage when OnAccountDetailUpdated");
                // The plugin is looked up again after synchronising. If the container has not
                // produced it, the method logs and returns without opening anything.
                var remoteDiagnosisPlugin = ClientPluginContainer.AvailablePlugins.FirstOrDefault(x =>
                    x.Type == PluginType.RemoteDiagnosis);

                if (remoteDiagnosisPlugin == null)
                {
                    Logger.WriteLineInfo("start show RemoteDiagnosisPage fail, remoteDiagnosisPlugin is null");
                    return;
                }


                var remoteDiagnosisPageViewModel = remoteDiagnosisPlugin?.ViewModel as RemoteDiagnosisPageViewModel;
                if (remoteDiagnosisPageViewModel != null)
                {
                    remoteDiagnosisPageViewModel.ClickCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Login-success handler. Only PC clients query the CRM permission, and the application
        /// feedback view model is added only when that query returns true.
        /// </summary>
        private async void OnLoginSuccessfuled()
        {
            var isShowApplyFeedback =
                _platformManager.OSType == OSType.PC;
            if (isShowApplyFeedback)
            {
                isShowApplyFeedback = await VerifyCRMPermissions();
            }

            if (isShowApplyFeedback)
            {
                ClientPluginContainer.AddApplicationFeedbackViewModel();
            }
        }


        /// <summary>
        /// Builds the JSON-RPC 2.0 request text by hand. JsonConvert.ToString quotes and escapes
        /// the account name, so a name such as A"B becomes "A\"B" and the request stays valid JSON;
        /// a null name is sent as "".
        /// </summary>
        private async Task<bool> VerifyCRMPermissions()
        {
            var request =
                "{\"jsonrpc\":\"2.0\",\"id\":6,\"method\":\"CheckIfOuterUserHasRegisterWithPlatform\",\"params\":[" +
                JsonConvert.ToString(_accountManager.CurrentAccountDetail.Name ?? string.Empty) + ",\"0003\",\"pc\"]}";

            return await AppManager.Instance.GetManager<IFrontPageManager>().VerifyCRMPermissions(request);
        }

        /// <summary>
        /// Opens the remote diagnosis page when a consultation starts. It finds the RemoteDiagnosis
        /// menu item, hides the chat and contacts tabs, then clicks the item. If no such menu item
        /// exists, nothing happens. Exceptions are logged and not rethrown because this is an event
        /// handler.
        /// </summary>
        private void OnStartConsultation(object sender, string e)
        {
            try
            {
                var targetMenuItem = MainMenuItems?.FirstOrDefault(x => x.PluginType == PluginType.RemoteDiagnosis);
                if (targetMenuItem != null)
                {
                    if (ChatPage != null)
                    {
                        if (ChatPage.ChatTab != null)
                        {
                            ChatPage.ChatTab.IsVisible = false;
                        }
                        if (ChatPage.ContactsTab != null)
                        {
                            ChatPage.ContactsTab.IsVisible = false;
                        }
                    }
                    targetMenuItem.ClickCommand.Execute(null);
                }
            }
            catch (Exception exception)
            {
                Logger.WriteLineError($"MainPageViewModel OnStartConsultation error:{exception}");
            }
        }

        /// <summary>
        /// Toast hints go to ShowHintMessage and message-box hints to a modal "Warning" box, both
        /// on the UI dispatcher. Any other ClientTipTypes value is ignored.
        /// </summary>
        private void OnCustomizedHintMessageArrived(object sender, CustomizeHintInfo e)
        {
            if (e.ClientTipTypes == ClientTipTypes.ToastMessage)
            {
                _platformManager.MainDispatcher.Invoke(() => { _uiManager.ShowHintMessage(e.HintMessage); });
            }
            else if (e.ClientTipTypes == ClientTipTypes.MessageBox)
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    _uiManager.ShowMessageBox("Warning", e.HintMessage);
                });
            }
        }

        /// <summary>
        /// On PC and iOS, device permissions are requested on a worker task before the incoming
        /// chat page appears. Speech needs audio. Video needs the camera first and asks for audio
        /// only when the camera was granted. Any other mode leaves the flag false, so the chat is
        /// rejected. Other operating systems show the page without prompting.
        /// </summary>
        private void OnChatRequestArrived(object sender, ChatInitiatorInfo e)
        {
            Logger.WriteLineInfo("To display chat living Page");
            var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
            if (platformManager.OSType == OSType.PC || platformManager.OSType == OSType.IOS)
            {
                bool isHavePermissions = false;
                // isHavePermissions is a captured local. The first task writes it and the
                // ContinueWith continuation reads it, and the continuation starts only after that
                // task has finished.
                Task.Run(async () =>
                {
                    switch (e.Mode)
                    {
                        case LiveTalkingMode.Speech:
                            isHavePermissions = await platformManager.PermissionsHelper.RequestPermissionsRecordAudio();
                            break;
                        case LiveTalkingMode.Video:
                            isHavePermissions = await platformManager.PermissionsHelper.RequestPermissionsCamera();
                            if (isHavePermissions)
                            {
                                isHavePermissions = await platformManager.PermissionsHelper.RequestPermissionsRecordAudio();
                            }

                            break;
                    }

                    // A denied permission rejects the chat by room id, so the caller is told and
                    // no recipient page is shown.
                    if (!isHavePermissions)
                    {
                        var chaLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
                        chaLiveManager.Recipient.RejectChat(e.RoomId);
                    }
                }).ContinueWith((f) =>
                {
                    if (isHavePermissions)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var pageViewModel = new ChatRecipientPageViewModel(e);
                            // OnChatAccepted hides the contacts and chat tabs once the user
                            // accepts the call from this page.
                            _chaLiveManager.Recipient.ChatAccepted += OnChatAccepted;
                            _uiManager.ShowPageAsync<IChatRecipientPageViewModel>(pageViewModel, false, false, null,
                                false);
                        });
                    }
                });
            }
            else
            {
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    var pageViewModel = new ChatRecipientPageViewModel(e);
                    _chaLiveManager.Recipient.ChatAccepted += OnChatAccepted;
                    _uiManager.ShowPageAsync<IChatRecipientPageViewModel>(pageViewModel, false, false, null, false);
                });
            }
        }

        /// <summary>
        /// Shows the meeting recipient page on the UI thread. For instant calls the meeting is
        /// accepted directly through AcceptCommand and no page is shown.
        /// </summary>
        private void OnStartMeetingNotificationArrived(object sender, ConsultationInfo e)
        {
            Logger.WriteLineInfo($"MainPageViewModel OnStartMeetingNotificationArrived");
            var clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            _platformManager.MainDispatcher.Invoke(() =>
            {
                var pageViewModel = new MeetingRecipientPageViewModel(e);
                if (e.IsInstantCall)
                {
                    pageViewModel.AcceptCommand?.Execute(null);
                    return;
                }

                _uiManager.ShowPageAsync<IMeetingRecipientPageViewModel>(pageViewModel, false, true, null, false);
            });
        }

        /// <summary>
        /// Once a chat is accepted, both side tabs of the chat page are hidden. This runs only when
        /// the chat slot is filled.
        /// </summary>
        private void OnChatAccepted(object sender, CurrentChatInfo e)
        {
            if (ChatPage != null)
            {
                ChatPage.ContactsTab.IsVisible = false;
                ChatPage.ChatTab.IsVisible = false;
            }
        }

        /// <summary>
        /// 显示隐私政策同意页
        /// </summary>
        public void ShowPrivacyAgreePage()
        {
            // Only PC, Android and iOS clients show this page. Other OSType values return without
            // doing anything. The same gate guards ShowLoginPage, LoadData and
            // LoadDataAfterManualLogin.
            if (_platformManager.OSType != OSType.PC && _platformManager.OSType != OSType.Android && _platformManager.OSType != OSType.IOS)
            {
                return;
            }

            try
            {
                var privacyAgreeViewModel = new PrivacyPolicyAgreePageViewModel();

                _platformManager.MainDispatcher.Invoke(async () =>
                {
                    // Shown over the main page (this UI manager has no modal flag: the page under it is kept).
                    await _uiManager.ShowPageAsync<IPrivacyPolicyAgreePageViewModel>(privacyAgreeViewModel, false,
                        needDisposeLastPage: false);
                    // Runs after the awaited page display inside the dispatcher lambda, so the
                    // main page becomes visible only once the privacy page has been requested.
                    IsVisible = true;
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ShowPrivacyAgreePage ex:{ex}");
            }
        }


        /// <summary>
        ///     show login page
        /// </summary>
        public void ShowLoginPage()
        {
            if (_platformManager.OSType != OSType.PC && _platformManager.OSType != OSType.Android && _platformManager.OSType != OSType.IOS)
            {
                return;
            }

            try
            {
                _vCloudClientManager.Upgrader.StartCheckNewVersion(false);
                var loginViewModel = new LoginPageViewModel(null)
                {
                    IsAutoLogin = true
                };
                _platformManager.MainDispatcher.Invoke(async () =>
                {
                    await _uiManager.ShowPageAsync<ILoginPageViewModel>(loginViewModel, true, true, null, false);
                    IsVisible = true;
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ShowLoginPage ex:{ex}");
            }
        }

        /// <summary>
        /// Auto-login entry. DoModalAction runs LoadDataAfterAutoLogin under the "LoadingFeature"
        /// key and then runs the completion lambda, which calls the caller's continuation before
        /// the update check.
        /// </summary>
        public void LoadData(AccountProfile lastLoginProfile, Action contiueAction)
        {
            if (_platformManager.OSType != OSType.PC && _platformManager.OSType != OSType.Android && _platformManager.OSType != OSType.IOS)
            {
                return;
            }

            try
            {
                _platformManager.MainDispatcher.DoModalAction(() => { LoadDataAfterAutoLogin(lastLoginProfile); },
                    "LoadingFeature", () =>
                    {
                        contiueAction();
                        _vCloudClientManager.Upgrader.StartCheckNewVersion(false);
                    });
                // The visibility change is issued straight after DoModalAction is started. It does
                // not wait for the completion lambda.
                _platformManager.MainDispatcher.Invoke(() => { IsVisible = true; });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"LoadData ex:{ex}");
            }
        }


        /// <summary>
        /// Reads the configuration flag on every call, so HasAccessToBackGroudManagement reflects
        /// the current permission, but no change notification is raised for it.
        /// </summary>
        private bool HasDataManagementAccess()
        {
            var clientConfigarationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();

            return clientConfigarationManager.HasServerManagementPermission;
        }

        /// <summary>
        /// Shows the device management page first and then calls LoadAllDataInfo, so the page opens
        /// before its data is filled in. Failures, including a view model of another type, are
        /// logged rather than thrown.
        /// </summary>
        private async void OnExecuteOpenDeviceManagement(object obj)
        {
            try
            {
                if (_deviceManagementPlugin == null)
                {
                    _deviceManagementPlugin = new DeviceManagementPlugin();
                }

                var viewModel = _deviceManagementPlugin.ViewModel;
                if (viewModel is DeviceManagementViewModel deviceManagementViewModel)
                {
                    await _uiManager.ShowPageAsync<IDeviceManagementViewModel>(deviceManagementViewModel, true, true);
                    deviceManagementViewModel.LoadAllDataInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show device management window ex :{ex}");
            }
        }

        /// <summary>
        /// Follows the same pattern as device management: the plugin is created once, the page is
        /// shown, and then the data is loaded.
        /// </summary>
        private async void OnExecuteOpenUserManagement(object obj)
        {
            try
            {
                if (_userManagementPlugin == null)
                {
                    _userManagementPlugin = new UserManagementPlugin();
                }

                var viewModel = _userManagementPlugin.ViewModel;
                if (viewModel is UserManagementViewModel userManagementViewModel)
                {
                    await _uiManager.ShowPageAsync<IUserManagementViewModel>(userManagementViewModel, true, true);
                    userManagementViewModel.LoadAllDataInfo();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show user management window ex :{ex}");
            }
        }

        /// <summary>
        /// 自动登录成功后加载数据
        /// </summary>
        private void LoadDataAfterAutoLogin(AccountProfile lastLoginProfile)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            localDataManager.LoadDataBeforeShowMainPage();
            _accountManager.LoadDataBeforeShowMainPage();
            var loginManager = AppManager.Instance.GetManager<ILoginManager>();
            // AccountLogin is called synchronously before the worker task starts, so the LoginArgs
            // check inside the task reads the result of this call.
            loginManager.AccountLogin((int)LoginType.UserNameAndPassword, lastLoginProfile.AccountName,
                lastLoginProfile.AccountPassord, _platformManager.LoginSource, true);
            Task.Run(() =>
            {
                var frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
                frontPageManager.LoadDataBeforeShowMainPage();
                var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                systemManager.LoadDataBeforeShowMainPage();
                var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
                trainingManager.LoadDataBeforeShowMainPage();
                var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                contactsManager.LoadDataBeforeShowMainPage();
                var groupManager = AppManager.Instance.GetManager<IGroupManager>();
                groupManager.LoadDataBeforeShowMainPage();
                var messageManager = AppManager.Instance.GetManager<IMessageManager>();
                messageManager.LoadDataBeforeShowMainPage();
                var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
                reportTemplateManager.LoadDataBeforeShowMainPage();
                if ((loginManager.LoginArgs != null &&
                     loginManager.LoginArgs.LoginStatus == LoginStatus.Success) &&
                    _vCloudClientManager.IsConnected)
                {
                    LoadDataAfterShowMainPage();
                }
            });
        }

        /// <summary>
        /// 手动登录成功后加载数据
        /// </summary>
        /// <param name="contiueAction"></param>
        public void LoadDataAfterManualLogin(Action contiueAction)
        {
            if (_platformManager.OSType != OSType.PC && _platformManager.OSType != OSType.Android && _platformManager.OSType != OSType.IOS)
            {
                return;
            }

            _platformManager.MainDispatcher.DoModalAction(() =>
            {
                LoadLocalDataBeforeShowMainPage();
                if (_vCloudClientManager.IsConnected)
                {
                    _accountManager.LoadDataAfterShowMainPage();
                    if (_accountManager.CurrentAccountDetail != null)
                    {
                        Task.Run(() =>
                        {
                            AppManager.Instance.GetManager<IReportTemplateManager>().LoadDataAfterShowMainPage();
                            var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                            contactsManager.LoadDataAfterShowMainPage();
                            _messageManager.LoadDataAfterShowMainPage();
                            var frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
                            frontPageManager.LoadDataAfterShowMainPage();
                        });
                    }
                    else
                    {
                        var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                        contactsManager.LoadDataAfterShowMainPage();
                        _messageManager.LoadDataAfterShowMainPage();
                        var frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
                        frontPageManager.LoadDataAfterShowMainPage();
                    }
                }
            }, "LoadingFeature", contiueAction);
        }

        /// <summary>
        /// Launches the external report template designer. The executable is looked for in the
        /// parent directory of DefaultReportTemplateFolder, so a folder of C:\App\Templates gives
        /// C:\App\ReportTemplateDesigner.exe. Nothing happens if that directory is empty, a
        /// ReportTemplateDesigner process is already running, or the file is missing.
        /// </summary>
        private void OpenReportTemplateView(object obj)
        {
            var userReportTemplateFolder = Path.Combine(_platformManager.AccountIdFolder, "ReportTemplates");
            var templateReportDesignerPath = Path.GetDirectoryName(_platformManager.DefaultReportTemplateFolder);
            if (string.IsNullOrEmpty(templateReportDesignerPath)) return;
            if (Process.GetProcessesByName("ReportTemplateDesigner").Any()) return;
            var templateDesignerPath = Path.Combine(templateReportDesignerPath, "ReportTemplateDesigner.exe");
            if (File.Exists(templateDesignerPath))
            {
                Task.Run(async () =>
                {
                    var p = new Process();
                    p.StartInfo.FileName = templateDesignerPath;
                    // Arguments are one semicolon-joined string: the user's template folder, the
                    // current language, the literal vCloud.Windows, the designer directory, and
                    // then CartSystemVersion or OtherVersions.
                    p.StartInfo.Arguments = userReportTemplateFolder + ";" + TranslateHelper.CurrentLanguage +
                                            ";vCloud.Windows" + ";" + templateReportDesignerPath;
                    var clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
                    p.StartInfo.Arguments +=
                        clientConfigurationManager.IsCartSystemVersion
                            ? ";CartSystemVersion"
                            : ";OtherVersions";
                    // After a successful start, the main window handle is polled every 300 ms
                    // until it is non-zero, then passed to ShowSecondScreen.
                    if (p.Start())
                    {
                        while (p.MainWindowHandle == IntPtr.Zero) await Task.Delay(300);
                        var designerWindowHandle = p.MainWindowHandle;
                        ShowSecondScreen?.Invoke(this, designerWindowHandle);
                    }
                });
            }
        }

        /// <summary>
        /// Public delegate field rather than an event, raised from the worker task in
        /// OpenReportTemplateView. Subscribers therefore run on that worker thread and receive the
        /// designer's window handle.
        /// </summary>
        public EventHandler<IntPtr> ShowSecondScreen;

        private async void OnChatLiveStarted(object sender, string chatTableId)
        {
            try
            {
                if (string.IsNullOrEmpty(chatTableId))
                {
                    return;
                }

                var table = await _messageManager.CreateChatTableAsync(chatTableId);
                if (table == null)
                {
                    Logger.WriteLineError("Chat table " + chatTableId + " is not existed");
                    return;
                }

                table.TableMembers =
                    _localDataManager.GetMany<LocalTableMember>(m => m.TableId == chatTableId);

                await ChatTablePageCreator.ShowChatTablePage(table);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OnChatLiveStarted error:{e}");
            }
        }

        /// <summary>
        /// The courses replay tool command delegates entirely to the client manager's
        /// RunVideoManagement.
        /// </summary>
        private void OnExecuteCoursesReplay(object o1)
        {
            _vCloudClientManager.RunVideoManagement();
        }

        /// <summary>
        /// Builds the cache-clearing confirmation text. The translated "DeleteLocalCache" template
        /// receives a suffix naming the caches the installed plugins use. If the user answers Yes,
        /// ClearCacheHelper runs and a success hint is shown.
        /// </summary>
        private void OnExecuteClearCache(object o1)
        {
            var messageText = TranslateHelper.Translate("DeleteLocalCache");
            string messageTextSuffix = string.Empty;

            if (ClientPluginContainer.AvailablePlugins.Any(x => x.Type == PluginType.Community))
            {
                messageTextSuffix = TranslateHelper.Translate("LocalChatMessage");
            }

            if (ClientPluginContainer.AvailablePlugins.Any(x => x.Type == PluginType.Remedical))
            {
                // Adds a comma only when the Community text is already present. With both plugins
                // the suffix reads "(chat,remedical)", with only Remedical "(remedical)", and with
                // neither the placeholder receives an empty string.
                messageTextSuffix = string.IsNullOrEmpty(messageTextSuffix) ? messageTextSuffix : $"{messageTextSuffix},";
                // The Remedical text depends on the build: Carotid OEM builds name the ultrasound
                // cache, others the remedical cache.
                messageTextSuffix += _platformManager.IsCarotidOem
                    ? $"{TranslateHelper.Translate("UltrasoundCahche")}"
                    : $"{TranslateHelper.Translate("RemedicalCahche")}";
            }

            if (!string.IsNullOrEmpty(messageTextSuffix))
            {
                messageTextSuffix = $"({messageTextSuffix})";
            }

            // string.Format puts the suffix into placeholder {0}. A translation that used a higher
            // placeholder index would make Format throw FormatException, which nothing in this
            // method catches.
            var messageBoxResult = _uiManager.ShowMessageBox("Warning", string.Format(messageText, messageTextSuffix),
                MessageBoxButtonEnum.YesNo);
            if (messageBoxResult == MessageBoxResult.Yes)
            {
                ClearCacheHelper.ClearCache();
                _uiManager.ShowHintMessage("ClearCacheSuccess");
            }
        }

        private void OnShowSystemSettingPage(object o)
        {
            ShowSystemSettingPage();
        }

        /// <summary>
        /// Opens settings through the System plugin's view model. The selected tab is set before
        /// the page is shown, with isDefaultPage choosing the default tab. The display is
        /// dispatched to the UI thread. If there is no System plugin, nothing happens.
        /// </summary>
        public void ShowSystemSettingPage(bool isDefaultPage=false)
        {
            try
            {
                var systemViewModel =
                    ClientPluginContainer.AvailablePlugins.FirstOrDefault(x => x.Type == PluginType.System)
                        ?.ViewModel;
                if (systemViewModel is SystemSettingViewModel systemSettingViewModel)
                {
                    systemSettingViewModel.SetSelectedTabItem(isDefaultPage);
                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        _uiManager.ShowPageAsync<ISystemSettingPageViewModel>(systemSettingViewModel, true);
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show system setting page ex :{ex}");
            }
        }

        /// <summary>
        ///      打开首页
        /// </summary>
        public async void ShowHomePage(bool isDefaultPage = false)
        {
            try
            {
                var fontPageViewModel =
                    ClientPluginContainer.AvailablePlugins.FirstOrDefault(x =>
                        x.Type == PluginType.FrontPage)?.ViewModel as FrontPageViewModel;

                if (fontPageViewModel != null)
                {
                    fontPageViewModel.ClickCommand.Execute(null);
                    return;
                }

                var systemViewModel =
                    ClientPluginContainer.AvailablePlugins.FirstOrDefault(x => x.Type == PluginType.System)
                        ?.ViewModel;
                if (systemViewModel is SystemSettingViewModel systemSettingViewModel)
                {
                    systemSettingViewModel.SetSelectedTabItem(isDefaultPage);
                    await _uiManager.ShowPageAsync<ISystemSettingPageViewModel>(systemSettingViewModel, true);
                    return;
                }

                var dataStatisticsViewModel =
                    ClientPluginContainer.AvailablePlugins.FirstOrDefault(x =>
                        x.Type == PluginType.DataStatistics)?.ViewModel as DataStatisticsViewModel;
                dataStatisticsViewModel?.ClickCommand.Execute(null);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show system setting page ex :{ex}");
            }
        }
        /// <summary>
        /// Releases any thread waiting on _event.
        /// </summary>
        private void _accountManager_AccountHospitalUpdated(object sender, EventArgs e)
        {
            _event.Set();
        }

        /// <summary>
        /// 显示售后服务页
        /// </summary>
        /// <param name="o"></param>
        public async void ShowAfterSalesPage(object o)
        {
            try
            {
                var viewModel = (AfterSalesPageViewModel)_uiManager.GetPageViewModel<IAfterSalesPageViewModel>();
                if (viewModel == null)
                {
                    viewModel = new AfterSalesPageViewModel();
                }
                await _uiManager.ShowPageAsync<IAfterSalesPageViewModel>(viewModel, true);
                await viewModel.Initialize();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show system setting page ex :{ex}");
            }
        }
        /// <summary>
        /// Initialize runs on the thread pool and is awaited before the page is shown, so the terms
        /// window opens with its data already loaded. If there is no DiagnosisTerm plugin, nothing
        /// happens.
        /// </summary>
        private async void OnShowTermWindow(object o)
        {
            try
            {
                var diagnosisTermViewModel = ClientPluginContainer.AvailablePlugins
                    .FirstOrDefault(x => x.Type == PluginType.DiagnosisTerm)?.ViewModel as TermsViewViewModel;
                if (diagnosisTermViewModel != null)
                {
                    await Task.Run(() => { diagnosisTermViewModel.Initialize(); });
                    await _uiManager.ShowPageAsync<ITermsViewViewModel>(diagnosisTermViewModel, false);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show term window ex :{ex}");
            }
        }

        private async void OnShowCloudDiskWindow(object o)
        {
            try
            {
                // Passes null as the view model.
                await _uiManager.ShowPageAsync<ICloudDiskViewModel>(null, false);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show term window ex :{ex}");
            }
        }

        /// <summary>
        /// Startup login flow, called from the constructor. It does nothing for Carotid. An
        /// all-in-one build checks the license first. If it is in Local mode and not yet connected,
        /// it waits for the local server before showing login. Otherwise it marks the local server
        /// as started, shows login and runs AfterOnLogin.
        /// </summary>
        private async void ShowLoginPage(string[] startArgs)
        {
            Logger.WriteLineInfo("ShowLoginPage begin");
            try
            {
                if (_platformManager.LoginSource == LoginSource.Carotid ) return;
                _loginViewModel = new LoginPageViewModel(startArgs);
                IClientConfigurationManager clientConfigurationManager =
                    AppManager.Instance.GetManager<IClientConfigurationManager>();
                if (_isAllInOnVersion)
                {
                    _clientConfigurationManager.CheckLicense();
                    if (!_vCloudClientManager.IsConnected && _clientConfigurationManager.AllInOneClientMode == AllInOneClientMode.Local)
                    {
                        // OnLocalServerStarted is async void with no await in its own body, so
                        // this task completes once its polling loop ends and the dispatcher lambda
                        // has been started.
                        await Task.Run(() => { OnLocalServerStarted(); });
                    }
                    else
                    {
                        clientConfigurationManager.IsLocalServerStarted = true;
                        await _uiManager.ShowPageAsync<ILoginPageViewModel>(_loginViewModel, true, true);
                        AfterOnLogin();
                    }
                }
                else
                {
                    await _uiManager.ShowPageAsync<ILoginPageViewModel>(_loginViewModel, true, true);
                    AfterOnLogin();
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"ShowLoginPage ex: {ex}");
            }

            Logger.WriteLineInfo("ShowLoginPage end");
        }

        /// <summary>
        /// Blocks a pool thread, polling every 500 ms until the client connects or the mode stops
        /// being Local; a mode change ends the loop even without a connection. It then shows the
        /// login page on the UI thread and runs AfterOnLogin. Users with server management
        /// permission are also logged in to local server management.
        /// </summary>
        private async void OnLocalServerStarted()
        {
            while (!_vCloudClientManager.IsConnected && _clientConfigurationManager.AllInOneClientMode == AllInOneClientMode.Local)
            {
                Thread.Sleep(500);
            }

            _platformManager.MainDispatcher.Invoke(async () =>
            {
                _clientConfigurationManager.IsLocalServerStarted = true;
                await _uiManager.ShowPageAsync<ILoginPageViewModel>(_loginViewModel, true, true);
                AfterOnLogin();
                if (_clientConfigurationManager.HasServerManagementPermission)
                {
                    var localServerManager = AppManager.Instance.GetManager<ILocalServerManager>();
                    localServerManager.LoginManagement();
                }
            });
        }

        /// <summary>
        /// Awaits the personal center's expert, weekday and notification setup in sequence before
        /// showing the page, then hides the chat tabs. If no My plugin is present, the as-cast
        /// yields null and the first call throws NullReferenceException, which the catch logs.
        /// </summary>
        private async void OnShowPersonalCenterCommand(object o)
        {
            try
            {
                var personalCenterViewModel =
                    ClientPluginContainer.AvailablePlugins.FirstOrDefault(x => x.Type == PluginType.My)
                        ?.ViewModel as MyPageViewModel;

                await personalCenterViewModel.InitExpertInfos();
                await personalCenterViewModel.InitWeekdaysArray();
                await personalCenterViewModel.InitCaseUploadNotificationSwitch();
                await _uiManager.ShowPageAsync<IMyPageViewModel>(personalCenterViewModel, true);
                if (ChatPage != null)
                {
                    ChatPage.ContactsTab.IsVisible = false;
                    ChatPage.ChatTab.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OnShowPersonalCenterCommand ex :{ex}");
            }
        }

        private AccountProfile GetLastLoginProfile()
        {
            var accountProfileItem = AppManager.Instance.GetManager<ILocalDataManager>()
                .AccountProfileConfig.AccountProfileItem;
            if (accountProfileItem != null)
            {
                return accountProfileItem.ProfileOfLastLogin;
            }

            return null;
        }

        /// <summary>
        /// Closing asks for log-off confirmation only when the platform's login source is Carotid.
        /// A No answer leaves the window open, and other sources close immediately.
        /// </summary>
        protected override void OnClosedRequest()
        {
            var loginSource = AppManager.Instance.GetManager<IPlatformManager>().LoginSource;
            if (loginSource == LoginSource.Carotid)
            {
                if (ConfirmLogOff())
                {
                    base.OnClosedRequest();
                }
            }
            else
            {
                base.OnClosedRequest();
            }
        }


        /// <summary>
        /// A Yes answer disposes the vCloud client manager before returning true, so the connection
        /// is torn down before the base close runs.
        /// </summary>
        public bool ConfirmLogOff()
        {
            var messageBoxResult =
                _uiManager.ShowMessageBox("Logoff", "LogOffConfirm", MessageBoxButtonEnum.YesNo);
            if (messageBoxResult == MessageBoxResult.Yes)
            {
                _vCloudClientManager.Dispose();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Detaches the handlers listed here from the managers and the plugin container, then
        /// disposes the chat page, the front page and every main menu item.
        /// </summary>
        protected override void DoDispose()
        {
            _accountManager.FeatureCollectionChanged -= OnFeatureCollectionChanged;
            _accountManager.AccountDetailUpdated -= OnAccountDetailUpdated;

            _meetingLiveManager.MeetingRecipient.StartMeetingNotificationArrived -= OnStartMeetingNotificationArrived;

            _vCloudClientManager.AccountRelogining -= OnConnectionOffLine;
            _vCloudClientManager.AccountRelogin -= OnAccountRelogin;

            ClientPluginContainer.PluginCollectionChanged -= OnPluginCollectionChanged;

            _chaLiveManager.Recipient.ChatAccepted -= OnChatAccepted;
            _chaLiveManager.Recipient.ChatRequestArrived -= OnChatRequestArrived;

            _vCloudClientManager.Account.CustomizedHintMessageArrived -= OnCustomizedHintMessageArrived;
            _remoteDiagnosisManager.StartConsultation -= OnStartConsultation;
            ChatPage?.Dispose();
            FrontPage?.Dispose();
            foreach (var mainMenuItem in MainMenuItems)
            {
                mainMenuItem.Dispose();
            }
        }

        /// <summary>
        /// Updates the avatar when the change includes a SmallAvatar item. For an expert with a
        /// "teaching" feature and no "coursesreplay" feature (the second flag is true when
        /// coursesreplay is missing), it adds the CoursesReplay plugin. When a name item changed,
        /// UserName becomes FullName, or DisplayName if FullName is blank.
        /// </summary>
        private void OnAccountDetailUpdated(object sender, AccountDetailUpdatedArgs args)
        {
            var accountDetailItem =
                args.Items.FirstOrDefault(i => i.AccountItemType == AccountItemType.SmallAvatar);

            if (accountDetailItem != null)
            {
                AccountHeadIconSource = accountDetailItem.GetValue<Byte[]>();
            }

            var isHasTeachingFeature = _accountManager.Features.Any(x => x.Name.ToLower() == "teaching");
            var isHasCoursesReplayFeature = !_accountManager.Features.Any(x => x.Name.ToLower() == "coursesreplay");

            if (_accountManager.CurrentAccountDetail?.RoleType == RoleType.Expert && isHasTeachingFeature &&
                isHasCoursesReplayFeature)
            {
                var pluginsToAdd = new List<PluginType>();
                var pluginsToRemove = new List<PluginType>();
                // This Feature, with a random id, is only used to read its name back for the table
                // lookup. The plugin is added only when CoursesReplay is a key, which holds for
                // the vCloud argument case.
                var coursesReplayFeature = new Feature(Guid.NewGuid().ToString(), CoursesReplay);
                if (_plugins.ContainsKey(coursesReplayFeature.Name))
                {
                    pluginsToAdd.Add(_plugins[coursesReplayFeature.Name]);
                }

                ClientPluginContainer.SychronizePlugins(pluginsToAdd, pluginsToRemove);
            }

            if (args.Items.FirstOrDefault(i =>
                    i.AccountItemType == AccountItemType.NickName || i.AccountItemType == AccountItemType.FullName) !=
                null)
            {
                // Assumes CurrentAccountDetail is set whenever a name item arrives. This part has
                // no null-conditional, unlike the role check above.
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

        /// <summary>
        /// After a relogin, the post-show data is reloaded only while the main page is visible.
        /// updateConnectionStatus true hides the offline banner first.
        /// </summary>
        private void OnAccountRelogin(object sender, EventArgs eventArgs)
        {
            if (IsVisible) LoadDataAfterShowMainPage(true, false);
        }

        /// <summary>
        /// When a reconnect starts and the page is visible, the shared offline banner is shown. The
        /// condition reduces to "not all-in-one, or all-in-one in Remote mode", so a Local
        /// all-in-one client never sees the banner.
        /// </summary>
        private void OnConnectionOffLine(object sender, EventArgs eventArgs)
        {
            if (IsVisible)
            {
                var platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                platformManager.MainDispatcher.Invoke(() =>
                {
                    if (!_isAllInOnVersion ||
                        (_isAllInOnVersion && (_clientConfigurationManager.AllInOneClientMode ==
                                               AllInOneClientMode.Remote)))
                    {
                        OfflineHint.IsVisible = true;
                    }
                });
            }
        }

        /// <summary>
        ///     customized OnFeatureCollectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="collectionChangedArgs"></param>
        private void OnFeatureCollectionChanged(object sender, CollectionChangedArgs<Feature> collectionChangedArgs)
        {
            var addedFeatures = collectionChangedArgs.AddedItems.ToList();
            var removedFeatures = collectionChangedArgs.RemovedItems.ToList();
            var pluginsToAdd = new List<PluginType>();
            var pluginsToRemove = new List<PluginType>();

            //每次权限更新时，不管是增加还是移除，如果是专家用户，并且有Teaching（教学权限），但没有CoursesReplay时，则添加CoursesReplay权限，动态添加权限
            var isHasTeachingFeature = addedFeatures.Any(x => x.Name.ToLower() == "teaching");
            var isHasCoursesReplayFeature = _accountManager.Features.Any(x => x.Name.ToLower() == "coursesreplay");
            var isRemoveTeachingFeature = removedFeatures.Any(x => x.Name.ToLower() == "teaching");
            var isRemoveCoursesReplayFeature =
                removedFeatures.FirstOrDefault(x => x.Name.ToLower() == "coursesreplay");

            var isExpert = _accountManager.CurrentAccountDetail?.RoleType == RoleType.Expert;
            // For an expert lacking coursesreplay, adding teaching adds a synthetic CoursesReplay,
            // and removing teaching removes it. For example, an added set of {"Teaching"} becomes
            // {"Teaching", "CoursesReplay"}, which maps to both plugin types when both keys exist.
            if (!isHasCoursesReplayFeature && isExpert)
            {
                if (isHasTeachingFeature)
                {
                    addedFeatures.Add(new Feature(Guid.NewGuid().ToString(), CoursesReplay));
                }

                if (isRemoveTeachingFeature && isExpert)
                {
                    removedFeatures.Add(new Feature(Guid.NewGuid().ToString(), CoursesReplay));
                }
            }

            if (isExpert)
            {
                // For experts, a real coursesreplay removal is dropped from the list. When there
                // is none, FirstOrDefault gave null and List.Remove(null) finds no null entry, so
                // nothing changes.
                removedFeatures.Remove(isRemoveCoursesReplayFeature);
            }

            foreach (var feature in addedFeatures)
            {
                if (_plugins.ContainsKey(feature.Name))
                {
                    pluginsToAdd.Add(_plugins[feature.Name]);
                }
            }

            // Carotid OEM builds skip removals entirely, so plugins once added stay in place when
            // features are withdrawn.
            if (!_platformManager.IsCarotidOem)
            {
                foreach (var feature in removedFeatures)
                {
                    if (_plugins.ContainsKey(feature.Name))
                    {
                        pluginsToRemove.Add(_plugins[feature.Name]);
                    }
                }
            }

            ClientPluginContainer.SychronizePlugins(pluginsToAdd, pluginsToRemove);
        }

        /// <summary>
        /// Post-login step for the LoginSource.vCloud platform. It continues when login succeeded
        /// or the client runs offline. Local data loads synchronously, the main page is shown, and
        /// then the server data loads if connected. When not connected, or when something throws,
        /// HasLoadUserInfo is set so the page does not wait for user data.
        /// </summary>
        private void AfterOnLogin()
        {
            if (_platformManager.LoginSource == LoginSource.vCloud)
            {
                try
                {
                    var loginArgs = AppManager.Instance.GetManager<ILoginManager>().LoginArgs;
                    if (loginArgs != null)
                    {
                        if (loginArgs.IsOffLine || loginArgs.LoginStatus == LoginStatus.Success)
                        {
                            Logger.WriteLineInfo($"Begin MainPageViewModel OnLogin ");
                            LoadLocalDataBeforeShowMainPage();
                            _platformManager.MainDispatcher.Invoke(() => { IsVisible = true; });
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

                            Logger.WriteLineInfo($"End MainPageViewModel OnLogin ");
                        }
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
        ///     load data before show main page
        /// </summary>
        public void LoadLocalDataBeforeShowMainPage()
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            localDataManager.LoadDataBeforeShowMainPage();
            var clientConfigurationManager = AppManager.Instance.GetManager<IClientConfigurationManager>();
            if (clientConfigurationManager.IsCartSystemVersion)
            {
                var createNewExamManager = AppManager.Instance.GetManager<ICreateNewExamManager>();
                var realTimeVideoManager = AppManager.Instance.GetManager<IRealTimeVideoManager>();
                createNewExamManager.LoadDataBeforeShowMainPage();
                realTimeVideoManager.LoadDataBeforeShowMainPage();
            }

            if (_platformManager.LoginSource == LoginSource.vCloud)
            {
                var liveUsManager = AppManager.Instance.GetManager<ILiveUSManager>();
                liveUsManager.SetNetworkState();
            }

            _accountManager.LoadDataBeforeShowMainPage();
            var systemManager = AppManager.Instance.GetManager<ISystemManager>();
            systemManager.LoadDataBeforeShowMainPage();
            var trainingManager = AppManager.Instance.GetManager<ITrainingManager>();
            trainingManager.LoadDataBeforeShowMainPage();
            var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
            contactsManager.LoadDataBeforeShowMainPage();
            var groupManager = AppManager.Instance.GetManager<IGroupManager>();
            groupManager.LoadDataBeforeShowMainPage();
            var messageManager = AppManager.Instance.GetManager<IMessageManager>();
            messageManager.LoadDataBeforeShowMainPage();
            var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
            reportTemplateManager.LoadDataBeforeShowMainPage();
            var consultationReportManager = AppManager.Instance.GetManager<IConsultationReportManager>();
            consultationReportManager.LoadDataBeforeShowMainPage();
            var frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
            frontPageManager.LoadDataBeforeShowMainPage();
        }

        /// <summary>
        /// 加载主界面显示后需要的数据
        /// </summary>
        private async void LoadDataAfterShowMainPage(bool updateConnectionStatus = false,
            bool needCheckShowGuide = true)
        {
            try
            {
                if (_platformManager.OSType == OSType.PC)
                {
                    if (updateConnectionStatus)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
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
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            OfflineHint.IsVisible = false;
                        });
                    }

                    await DoLoadDataAfterShowMainPage(needCheckShowGuide);
                }

                if (_platformManager.OSType == OSType.PC)
                {
                    IsBusy = true;
                    // Runs only after the post-show load has completed, using the 5 GiB and 4 GiB
                    // bounds defined in the fields.
                    await _localDataManager.AutoClearVCloudFolder(CacheFileUpperBound, CacheFileClearLowerBound);
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteLineInfo($"LoadDataAfterShowMainPage ex: {ex} ");
            }
        }

        /// <summary>
        /// All of this runs on one pool thread. HasLoadUserInfo is set after the account and report
        /// template loads but before contacts, messages and front page. UI work inside it goes
        /// through MainDispatcher.Invoke.
        /// </summary>
        private async Task DoLoadDataAfterShowMainPage(bool needCheckShowGuide)
        {
            await Task.Run(() =>
            {
                _accountManager.LoadDataAfterShowMainPage();
                var reportTemplateManager = AppManager.Instance.GetManager<IReportTemplateManager>();
                reportTemplateManager.LoadDataAfterShowMainPage();
                _platformManager.MainDispatcher.Invoke(() =>
                {
                    HasLoadUserInfo = true;
                });
                var contactsManager = AppManager.Instance.GetManager<IContactsManager>();
                contactsManager.LoadDataAfterShowMainPage();
                _messageManager.LoadDataAfterShowMainPage();
                var frontPageManager = AppManager.Instance.GetManager<IFrontPageManager>();
                frontPageManager.LoadDataAfterShowMainPage();

                if (_isAllInOnVersion)
                {
                    // GetHardDiskFreeSpace returns mebibytes, so this warns when drive C has at
                    // most 1024 MiB (1 GiB) free. If no C drive is found, the result is 0 and the
                    // warning is shown as well.
                    if (GetHardDiskFreeSpace("c") <= 1024)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var uiManager = AppManager.Instance.GetManager<IUIManager>();
                            uiManager.ShowMessageBoxAsync("HardDiskNotEnough", "HardDiskForSaveIsNotEnough",
                                MessageBoxButtonEnum.OK, null);
                        });
                    }
                }

                if (_clientConfigurationManager.IsCartSystemVersion && !_detectionAssistantHasShowed)
                {
                    _detectionAssistantHasShowed = true;
                    // The VBox search is started and not awaited. It reads the stored
                    // VBoxNetWorkData for the search mode and IP address and logs the unit's user
                    // name when found. Its errors are logged inside the task.
                    if (_platformManager.HasVBox())
                    {
                        var vboxManager = AppManager.Instance.GetManager<IVBoxControlManager>();
                        CancellationTokenSource tokenSource = new CancellationTokenSource();
                        Task.Run(async () =>
                        {
                            try
                            {
                                var result = _localDataManager.Get<VBoxNetWorkData>();
                                if (vboxManager.SearchvBox(result.VBoxSearchMode, tokenSource.Token, result.VBoxIpAddress))
                                {
                                    var ultrasoundContent = await vboxManager.GetUltrasoundUniqueIdAsync();
                                    if (!string.IsNullOrEmpty(ultrasoundContent?.UserName))
                                    {
                                        Logger.WriteLineInfo($"Search VBox Success,VBox:{ultrasoundContent.UserName}");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.WriteLineError($"Seach VBox Error:{ex}");
                            }
                        }, tokenSource.Token);
                    }

                    // The detection assistant page is shown whether or not a VBox was found or
                    // even present, once per instance in cart-system builds.
                    var viewModel = new DetectionAssistantPageViewModel();
                    var uiManager = AppManager.Instance.GetManager<IUIManager>();

                    _platformManager.MainDispatcher.Invoke(() =>
                    {
                        uiManager.ShowPage<IDetectionAssistantPageViewModel>(viewModel,
                            false);
                    });
                    
                }
            });
        }

        private void CheckShowGuide()
        {
            var guideManager = AppManager.Instance.GetManager<ITerminalGuideManager>();
            if (guideManager.NeedShowGuide() && GuideViewModel != null &&
                !GuideViewModel.IsShowGuide)
            {
                GuideViewModel.Finished = false;
                GuideViewModel.IsShowGuide = true;
            }
        }

        /// <summary>
        /// Keeps the UI collections in step with the plugin container, and only on PC. Removed
        /// plugins lose their tool command, slot or menu item. Added plugins gain a tool command or
        /// slot when the argument login source is vCloud. Every other plugin whose view model is a
        /// main menu item goes into MainMenuItems, ordered by PluginType.
        /// </summary>
        private void OnPluginCollectionChanged(object sender, CollectionChangedArgs<IClientPlugin> e)
        {
            if (_platformManager.OSType != OSType.PC)
            {
                return;
            }

            Logger.WriteLineInfo("OnPluginCollectionChanged begin");
            if (e.RemovedItems != null)
            {
                foreach (var item in e.RemovedItems)
                {
                    if (item.Type == PluginType.System)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var toolCommand = ToolCommands.FirstOrDefault(c => c.Description == SystemSetting);
                            if (toolCommand != null)
                            {
                                ToolCommands.Remove(toolCommand);
                            }
                        });
                    }
                    else if (item.Type == PluginType.AfterSales || item.Type == PluginType.PatchManager)
                    {
                        // AfterSales and PatchManager share one tool command, so removing either
                        // plugin removes it.
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var toolCommand = ToolCommands.FirstOrDefault(c => c.Description == AfterSales);
                            if (toolCommand != null)
                            {
                                ToolCommands.Remove(toolCommand);
                            }
                        });
                    }
                    else if (item.Type == PluginType.CoursesReplay)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var toolCommand = ToolCommands.FirstOrDefault(c => c.Description == CoursesReplay);
                            if (toolCommand != null)
                            {
                                ToolCommands.Remove(toolCommand);
                            }
                        });
                    }
                    else if (item.Type == PluginType.DiagnosisTerm)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var toolCommand = ToolCommands.FirstOrDefault(c => c.Description == EntryEditor);
                            if (toolCommand != null)
                            {
                                ToolCommands.Remove(toolCommand);
                            }
                        });
                    }
                    else if (item.Type == PluginType.ReportTemplate)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var toolCommand = ToolCommands.FirstOrDefault(c => c.Description == ReportTemplate);
                            if (toolCommand != null)
                            {
                                ToolCommands.Remove(toolCommand);
                            }
                        });
                    }
                    else if (item.Type == PluginType.AgentExamination)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var toolCommand = ToolCommands.FirstOrDefault(c => c.Description == AgentManagement);
                            if (toolCommand != null)
                            {
                                ToolCommands.Remove(toolCommand);
                            }
                        });
                    }
                    else if (item.Type == PluginType.Community)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            ChatPage = null;
                            OnPropertyChanged(() => ChatPage);
                        });
                    }
                    else if (item.Type == PluginType.FrontPage)
                    {
                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            FrontPage = null;
                            OnPropertyChanged(() => FrontPage);
                        });
                    }
                    else
                    {
                        // If the plugin being removed is DataStatistics and its page is the
                        // current main content, compared by Description, the view switches to the
                        // default settings tab before the menu item goes.
                        if (_uiManager.CurrentMainContentPage != null)
                        {
                            if (item.Type == PluginType.DataStatistics && item.ViewModel.Description == _uiManager.CurrentMainContentPage.ViewModel.Description)
                            {
                                ShowSystemSettingPage(true);
                            }
                        }

                        _platformManager.MainDispatcher.Invoke(() =>
                        {
                            var menuItem = item.ViewModel as IMainMenuItemViewModel;
                            if (menuItem != null)
                            {
                                MainMenuItems.Remove(menuItem);
                            }
                        });
                    }
                }
            }

            if (e.AddedItems != null)
            {
                foreach (var item in e.AddedItems)
                {
                    {
                        if (_loginSource == LoginSource.vCloud)
                        {
                            // Unknown plugins are skipped entirely under LoginSource.vCloud. Under
                            // other sources they fall through to the menu check below.
                            if (item.Type == PluginType.Unknown)
                            {
                                continue;
                            }

                            if (item.Type == PluginType.AfterSales || item.Type == PluginType.PatchManager)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    // The Any check keeps a single after-sales command when both
                                    // AfterSales and PatchManager arrive. Insert(0) puts it first
                                    // in the tool bar.
                                    if (!ToolCommands.Any(t => t.Description == AfterSales))
                                    {
                                        ToolCommands.Insert(0,
                                            new ImageCommand(AfterSales, ShowAfterSalesPage, AfterSales));
                                    }
                                });
                                continue;
                            }
                            else if (item.Type == PluginType.CoursesReplay)
                            {
                                // Cart-system builds never get a CoursesReplay tool command, even
                                // when the plugin is added.
                                if (_clientConfigurationManager.IsCartSystemVersion)
                                {
                                    continue;
                                }
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    ToolCommands.Add(new ImageCommand(CoursesReplay, OnExecuteCoursesReplay,
                                        CoursesReplay));
                                });
                                continue;
                            }
                            else if (item.Type == PluginType.System)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    ToolCommands.Add(new ImageCommand(SystemSetting, OnShowSystemSettingPage,
                                        SystemSetting));
                                });
                                continue;
                            }
                            else if (item.Type == PluginType.DiagnosisTerm)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    ToolCommands.Add(new ImageCommand(EntryEditor, OnShowTermWindow, EntryEditor));
                                });
                                continue;
                            }
                            else if (item.Type == PluginType.ReportTemplate)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    ToolCommands.Add(new ImageCommand(ReportTemplate, OpenReportTemplateView,
                                        ReportTemplate));
                                });
                                continue;
                            }
                            else if (item.Type == PluginType.AgentExamination)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    if (!ToolCommands.Any(t => t.Description == AgentManagement))
                                    {
                                        ToolCommands.Add(new ImageCommand(AgentManagement,
                                            ShowAgentManagementPage, AgentManagement));
                                    }
                                });
                                continue;
                            }
                            else if (item.Type == PluginType.Community)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    // All-in-one builds leave the chat slot empty even when the
                                    // Community plugin is present.
                                    ChatPage = _isAllInOnVersion ? null : item.ViewModel as ChatPageViewModel;
                                    OnPropertyChanged(() => ChatPage);
                                });
                                continue;
                            }
                            else if (item.Type == PluginType.FrontPage)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    FrontPage = item.ViewModel as FrontPageViewModel;
                                    OnPropertyChanged(() => FrontPage);
                                });
                                // The front page is shown as soon as its plugin arrives.
                                ShowHomePage();
                                continue;
                            }
                        }

                        // Keeps MainMenuItems sorted ascending by PluginType, working from a
                        // snapshot. If the existing types compare as 2, 5 and 9 and the new one is
                        // 6, the loop passes 2 and 5 and inserts at index 2. A new 10 passes the
                        // last item and is appended. An equal type is inserted before the existing
                        // one.
                        var mainMenuItem = item.ViewModel as IMainMenuItemViewModel;
                        if (mainMenuItem != null)
                        {
                            if (MainMenuItems.Count == 0)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    MainMenuItems.Add(mainMenuItem);
                                });
                            }
                            else
                            {
                                var itemMenus = MainMenuItems.ToList();
                                for (var i = 0; i < itemMenus.Count; i++)
                                {
                                    if (mainMenuItem.PluginType > itemMenus[i].PluginType)
                                    {
                                        if (i == itemMenus.Count - 1)
                                        {
                                            _platformManager.MainDispatcher.Invoke(() =>
                                            {
                                                MainMenuItems.Add(mainMenuItem);
                                            });
                                            break;
                                        }

                                        continue;
                                    }

                                    _platformManager.MainDispatcher.Invoke(() =>
                                    {
                                        MainMenuItems.Insert(i, mainMenuItem);
                                    });

                                    break;
                                }
                            }
                        }
                    }
                }

                // Runs whenever AddedItems is non-null, even if it was empty, until a CloudDisk
                // command exists. Permission depends on the user belonging to a group whose name
                // equals the literal shown, matched on names, not ids.
                var isHasCloudDiskFeature = ToolCommands.Any(f => f.Description == CloudDisk);
                if (!isHasCloudDiskFeature)
                {
                    // This is a blocking server request with a 10 s timeout, so it runs on a
                    // background task. It throws InvalidOperationException when no result comes
                    // back, and that is logged here.
                    Task.Run(() =>
                    {
                        try
                        {
                            var groups = FindGroupsByUserId(_vCloudClientManager.Account.AccountId);
                            var isHasCloudDiskPermission = groups != null && (groups.ContainsValue("Marketing Kits"));
                            if (isHasCloudDiskPermission)
                            {
                                _platformManager.MainDispatcher.Invoke(() =>
                                {
                                    // Checked again on the UI thread because two overlapping
                                    // lookups could otherwise both add the command.
                                    if (!ToolCommands.Any(f => f.Description == CloudDisk))
                                    {
                                        ToolCommands.Add(new ImageCommand(CloudDisk, OnShowCloudDiskWindow,
                                            CloudDisk));
                                    }
                                });
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteLineError($"Find user groups ex :{ex}");
                        }
                    });
                }
            }

            Logger.WriteLineInfo("OnPluginCollectionChanged end");
        }
        //显示研修者管理
        private async void ShowAgentManagementPage(object obj)
        {
            try
            {
                var viewModel = (AgentManagementViewModel)_uiManager.GetPageViewModel<IAgentManagementViewModel>();
                if (viewModel == null)
                {
                    viewModel = new AgentManagementViewModel();
                }
                await _uiManager.ShowPageAsync<IAgentManagementViewModel>(viewModel, true);
                viewModel.Initialize();
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Show system setting page ex :{ex}");
            }
        }
        /// <summary>
        /// Returns free space in mebibytes for the named drive letter. "c" becomes "C:\" and is
        /// compared case-insensitively with each drive name. TotalFreeSpace is divided by 1,048,576
        /// with truncation, so 1,610,612,736 bytes gives 1536. It returns 0 when no drive matches.
        /// </summary>
        private long GetHardDiskFreeSpace(string str_HardDiskName)
        {
            long freeSpace = 0;
            str_HardDiskName = str_HardDiskName + ":\\";
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            foreach (System.IO.DriveInfo drive in drives)
            {
                if (drive.Name.ToUpper() == str_HardDiskName.ToUpper())
                {
                    freeSpace = drive.TotalFreeSpace / (1024 * 1024);
                }
            }

            return freeSpace;
        }

        /// <summary>
        /// A blank user id returns null, which the caller treats as no cloud disk permission.
        /// Otherwise a request is sent with a freshly applied token and a 10 * 1000 = 10,000 ms
        /// wait. Dictionary.Add throws ArgumentException if the result lists the same group id
        /// twice.
        /// </summary>
        private Dictionary<string, string> FindGroupsByUserId(string userId)
        {
            if (!string.IsNullOrWhiteSpace(userId))
            {
                var message = new FindGroupsByUserRequest()
                {
                    UserId = userId
                };
                var token = _vCloudClientManager.Leaf.ApplyToken();
                var result =
                    FindAllUserGroupsResult.Convert(_vCloudClientManager.Leaf.Send(token, message,
                        10 * 1000));
                if (result != null)
                {
                    var res = new Dictionary<string, string>();
                    foreach (var item in result.UserGroupInfoes)
                    {
                        res.Add(item.Id, item.Name);
                    }

                    return res;
                }
                else
                {
                    throw new InvalidOperationException("find UserGroups by user failed.");
                }
            }
            else
            {
                return null;
            }
         }

        /// <summary>
        ///     offline hint vm
        /// </summary>
        public class OfflineHintViewModel : ViewModel
        {
            /// <summary>
            ///     construct method
            /// </summary>
            public OfflineHintViewModel()
            {
                // The banner starts hidden. OnConnectionOffLine shows it and
                // LoadDataAfterShowMainPage hides it again after a relogin.
                IsVisible = false;
            }

            /// <summary>
            /// Logs every visibility change of the shared banner.
            /// </summary>
            protected override void OnIsVisible()
            {
                Logger.WriteLineInfo($"OfflineHint IsVisible changed - {IsVisible}");
            }
        }
    }
}
