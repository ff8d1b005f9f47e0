/*
 * AppManager is a process-wide registry that holds one manager instance per interface type and
 * drives client startup and shutdown. Initialize first lets the platform manager do its common
 * setup, then registers the common managers in a fixed sequence, with platform steps such as
 * themes, splash screen and page creators placed between them. Callers fetch managers with
 * GetManager, using the same interface type they were registered under. Start can create a wait
 * event that Initialize sets when it finishes, so other threads can block in WaitIntialized.
 * DisposeAllManagers and ClearCacheManager act on every registered instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Account;
using Alsaren.vCloud.Common.Client.Managers.AfterSales;
using Alsaren.vCloud.Common.Client.Managers.AIDiagnosis;
using Alsaren.vCloud.Common.Client.Managers.BasicDataManager;
using Alsaren.vCloud.Common.Client.Managers.Carotid;
using Alsaren.vCloud.Common.Client.Managers.Carotid.CarotidMeasure;
using Alsaren.vCloud.Common.Client.Managers.Community;
using Alsaren.vCloud.Common.Client.Managers.DataStatistics;
using Alsaren.vCloud.Common.Client.Managers.DiagnosisTerm;
using Alsaren.vCloud.Common.Client.Managers.FrontPage;
using Alsaren.vCloud.Common.Client.Managers.Guide;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Managers.Report;
using Alsaren.vCloud.Common.Client.Managers.ReportTemplate;
using Alsaren.vCloud.Common.Client.Managers.RemoteDiagnosis;
using Alsaren.vCloud.Common.Client.Managers.Share;
using Alsaren.vCloud.Common.Client.Managers.Teaching;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.vCloud.Common.Client.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Managers.WorkOrder;

namespace Alsaren.vCloud.Common.Client.Managers
{
    public class AppManager
    {
        public static bool AgreedPrivacyPolicy;
        public static bool IsHtykService;
        public static bool IsVelrilorService;
        /// <summary>
        /// Keyed by the generic type argument used at registration, not by the instance's runtime
        /// type, so a manager can only be fetched through that exact interface.
        /// </summary>
        private readonly Dictionary<Type, IClientManager> _managers = new Dictionary<Type, IClientManager>();
        /// <summary>
        /// Set only at the very end of RegisterCommonManagers, so if a registration throws partway
        /// through the flag stays false.
        /// </summary>
        private static bool _initialized;
        private static AppManager _instance;
        /// <summary>
        /// Stays null unless Start is called with initializeWaitEvent set to true; Initialize sets
        /// it and WaitIntialized waits on it.
        /// </summary>
        private static ManualResetEvent _initializEvent;
        /// <summary>
        /// The instance is created on first access.
        /// </summary>
        public static AppManager Instance => _instance ?? (_instance = new AppManager());
        public static string FenritorFolderName = "Alsaren.VCloud";

        public static string FenritorFolder { get; set; }

        /// <summary>
        /// 图片文件存储目录
        /// </summary>
        public static string DirectoryDcimFolder { get; set; }

        /// <summary>
        /// Must run before Initialize for the wait event to exist; otherwise Initialize has nothing
        /// to set and WaitIntialized returns at once.
        /// </summary>
        public void Start(bool hasPermission = true, bool initializeWaitEvent = false)
        {
            if (hasPermission)
            {
                Logger.WriteLineInfo($"App current version:{this.GetType().Assembly.GetName().Version}");
            }

            if (initializeWaitEvent)
            {
                _initializEvent = new ManualResetEvent(false);
            }
        }

        /// <summary>
        /// The key is typeof(T) as inferred or given at the call site:
        /// RegisterManager(platformManager) infers T as IPlatformManager from the parameter type,
        /// which is why GetSystemTermFilePath can look it up under that interface. A second
        /// registration under the same type throws instead of replacing the first.
        /// </summary>
        public void RegisterManager<T>(T instance)
            where T : IClientManager
        {
            var type = typeof(T);
            if (_managers.ContainsKey(type))
            {
                throw new DuplicateNameException("Type " + type.Name + " already exists.");
            }

            _managers[type] = instance;
            Logger.WriteLineInfo("AppManager Manager " + type.Name + " registerd");
        }

        public void LoadLanguageResource()
        {
            var assemblyName = this.GetType().Assembly.GetName().Name;
            foreach (var subLanguage in TranslateHelper.SupportedLanguages)
            {
                // For example, an assembly named A and the language en give the resource name
                // A.Common.Languages.en.json.
                var resourceName = assemblyName + ".Common.Languages." + subLanguage + ".json";
                using (var stream = this.GetType().Assembly.GetManifestResourceStream(resourceName))
                {
                    // A language with no embedded resource is skipped without error.
                    if (stream != null)
                    {
                        var languageData = new StreamReader(stream).ReadToEnd();
                        TranslateHelper.AddLanguageResource(subLanguage, languageData);
                    }
                }
            }

            TranslateHelper.Translate(string.Empty);
        }

        /// <summary>
        /// The manager is disposed before it is removed, and asking to remove a type that is not
        /// registered throws.
        /// </summary>
        private void UnRegisterManager<T>()
            where T : IClientManager
        {
            var type = typeof(T);
            if (!_managers.ContainsKey(type))
            {
                throw new DuplicateNameException($"Type {type} does not exists.");
            }

            _managers[type].Dispose();
            _managers.Remove(type);
        }

        public void DisposeAllManagers()
        {
            // Walks the dictionary's enumeration order backwards.
            foreach (var manager in _managers.Reverse())
            {
                // Each dispose has its own try block, so one manager that throws is logged and the
                // rest are still disposed.
                try
                {
                    Logger.WriteLineInfo("Disposing - " + manager.Key?.Name);
                    manager.Value.Dispose();
                    Logger.WriteLineInfo("Disposed - " + manager.Key?.Name);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Dispose Manager {manager.Key} failed, ex: {ex}");
                }
            }
        }

        /// <summary>
        /// Looks up the exact registered interface type; when nothing is registered it throws
        /// rather than returning a default value.
        /// </summary>
        public T GetManager<T>() where T : IClientManager
        {
            var type = typeof(T);
            if (_managers.ContainsKey(type))
            {
                return (T)_managers[type];
            }

            throw new NullReferenceException($"Can not find instance for type{type}");
        }

        public void Initialize(IPlatformManager platformManager)
        {
            // Any exception is logged and not rethrown, so the managers registered before the
            // failure stay registered.
            try
            {
                Logger.WriteLineInfo("AppManager Initialize begin");

                platformManager.InitializeCommon();

                this.RegisterCommonManagers(platformManager);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"Initialize Error:{ex}");
            }
            // Runs after the catch block as well, so waiting threads are released even when
            // initialization failed.
            _initializEvent?.Set();
            Logger.WriteLineInfo("AppManager Initialize end");
        }

        public void WaitIntialized()
        {
            Logger.WriteLineDebug("WaitIntialized begin");
            // Blocks until Initialize has set the event; the event is manual-reset, so every
            // waiter is released and later calls return immediately.
            _initializEvent?.WaitOne();
            Logger.WriteLineDebug("WaitIntialized end");
        }

        public void ClearCacheManager()
        {
            // Only managers that also implement ICacheManager are cleared; the others are left
            // untouched.
            foreach (var manager in _managers.Values)
            {
                if (manager is ICacheManager cacheManager)
                {
                    cacheManager.ClearCache();
                }
            }
        }

        private void RegisterCommonManagers(IPlatformManager platformManager)
        {
            // A second call after a complete run only logs and returns, so the duplicate-type
            // check in RegisterManager is never reached.
            if (_initialized)
            {
                Logger.WriteLineInfo("Has been Initialized");
                return;
            }

            RegisterManager(platformManager);
            RegisterManager<ILocalDataManager>(new LocalDataManager());

            // Kept in a local variable because its IsAllInOneVersion property decides whether
            // LocalServerManager is registered at all.
            var clientConfigurationManager = new ClientConfigurationManager();
            RegisterManager<IClientConfigurationManager>(clientConfigurationManager);
            // When this is false, ILocalServerManager is absent and GetManager for it throws.
            if (clientConfigurationManager.IsAllInOneVersion)
            {
                RegisterManager<ILocalServerManager>(new LocalServerManager());
            }
            RegisterManager<ISystemManager>(new SystemManager());

            // Themes load after the configuration and system managers are registered and before
            // the splash screen is shown.
            platformManager.LoadThemesResources();
            // In single-login mode the splash window is not shown.
            if (!this.IsSingleLogin())
            {
                platformManager.ShowSplashWindow();
            }

            RegisterManager<IClientServerConfigManager>(new ClientServerConfigManager());
            RegisterManager<IUIManager>(new UIManager());
            // Page creators are registered after IUIManager is in the registry.
            platformManager.RegisterPageCreators();

            RegisterManager<IvCloudClientManager>(new vCloudClientManager());

            RegisterManager<ILoginManager>(new LoginManager());
            RegisterManager<IAccountManager>(new AccountManager());

            RegisterManager<IRegisterAccountManager>(new RegisterAccountManager());

            RegisterManager<IMessageManager>(new MessageManager());

            RegisterManager<IGroupManager>(new GroupManager());
            RegisterManager<IContactsManager>(new ContactsManager());

            RegisterManager<ILiveUSManager>(new LiveUSManager());

            RegisterManager<IScreenStatusManager>(new ScreenStatusManager());

            RegisterManager<ICarotidMeasureManager>(new CarotidMeasureManager());

            RegisterManager<ICarotidManager>(new CarotidManager());

            RegisterManager<IAIDiagnosisManager>(new AIDiagnosisManager());

            RegisterManager<IExamRecordManager>(new ExamRecordManager());
            RegisterManager<IExamDataManager>(new ExamDataManager());

            RegisterManager<IDisplayChannelManager>(new DisplayChannelManager());
            RegisterManager<ILocalExamImageManager>(new LocalExamImageManager());

            RegisterManager<IReportTemplateManager>(new ReportTemplateManager());

            RegisterManager<INewReportManager>(new NewReportManager());

            RegisterManager<IShareManager>(new ShareManager());

            // Passes GetSystemTermFilePath as a delegate, so term file paths are resolved each
            // time it is called rather than once here.
            RegisterManager<IDiagnosisTermManager>(new DiagnosisTermManager(this.GetSystemTermFilePath, string.Empty));

            RegisterManager<ITrainingManager>(new TrainingManager());

            RegisterManager<IWorkOrderManager>(new WorkorderManager());

            RegisterManager<IDrawManager>(new DrawManager());

            RegisterManager<ITerminalGuideManager>(new TerminalGuideManager());

            RegisterManager<IPatchManager>(new PatchManager());

            RegisterManager<IRemoteManagementManager>(new RemoteManagementManager());

            RegisterManager<IPrinterDriveManager>(new PrinterDriveManager());

            RegisterManager<ITeachingManager>(new TeachingManager());

            RegisterManager<IDeviceManagementManager>(new DeviceManagementManager());

            RegisterManager<IUserManagementManger>(new UserManagementManger());

            RegisterManager<IOrganizationInfoManager>(new OrganizationInfoManager());

            RegisterManager<IDataStatisticsManager>(new DataStatisticsManager());

            RegisterManager<IChatLiveManager>(new ChatLiveManager());

            RegisterManager<ILiveTalkingManager>(new LiveTalkingManager());
            RegisterManager<IRtcChatLiveManager>(new RtcChatLiveManager());

            RegisterManager<IMeetingLiveManager>(new MeetingLiveManager());

            RegisterManager<IRemoteDiagnosisManager>(new RemoteDiagnosisManager());

            RegisterManager<IConsultationReportManager>(new ConsultationReportManager());

            RegisterManager<IFrontPageManager>(new FrontPageManager());

            RegisterManager<ICreateNewCaseManager>(new CreateNewCaseManager());
            RegisterManager<ICreateNewExamManager>(new CreateNewExamManager());
            RegisterManager<ISmallClassTrainingManager>(new SmallClassTrainingManager());

            // Plugin creators are registered only after every common manager is in the registry.
            platformManager.RegisterPluginCreators();

            Logger.WriteLineInfo("AppManager RegisterPluginCreators Register end");
            // Reached only if every registration above succeeded.
            _initialized = true;
        }

        private bool IsSingleLogin()
        {
            // Environment.GetCommandLineArgs puts the program name first, so a length of 2 means
            // exactly one argument was passed; no arguments or more than one give false.
            var args = Environment.GetCommandLineArgs();
            if (args.Length == 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// With TermsFolder T, template Abdomen and language en the result is T/Abdomen/en.json; on
        /// a carotid OEM platform the template name is ignored and the result is
        /// T/vCarotid/en.json.
        /// </summary>
        private string GetSystemTermFilePath(string selectedTemplateName, string language)
        {
            // Throws if no IPlatformManager is registered, which is only the case before
            // Initialize has registered it.
            var platformManager = this.GetManager<IPlatformManager>();
            if (platformManager.IsCarotidOem)
            {
                return Path.Combine(
                    platformManager.TermsFolder,
                    "vCarotid",
                    language + ".json");
            }
            else
            {
                return Path.Combine(
                    platformManager.TermsFolder,
                    selectedTemplateName,
                    language + ".json");
            }
        }
    }
}
