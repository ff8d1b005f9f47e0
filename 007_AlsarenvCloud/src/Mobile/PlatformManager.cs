/*
 * Adapts the shared client core to the mobile app: one object that hands the core its folders,
 * device helpers and app-lifecycle actions. The host builds it through the long constructor,
 * passing helper objects and delegates that it keeps and later calls for sharing, restart, status
 * bar, screen wake and similar requests. Folder properties are worked out from the single root
 * path given at construction. RegisterPageCreators and RegisterPluginCreators fill the UI manager
 * and the plugin container with factories, so view-model interfaces and plugin types can be turned
 * into mobile pages and plugin objects. Desktop-only features get fixed answers here: null, false,
 * an empty list or a method that does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alsaren.vCloud.Common.Client.Common;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Models;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Training;
using Alsaren.IUS.Common.Client;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Account;
using Alsaren.vCloud.Common.Client.Plugins.Account.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.AfterSales.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.CRM;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.DiagnosisTerm;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage;
using Alsaren.vCloud.Common.Client.Plugins.FrontPage.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Guide.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.ReportTemplate;
using Alsaren.vCloud.Common.Client.Plugins.Teaching.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Training;
using Alsaren.vCloud.Common.Client.Plugins.Training.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.WorkOrder;
using Alsaren.vCloud.Protocol.Infrastructures;
using Alsaren.vCloud.Mobile.Interface.ViewModel;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Pages;
using Alsaren.vCloud.Mobile.View.Pages.Account;
using Alsaren.vCloud.Mobile.View.Pages.Account.AssignTerminal;
using Alsaren.vCloud.Mobile.View.Pages.Chat;
using Alsaren.vCloud.Mobile.View.Pages.Common;
using Alsaren.vCloud.Mobile.View.Pages.CRM;
using Alsaren.vCloud.Mobile.View.Pages.DiagnoseTerm;
using Alsaren.vCloud.Mobile.View.Pages.FrontPage;
using Alsaren.vCloud.Mobile.View.Pages.Guide;
using Alsaren.vCloud.Mobile.View.Pages.Live;
using Alsaren.vCloud.Mobile.View.Pages.RecoverPassword;
using Alsaren.vCloud.Mobile.View.Pages.Remedical;
using Alsaren.vCloud.Mobile.View.Pages.Training;
using Alsaren.vCloud.Mobile.View.Pages.Training.Video;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.LiveUS.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Teaching;
using Alsaren.vCloud.Common.Client.Plugins.WorkOrder.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.IUS.Common;

using Alsaren.vCloud.Report.Shared.Interfaces;
namespace Alsaren.vCloud.Mobile
{
    /// <summary>
    /// Every dependency comes in from outside, and the class does no platform work of its own. Each
    /// call is either a stored value, a path built on demand or a forward to a delegate.
    /// </summary>
    public class PlatformManager : Common.Client.Common.Interfaces.IPlatformManager
    {
        /// <summary>
        /// Delegates supplied by the host. They are called with plain Invoke and no null check,
        /// except _keepScreenWake and _statusBarVisibleChange, which use ?.Invoke.
        /// </summary>
        private readonly Action _shutdownApp;
        private readonly Func<Task> _restartApp;
        private readonly Action _moveAppToBackground;
        private readonly Func<string> _getFontFolder;
        private readonly Action<bool> _keepScreenWake;
        private readonly Action<bool> _statusBarVisibleChange;
        private readonly Func<IHintMessageIndicator> _hintMessageIndicator;
        /// <summary>
        /// Starts true, so setting StatusBarVisible to true before any change does not fire the
        /// callback.
        /// </summary>
        private bool _statusBarVisible = true;
        private readonly Action<ShareInfo> _share;
        private readonly Func<AppEnum, bool> _isInstalledApp;
        /// <summary>
        /// Starts false; see LockScreenBright.
        /// </summary>
        private bool _lockScreenBright;

        /// <summary>
        /// Only the other constructor sets the delegates and RootFolderPath. With this one they
        /// stay null, so Share, IsInstalledApp, FontFolder and the Application* methods throw
        /// NullReferenceException. Every folder property built on VCloudFolder fails when
        /// Path.Combine gets a null root.
        /// </summary>
        public PlatformManager()
        {
            
        }

        /// <summary>
        /// Stores the host's helpers and delegates and builds the dispatcher and the setting,
        /// dialog and user-setting helpers itself.
        /// </summary>
        public PlatformManager(Action shutdownApp, string dataFolderPath,
            IDbHelper dbHelper, IImageHelper imageHelper, Func<IHintMessageIndicator> hintMessageIndicator, IContactsHelper contactsHelper, IKeyboardHelper keyboardHelper, IPushHelper pushHelper, IMediaHelper mediaHelper, IAudioPlayHelper audioPlayHelper, ICameraHelper cameraHelper, ILivePlayManager livePlayManager, IAudioPlayer audioPlayer, OSType osType, IQrCodeImageCreator codeImageCreator, Action moveAppToBackground, Action<Action> uiInvoke, Func<string> getFontFolder, float scale, Func<Task> restartApp, Action<bool> keepScreenWake, Action<bool> statusBarVisibleChange, IPermissionsHelper permissionsHelper, Action<ShareInfo> share, Func<AppEnum, bool> isInstalledApp)
        {
            OSType = osType;
            _shutdownApp = shutdownApp;
            _hintMessageIndicator = hintMessageIndicator;
            // Must come before the DefaultReportTemplateFolder assignment below, because
            // VCloudFolder is built from RootFolderPath.
            RootFolderPath = dataFolderPath;
            DbHelper = dbHelper;
            ImageHelper = imageHelper;
            ContactsHelper = contactsHelper;
            KeyboardHelper = keyboardHelper;
            PushHelper = pushHelper;
            MediaHelper = mediaHelper;
            AudioPlayHelper = audioPlayHelper;
            CameraHelper = cameraHelper;
            LivePlayManager = livePlayManager;
            // Wraps the host's uiInvoke callback, which is how core code reaches the UI thread
            // through MainDispatcher.
            MainDispatcher = new MainDispatcher() { UIInvoke = uiInvoke };
            SettingHelper = new SettingFileHelper();
            // Receives this instance while construction is still running. Members assigned further
            // down, such as DefaultReportTemplateFolder, PermissionsHelper and AudioPlayer, are
            // not yet set at that point.
            UserCommonSettingHelper = new UserCommonSettingFileHelper(this);
            DialogHelper = new DialogHelper();
            QrCodeImageCreator = codeImageCreator;
            _moveAppToBackground = moveAppToBackground;
            _getFontFolder = getFontFolder;
            _keepScreenWake = keepScreenWake;
            _statusBarVisibleChange = statusBarVisibleChange;
            Scale = scale;
            // Worked out once here, unlike the other folder properties, which are rebuilt on every
            // read. For example, a root of "/data/app" gives
            // "/data/app/<FenritorFolderName>/ReportTemplates". It can be replaced later through
            // its setter.
            DefaultReportTemplateFolder = Path.Combine(VCloudFolder, "ReportTemplates");
            _restartApp = restartApp;
            PermissionsHelper = permissionsHelper;
            _share = share;
            _isInstalledApp = isInstalledApp;
            AudioPlayer = audioPlayer;
        }

        public OSType OSType { get; }
        /// <summary>
        /// Not set anywhere in this class; it stays false unless the host assigns it.
        /// </summary>
        public bool IsIos16 { get; set; } = false;
        /// <summary>
        /// A fixed value that does not depend on OSType. RegisterPluginCreators passes it to
        /// TrainingPlugin.
        /// </summary>
        public LoginSource LoginSource => LoginSource.Android;
        /// <summary>
        /// A dotted resource-style name, not a file path; ImageResourceFullFolder below is the
        /// on-disk counterpart.
        /// </summary>
        public string ImageResourceFolder => "Resource.Images";

        public string ImageResourceFullFolder => System.IO.Path.Combine(VCloudFolder, "Images");

        /// <summary>
        /// Base for every data folder below. Each read calls Path.Combine again, so a value taken
        /// from AppManager.FenritorFolderName is read at access time.
        /// </summary>
        public string VCloudFolder => Path.Combine(RootFolderPath, AppManager.FenritorFolderName);
        /// <summary>
        /// Built-in terms live under DiagnosticTerms/US, and user-defined XML terms live under a
        /// separate UserDefined branch with the same sub-path, so the two sets stay apart.
        /// </summary>
        public string TermsFolder => Path.Combine(VCloudFolder, "DiagnosticTerms", "US");
        public string UserDefinedXmlTermsFolder => Path.Combine(VCloudFolder, "UserDefined", "DiagnosticTerms", "US");
        public string DownloadFileCacheFolder => Path.Combine(VCloudFolder, "DownloadFileCache");
        /// <summary>
        /// Plain settable values with no default; they are null until someone assigns them.
        /// </summary>
        public string AccountIdFolder { get; set; }

        private string _appRootFolderPath;
        
        public string DefaultReportTemplateFolder { get; set; }

        /// <summary>
        /// Calls the host's status-bar callback only when the value actually changes. Repeated sets
        /// with the same value do nothing, and a missing callback is skipped.
        /// </summary>
        public bool StatusBarVisible
        {
            get => _statusBarVisible;
            set
            {
                if (_statusBarVisible != value)
                {
                    _statusBarVisible = value;
                    _statusBarVisibleChange?.Invoke(value);
                }
            }
        }

        public float Scale { get; }
        public string RootFolderPath { get; }

        /// <summary>
        /// On Android this returns whatever was last assigned, which is null before the first
        /// assignment. On every other OSType it ignores the stored value and returns
        /// RootFolderPath.
        /// </summary>
        public string AppRootFolderPath
        {
            get
            {
                if (OSType == OSType.Android)
                {
                    return _appRootFolderPath;
                }

                return RootFolderPath;
            }
            set
            {
                // The setter stores the value on any OS, but the getter only reads it back on
                // Android.
                if (_appRootFolderPath != value)
                {
                    _appRootFolderPath = value;
                }
            }
        }

        /// <summary>
        /// Get-only values fixed by the constructor. SettingHelper, UserCommonSettingHelper,
        /// DialogHelper and MainDispatcher are created here, and the others are the host's objects.
        /// </summary>
        public IMainDispatcher MainDispatcher { get; }
        public IDbHelper DbHelper { get; }
        public IImageHelper ImageHelper { get; }
        public ISettingHelper SettingHelper { get; }
        public IUserSettingHelper UserCommonSettingHelper { get; }
        public IContactsHelper ContactsHelper { get; }
        public IDialogHelper DialogHelper { get; }
        public IKeyboardHelper KeyboardHelper { get; }
        public IQrCodeImageCreator QrCodeImageCreator { get; }
        public IPushHelper PushHelper { get; }
        public IMediaHelper MediaHelper { get; }
        public IAudioPlayHelper AudioPlayHelper { get; }
        public ICameraHelper CameraHelper { get; }

        /// <summary>
        /// Same change-only pattern as StatusBarVisible. Setting true asks the host, through
        /// _keepScreenWake, to keep the screen on, and false releases it. The callback runs only
        /// when the value actually changes.
        /// </summary>
        public bool LockScreenBright
        {
            get => _lockScreenBright;
            set
            {
                if (_lockScreenBright != value)
                {
                    _lockScreenBright = value;
                    _keepScreenWake?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Calls the host delegate on every read rather than caching the result.
        /// </summary>
        public string FontFolder => _getFontFolder.Invoke();
        public ILivePlayManager LivePlayManager { get; }
        /// <summary>
        /// DeviceManager, ReportPreviewImagesGenerater and InteligentAudioManager have no setter
        /// and no assignment in this class, so they read as null here.
        /// </summary>
        public IDeviceManager DeviceManager { get; }
        public IAudioPlayer AudioPlayer { get; }
        public IReportPreviewImagesGenerater ReportPreviewImagesGenerater { get; }
        public IPermissionsHelper PermissionsHelper { get; }
        /// <summary>
        /// Fixed answers for this platform: not a Carotid OEM build, and no system-test or
        /// speed-test helper, so callers get null.
        /// </summary>
        public bool IsCarotidOem => false;
        public ISystemTestHelper SystemTestHelper => null;
        public string UserDataFolder { get; set; }
        public ISpeedTestHelper SpeedTestHelper => null;

        public IInteligentAudioManager InteligentAudioManager { get; }

        /// <summary>
        /// Passes the request straight to the host's share delegate.
        /// </summary>
        public void Share(ShareInfo shareInfo)
        {
            _share.Invoke(shareInfo);
        }

        /// <summary>
        /// The host's delegate decides whether the given app is installed; nothing is cached.
        /// </summary>
        public bool IsInstalledApp(AppEnum app)
        {
            return _isInstalledApp.Invoke(app);
        }

        /// <summary>
        /// These three initialisation hooks are empty on mobile.
        /// </summary>
        public void InitializeLanguage()
        {
        }

        public void InitializeCommon()
        {
        }
        
        public void LoadThemesResources()
        {
        }

        /// <summary>
        /// AppManager.Instance must already provide an IUIManager when this runs. The hint-message
        /// factory is registered first, then one factory per view-model interface. Each factory
        /// builds a new page each time it is invoked.
        /// </summary>
        public void RegisterPageCreators()
        {
            var uiManager = AppManager.Instance.GetManager<IUIManager>();
            uiManager.RegisterHintMessageIndicatorCreator(_hintMessageIndicator);
            uiManager.RegisterPageCreator<ILoginPageViewModel>(() => new LoginPage());
            uiManager.RegisterPageCreator<IAlsarenDisplayPageViewModel>(() => new AlsarenDisplayPage());
            uiManager.RegisterPageCreator<IRegisterAccountViewModel>(() => new RegisterPage());
            uiManager.RegisterPageCreator<IScanQrCodePageViewModel>(() => new ScanQrCodePage());
            uiManager.RegisterPageCreator<IAddFriendsPageViewModel>(() => new AddFriendsPage());
            uiManager.RegisterPageCreator<IContactProfilePageViewModel>(() => new ContactProfilePage());
            uiManager.RegisterPageCreator<ITerminalVideoPageViewModel>(() => new TerminalVideoPage());
            uiManager.RegisterPageCreator<IChatTablePageViewModel>(() => new ChatTablePage());
            uiManager.RegisterPageCreator<IApplyFriendPageViewModel>(() => new ApplyFriendPage());
            uiManager.RegisterPageCreator<ISystemInfoPageViewModel>(() => new SystemInfoPage());
            uiManager.RegisterPageCreator<IShareTerminalsPageViewModel>(() => new ShareTerminalsPage());
            uiManager.RegisterPageCreator<ISystemSettingPageViewModel>(() => new SystemSettingPage());
            uiManager.RegisterPageCreator<INewFriendsPageViewModel>(() => new NewFriendsPage());
            uiManager.RegisterPageCreator<IGroupListPageViewModel>(() => new GroupListPage());
            uiManager.RegisterPageCreator<IAddGroupMemberPageViewModel>(() => new AddGroupMemberPage());
            uiManager.RegisterPageCreator<IDeleteGroupMemberPageViewModel>(() => new DeleteGroupMemberPage());
            uiManager.RegisterPageCreator<IGroupInfoPageViewModel>(() => new GroupInfoPage());
            uiManager.RegisterPageCreator<IGalleryPageViewModel>(() => new GalleryPage());
            uiManager.RegisterPageCreator<IImageDisplayPageViewModel>(() => new ImageDisplayPage());
            uiManager.RegisterPageCreator<IContactsListPageViewModel>(() => new ContactsListPage());
            uiManager.RegisterPageCreator<IChooseTerminalPageViewModel>(() => new ChooseTerminalPage());
            // Several page names differ from their view-model names, for example filter →
            // ExamSearchPage, remedical → ShareRemedicalPage and after-sales →
            // AfterSalesTerminalsView. Search by interface when tracing which page a view model
            // gets.
            uiManager.RegisterPageCreator<IFilterPageViewModel>(() => new ExamSearchPage());
            uiManager.RegisterPageCreator<INewPreviewReportPageViewModel>(() => new PreviewReportPage());
            uiManager.RegisterPageCreator<IReportsPageViewModel>(() => new ReportsPage());
            uiManager.RegisterPageCreator<IAlterPasswordPageViewModel>(() => new AlterPasswordPage());
            uiManager.RegisterPageCreator<IRemedicalPageViewModel>(() => new ShareRemedicalPage());
            uiManager.RegisterPageCreator<IMyInfoPageViewModel>(() => new MyInfoPage());
            uiManager.RegisterPageCreator<IAlterAvatarPageViewModel>(() => new AlterAvatarPage());
            uiManager.RegisterPageCreator<IAfterSalesPageViewModel>(() => new AfterSalesTerminalsView());
            uiManager.RegisterPageCreator<IRemoteServiceLiveViewModel>(() => new RemoteServiceLiveView());
            uiManager.RegisterPageCreator<IMyTerminalPageViewModel>(() => new MyTerminalPage());
            uiManager.RegisterPageCreator<INewReportEditorPageViewModel>(() => new ReportDesignPage());
            uiManager.RegisterPageCreator<ISelectReportImagesPageViewModel>(() => new SelectReportImagesPage());
            uiManager.RegisterPageCreator<IPatientPageViewModel>(() => new PatientPage());
            uiManager.RegisterPageCreator<IAddNewTerminalViewModel>(() => new AddNewTerminalPage());
            uiManager.RegisterPageCreator<ITermCarouselPageViewModel>(() => new TermCarouselPage());
            uiManager.RegisterPageCreator<IShareExamRecordPageViewModel>(() => new ShareExamRecordPage());
            uiManager.RegisterPageCreator<IShareExamRecordToFriendsPageViewModel>(() => new ShareExamRecordToFriendsPage());
            uiManager.RegisterPageCreator<IAlterTerminalImageViewModel>(() => new AlterTerminalImagePage());
            uiManager.RegisterPageCreator<IPreviewAvatarPageViewModel>(() => new PreviewAvatarPage());
            uiManager.RegisterPageCreator<ISelectOrganizationPageViewModel>(() => new SelectOrganizationPage());
            uiManager.RegisterPageCreator<ICourseDetailPageViewModel>(() => new CourseDetailPage());
            uiManager.RegisterPageCreator<IPreviewTerminalCoverPageViewModel>(() => new PreviewTerminalImagePage());
            uiManager.RegisterPageCreator<ITerminalInfoPageViewModel>(() => new TerminalInfoPage());
            uiManager.RegisterPageCreator<IStudentCourseLivePageViewModel>(() => new CourseLivePage());
            uiManager.RegisterPageCreator<IMyQrCodePageViewModel>(() => new MyQrCodePage());
            uiManager.RegisterPageCreator<IHeadImagePreviewViewModel>(() => new PreviewContactAvatarPage());
            uiManager.RegisterPageCreator<IReportsListViewModel>(() => new ShareReportsPage());
            uiManager.RegisterPageCreator<IServerSettingPageViewModel>(() => new ServerSettingPage());
            uiManager.RegisterPageCreator<IVideoDetailPageViewModel>(() => new VideoDetailPage());
            // The video-player view model maps to VideoLivePage, and exam video playback
            // (IExamPlayVideoViewModel) maps to MediaPlayerPage.
            uiManager.RegisterPageCreator<IVideoPlayerPageViewModel>(() => new VideoLivePage());
            uiManager.RegisterPageCreator<IExamVideoItemsViewModel>(() => new DealerAssessmentVideosPage());
            uiManager.RegisterPageCreator<ITerminalGuidePageViewModel>(() => new TerminalGuidePage());
            uiManager.RegisterPageCreator<IRecoverPasswordPageViewModel>(() => new RecoverPasswordPage());
            uiManager.RegisterPageCreator<ITerminalSettingPageViewModel>(() => new TerminalSettingPage());
            uiManager.RegisterPageCreator<IChangeTerminalCoverPageViewModel>(() => new ChangeTerminalCoverPage());
            uiManager.RegisterPageCreator<IBuyCourseViewModel>(() => new BuyCoursePage());
            uiManager.RegisterPageCreator<IBuyVideoViewModel>(() => new BuyVideoPage());
            uiManager.RegisterPageCreator<ITrainingPaymentViewModel>(() => new TrainingPaymentPage());
            uiManager.RegisterPageCreator<ITrainingPayPopupViewModel>(() => new TrainingPayPopupPage());
            uiManager.RegisterPageCreator<ITrainingServiceAgreementViewModel>(() => new TrainingServiceAgreementPage());
            // Chat recipient and initiator view models map to the live-talking receiver and sender
            // pages.
            uiManager.RegisterPageCreator<IChatRecipientPageViewModel>(() => new LiveTalkingReceiverPage());
            uiManager.RegisterPageCreator<IChatInitiatorPageViewModel>(() => new LiveTalkingSenderPage());
            uiManager.RegisterPageCreator<IAnswerContestPageViewModel>(() => new AnswerContestPage());
            uiManager.RegisterPageCreator<IDealerAssessmentPageViewModel>(() => new DealerAssessmentPage());
            uiManager.RegisterPageCreator<IExamPlayVideoViewModel>(() => new MediaPlayerPage());
            uiManager.RegisterPageCreator<ILectureContestPageViewModel>(() => new LectureContestPage());
            uiManager.RegisterPageCreator<ILectureContestDetailViewModel>(() => new LectureContestDetailPage());
            uiManager.RegisterPageCreator<ITerminalsPageViewModel>(() => new TerminalsPage());
            uiManager.RegisterPageCreator<IUserDocumentPageViewModel>(() => new UserDocumentPage());
            uiManager.RegisterPageCreator<IPrivacyPolicyAgreePageViewModel>(() => new PrivacyPolicyAgreePage());
            uiManager.RegisterPageCreator<IWonderfulCaseListViewModel>(() => new WonderfulCaseListPage());
            uiManager.RegisterPageCreator<IWonderfulCaseViewModel>(() => new WonderfulCasePage());
            uiManager.RegisterPageCreator<ICrmViewModel>(() => new CrmPage());
            uiManager.RegisterPageCreator<IBlankPageViewModel>(() => new BlankPage());
        }
        
        /// <summary>
        /// Returns null for every icon, so no platform icon bytes are available.
        /// </summary>
        public byte[] GetSystemIcon(SystemIcon systemIcon)
        {
            return null;
        }

        /// <summary>
        /// Returns a new empty list on each call rather than null, so callers can enumerate it
        /// directly.
        /// </summary>
        public IEnumerable<string> GetStorageDisk()
        {
            return new List<string>();
        }

        /// <summary>
        /// Fills the static ClientPluginContainer with one factory per PluginType, nine in all.
        /// Community uses the mobile-specific MobileCommunityPlugin, and Training is built with
        /// this class's LoginSource.
        /// </summary>
        public void RegisterPluginCreators()
        {
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.Remedical, () => new RemedicalPlugin());
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.Community, () => new MobileCommunityPlugin());
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.Live, () => new LiveTerminalPlugin());
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.WorkOrder, () => new WorkOrderPlugin());
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.DiagnosisTerm, () => new DiagnosisTermPlugin());
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.Training, () => new TrainingPlugin(LoginSource));
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.Teaching, () => new TeachingPlugin());
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.ReportTemplate, () => new ReportTemplatePlugin());
            ClientPluginContainer.RegisterClientPluginCreator(PluginType.FrontPage, () => new FrontPagePlugin());
        }

        /// <summary>
        /// No splash window on this platform.
        /// </summary>
        public void ShowSplashWindow()
        {
            
        }

        /// <summary>
        /// Nothing to release: the class owns no handles, and the host's helpers are not disposed
        /// here.
        /// </summary>
        public void Dispose()
        {

        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Returns null, like the overload that takes a SystemIcon.
        /// </summary>
        public byte[] GetSystemIcon()
        {
            return null;
        }

        /// <summary>
        /// Calls the host's shutdown delegate; how the app actually closes is up to the host.
        /// </summary>
        public void ApplicationShutdown()
        {
            _shutdownApp.Invoke();
        }

        public void ApplicationMoveToBackground()
        {
            _moveAppToBackground.Invoke();
        }

        /// <summary>
        /// The Task returned by the host's restart delegate is discarded. This method returns once
        /// the delegate hands back its task, not when the restart completes.
        /// </summary>
        public void ApplicationRestart()
        {
            _restartApp.Invoke();
        }

        /// <summary>
        /// Returns null for any input, so there is no live data source conversion here.
        /// </summary>
        public LiveDataSourceInfo ConvertLiveDataSourceParameter(object obj)
        {
            return null;
        }

        /// <summary>
        /// Auto-start registration and removal are no-ops on this platform.
        /// </summary>
        public void RegisterAutoStartup(string appName)
        {
        }

        public void UnRegisterAutoStartup(string appName)
        {
        }

        /// <summary>
        /// Does nothing here, and DeviceManager stays null.
        /// </summary>
        public void UpdateDeviceManager()
        {
        }

        /// <summary>
        /// Does nothing with the object it is given.
        /// </summary>
        public void DisposeBitmap(object tempBitmap)
        {
        }

        /// <summary>
        /// Returns null, so no video recorder is provided.
        /// </summary>
        public IVideoRecordHelper CreateVideoRecorder()
        {
            return null;
        }

        /// <summary>
        /// Always reports that no VBox is present.
        /// </summary>
        public bool HasVBox()
        {
            return false;
        }

        /// <summary>
        /// Returns null for any test info, so no live tester is created.
        /// </summary>
        public ILiveTester CreateLiveTester(ILiveTestInfo testInfo)
        {
            return null;
        }
    }
}
