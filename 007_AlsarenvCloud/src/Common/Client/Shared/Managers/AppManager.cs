/*
 * Acts as a single registry of client managers, each keyed by the interface type it was registered
 * under. Start can log the version and create a wait event. Initialize then runs the platform's
 * common setup and theme loading, and registers the platform manager and the built-in managers in
 * a fixed order. It signals the event even if that fails, so WaitIntialized callers are always
 * released. Callers fetch managers with GetManager<T> using the same interface type,
 * ClearCacheManager empties any caching managers, and DisposeAllManagers disposes every registered
 * manager.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reflection;
using System.Data;
using System.Collections.Generic;
using Alsaren.vCloud.Common.Client.Shared.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Shared.Managers.Local;
using Alsaren.vCloud.Common.Client.Shared.Managers.vCloudClient;
using Alsaren.vCloud.Common.Client.Shared.Managers.Account;
using Alsaren.vCloud.Common.Client.Shared.Managers.Community;
using Alsaren.vCloud.Common.Client.Shared.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid.CarotidMeasure;
using Alsaren.vCloud.Common.Client.Shared.Managers.Carotid;
using Alsaren.vCloud.Common.Client.Shared.Managers.AIDiagnosis;
using Alsaren.vCloud.Common.Client.Shared.Managers.Remedical;
using Alsaren.vCloud.Common.Client.Shared.Managers.ReportTemplate;
using Alsaren.vCloud.Common.Client.Shared.Managers.Report;
using Alsaren.vCloud.Common.Client.Shared.Managers.Share;
using Alsaren.vCloud.Common.Client.Shared.Managers.WorkOrder;
using Alsaren.vCloud.Common.Client.Shared.Managers.Training;
using Alsaren.vCloud.Common.Client.Shared.Managers.DiagnosisTerm;
using Alsaren.vCloud.Common.Client.Shared.Managers.Guide;
using Alsaren.vCloud.Common.Client.Shared.Managers.Teaching;
using Alsaren.vCloud.Common.Client.Shared.Managers.BasicDataManager;
using Alsaren.vCloud.Common.Client.Shared.Managers.AfterSales;
using Alsaren.vCloud.Common.Client.Shared.Managers.DataStatistics;
using Alsaren.vCloud.Common.Client.Shared.Managers.RemoteDiagnosis;
using Alsaren.IUS.Common.Utilities;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Client;

namespace Alsaren.vCloud.Common.Client.Shared.Managers
{
    public class AppManager
    {
        #region Singlton

        private static AppManager _instance = null;

        public static string FenritorFolderName = "Alsaren.VCloud";

        /// <summary>
        /// Creates the shared instance lazily on first access; later accesses return that same
        /// object.
        /// </summary>
        public static AppManager Instance => _instance ?? (_instance = new AppManager());

        /// <summary>
        /// Settable only from within this assembly.
        /// </summary>
        public static string FenritorFolder { get; internal set; }

        #endregion

        #region Variables

        /// <summary>
        /// Static, so it records whether registration has completed. It is set only after the last
        /// manager is registered.
        /// </summary>
        private static bool _initialized = false;

        /// <summary>
        /// Keys are the generic type argument given at registration, not the runtime type of the
        /// instance.
        /// </summary>
        private readonly Dictionary<Type, IClientManager> _managers = new Dictionary<Type, IClientManager>();
        /// <summary>
        /// Stays null unless Start is called with initializeWaitEvent true, in which case waiting
        /// becomes a no-op.
        /// </summary>
        private static ManualResetEvent _initializEvent;

        public AppManager()
        {
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Must run before Initialize for the wait event to be of use. Calling it with
        /// initializeWaitEvent true after Initialize replaces the signaled event with an unsignaled
        /// one, and WaitIntialized would then block until Initialize runs again.
        /// </summary>
        public void Start(bool hasPermission = true, bool initializeWaitEvent = false)
        {
            if (hasPermission)
            {
                Logger.WriteLineInfo(string.Format("App current version:{0}", GetType().Assembly.GetName().Version));
            }

            if (initializeWaitEvent)
            {
                _initializEvent = new ManualResetEvent(false);
            }
        }

        public void RegisterManager<T>(T instance) where T : IClientManager
        {
            // Uses the compile-time T. For example, RegisterManager(new LocalDataManager())
            // without an explicit type argument would be keyed by LocalDataManager, and
            // GetManager<ILocalDataManager> would then throw.
            var type = typeof(T);
            if (_managers.ContainsKey(type))
            {
                throw new DuplicateNameException("Type " + type.Name + " already exists.");
            }
            _managers[type] = instance;
            Logger.WriteLineInfo("AppManager Manager " + type.Name + " registerd");
        }

        /// <summary>
        /// Reads each supported language's JSON from the assembly's embedded resources and hands
        /// the text to TranslateHelper.
        /// </summary>
        internal void LoadLanguageResource()
        {
            var assemblyName = GetType().Assembly.GetName().Name;

            foreach (var language in TranslateHelper.SupportedLanguages)
            {
                // For an assembly named A and a language L, this looks for the resource
                // "A.Common.Languages.L.json".
                var lanFilePath = assemblyName + ".Common.Languages." + language + ".json";
                using (var stream = GetType().Assembly.GetManifestResourceStream(lanFilePath))
                {
                    // A language with no embedded file is skipped without error.
                    if (stream != null)
                    {
                        var streamReader = new StreamReader(stream);
                        var content = streamReader.ReadToEnd();
                        TranslateHelper.AddLanguageResource(language, content);
                    }
                }
            }

            // Called once, after every available language has been added.
            TranslateHelper.Translate(string.Empty);
        }

        /// <summary>
        /// Disposes the manager before removing its entry, and throws if the type was never
        /// registered.
        /// </summary>
        private void UnRegisterManager<T>() where T : IClientManager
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
            // Walks the entries in reverse of the dictionary's enumeration order. Entries are not
            // removed afterwards, so GetManager still returns the disposed instances.
            foreach (var managerDic in _managers.Reverse())
            {
                // Each manager is disposed inside its own try, so one failure is logged and the
                // remaining managers are still disposed.
                try
                {
                    Logger.WriteLineInfo("Disposing - " + managerDic.Key?.Name);

                    managerDic.Value.Dispose();
                    Logger.WriteLineInfo("Disposed - " + managerDic.Key?.Name);
                }
                catch (Exception ex)
                {
                    Logger.WriteLineError($"Dispose Manager {managerDic.Key} failed, ex: {ex}");
                }
            }
        }

        /// <summary>
        /// Looks up the exact type T. Throws when nothing was registered under it, for example
        /// ILocalServerManager on a build that is not all-in-one.
        /// </summary>
        public T GetManager<T>() where T : IClientManager
        {
            var type = typeof(T);
            if (_managers.ContainsKey(type))
            {
                return (T)_managers[type];
            }
            else
                throw new NullReferenceException($"Can not find instance for type{type}");
        }

        /// <summary>
        /// Errors from any step are logged rather than rethrown. Managers registered before the
        /// failure stay registered.
        /// </summary>
        public void Initialize(IPlatformManager platformManager)
        {
            try
            {
                Logger.WriteLineInfo("AppManager Initialize begin");

                platformManager.InitializeCommon();

                platformManager.LoadThemesResources();

                RegisterCommonManagers(platformManager);
            }
            catch (Exception ex)
            {
                Logger.WriteLineError(string.Format("Initialize Error:{0}", ex));
            }
            // Set after the try/catch so that waiters are released whether initialization
            // succeeded or failed.
            _initializEvent?.Set();
            Logger.WriteLineInfo("AppManager Initialize end");
        }
        /// <summary>
        /// Blocks until Initialize sets the event. Because it is a ManualResetEvent, later calls
        /// return at once.
        /// </summary>
        public void WaitIntialized()
        {
                Logger.WriteLineDebug("WaitIntialized begin");
                _initializEvent?.WaitOne();
                Logger.WriteLineDebug("WaitIntialized end");
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Takes a snapshot list first, then calls ClearCache on every registered manager that
        /// implements ICacheManager.
        /// </summary>
        public void ClearCacheManager()
        {
            var cacheManags = _managers.Values.OfType<ICacheManager>().ToList();
            cacheManags.ForEach(m => m.ClearCache());
        }

        private void RegisterCommonManagers(IPlatformManager platformManager)
        {
            // If an earlier attempt threw partway through, this flag is still false. A repeat call
            // then throws DuplicateNameException on the platform manager, which is already
            // present.
            if (_initialized)
            {
                Logger.WriteLineInfo("Has been Initialized");
            }
            else
            {
                // Registered under IPlatformManager, the parameter's declared type. It comes first
                // because GetSystemTermFilePath looks it up.
                RegisterManager(platformManager);
                RegisterManager<ILocalDataManager>(new LocalDataManager());

                var clientConfigurationManager = new ClientConfigurationManager();
                RegisterManager<IClientConfigurationManager>(clientConfigurationManager);

                // The configuration manager is created and registered first so this flag can
                // decide whether a local server manager exists at all.
                if (clientConfigurationManager.IsAllInOneVersion)
                    RegisterManager<ILocalServerManager>(new LocalServerManager());

                RegisterManager<ISystemManager>(new SystemManager());
                // Runs after the configuration and system managers are registered, so they can be
                // fetched with GetManager during this call.
                platformManager.ShowSplashWindow();

                RegisterManager<IUIManager>(new UIManager());

                // Called once UIManager is registered and before any of the client, account or
                // exam managers exist.
                platformManager.RegisterPageCreators();

                RegisterManager<IvCloudClientManager>(new vCloudClientManager());

                RegisterManager<ILoginManager>(new LoginManager());
                RegisterManager<IAccountManager>(new AccountManager());
                RegisterManager<IRegisterAccountManager>(new RegisterAccountManager());
                RegisterManager<IMessageManager>(new MessageManager());
                RegisterManager<IGroupManager>(new GroupManager());
                RegisterManager<IContactsManager>(new ContactsManager());
                RegisterManager<ILiveTalkingManager>(new LiveTalkingManager());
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
                // Receives GetSystemTermFilePath as a delegate, so each path is resolved when the
                // term manager asks for it.
                RegisterManager<IDiagnosisTermManager>(new DiagnosisTermManager(GetSystemTermFilePath, ""));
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
                RegisterManager<IRtcChatLiveManager>(new RtcChatLiveManager());
                RegisterManager<IRemoteDiagnosisManager>(new RemoteDiagnosisManager());
                RegisterManager<IConsultationReportManager>(new ConsultationReportManager());

                // Runs only after every built-in manager is registered.
                platformManager.RegisterPluginCreators();
                Logger.WriteLineInfo("AppManager RegisterPluginCreators Register end");
                // Reached only when every registration above succeeded.
                _initialized = true;
            }
        }

        /// <summary>
        /// Builds a terms file path under the platform's TermsFolder. With TermsFolder "T",
        /// template "Abdomen" and language "en", it returns T/Abdomen/en.json.
        /// </summary>
        private string GetSystemTermFilePath(string selectedTemplateName, string language)
        {
            var platformManager = GetManager<IPlatformManager>();
            // For carotid OEM builds the template name is ignored, so the same inputs give
            // T/vCarotid/en.json.
            if (platformManager.IsCarotidOem)
            {
                return Path.Combine(platformManager.TermsFolder, "vCarotid", language + ".json");
            }
            return Path.Combine(platformManager.TermsFolder, selectedTemplateName, language + ".json");
        }

        #endregion
    }
}
