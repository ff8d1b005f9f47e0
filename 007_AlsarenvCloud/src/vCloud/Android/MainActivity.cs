/*
 * Hosts the Android launcher activity that starts the app, checks for older packages, gets storage
 * permission, builds the Xamarin.Forms application and reacts to upgrade events. Startup runs
 * OnCreate, then CheckPermission. That leads either to a chain of uninstall prompts or to the
 * PermissionHelper request, and a successful request lands in RequestPermissionsSuccess. That
 * method starts a background task that builds the PlatformManager with callbacks back into this
 * activity, and LoadApplication runs only after both AppManager and OnCreate have signalled.
 * Per-permission requests block a pool thread on a shared AutoResetEvent that
 * OnRequestPermissionsResult releases. Activity results coded 100, 200 and 300 drive the retry
 * loops for permissions, package install and uninstall.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using CN.Sharesdk.Facebook;
using CN.Sharesdk.Framework;
using CN.Sharesdk.Wechat.Friends;
using CN.Sharesdk.Wechat.Moments;
using Com.Nostra13.Universalimageloader.Cache.Memory;
using Com.Nostra13.Universalimageloader.Cache.Memory.Impl;
using Com.Nostra13.Universalimageloader.Core;
using Com.Nostra13.Universalimageloader.Core.Assist;
using Com.Nostra13.Universalimageloader.Core.Display;
using vCloud.Android.Renderers.Audio;
using Java.IO;
using Java.Lang.Reflect;
using Octane.Xamarin.Forms.VideoPlayer.Android;
using Rg.Plugins.Popup;
using Rg.Plugins.Popup.Services;
using SkiaSharp.Views.Forms;
using vCloud.Android.Utilities;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Client.Enums;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.Interface;
using Alsaren.IUS.Common.Setting.ConfigModel.Serializable.ParameterModels;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Enums;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.Utilities;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Parameter;
using Alsaren.vCloud.Common.Client.Plugins.Community.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Common.Client.Plugins.Remedical.ViewModels;
using Alsaren.vCloud.Mobile;
using Alsaren.vCloud.Mobile.Interface;
using Alsaren.vCloud.Mobile.Utilities;
using Alsaren.vCloud.Mobile.View.Pages;
using Alsaren.vCloud.Protocol.Messages.Upgrade;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Xaml;
using Environment = Android.OS.Environment;
using Intent = Android.Content.Intent;
using Path = System.IO.Path;
using Uri = Android.Net.Uri;
using Permission = Android.Content.PM.Permission;

namespace vCloud.Android
{
    /// <summary>
    /// ConfigurationChanges lists ScreenSize and Orientation, so rotating the device calls
    /// OnConfigurationChanged instead of destroying and recreating this activity and its Forms
    /// application.
    /// </summary>
    [Activity(Label = "Fenritor vCloud", Icon = "@drawable/icon", Theme = "@style/MyTheme",
        MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity, IKeyboardHeightObserver, PermissionInterface
    {
        public int StartAppFlag = 100;
        private PermissionHelper _permissionHelper;
        /// <summary>
        /// Filled by OldVersionsExist and drained one package at a time by UnInstallOldVersion, so
        /// each uninstall prompt handles the next package in the order they were probed.
        /// </summary>
        private Queue<string> _oldVersions = new Queue<string>();
        /// <summary>
        /// Set from the upgrade type when an upgrade popup is shown and read later by
        /// InstallNewPackage to decide whether the unknown-sources prompt offers Cancel.
        /// </summary>
        private bool _isForceUpdate;
        private string _privateFileStoragePath;
        private const string managerStorageSetting = "ACTION_MANAGE_DEFAULT_APPS_SETTINGS";
        private IMediaHelper _mediaHelper;
        private KeyboardHelper _keyboardHelper;
        private KeyboardHeightProvider _keyboardHeightProvider;
        private const int _permissionsRequestCodeCamera = 381;
        private const int _permissionsRequestCodeRecordAudio = 76;
        private const int _permissionsRequestCodeReadContacts = 126;
        private const int _permissionsRequestCodeReadPhoto = 251;
        /// <summary>
        /// Becomes true only in StartXamarinApp; OnResume skips its screen and keyboard work until
        /// then, and OnDestroy kills the process only when it is set.
        /// </summary>
        private bool _initFinished;
        private App _app;
        private ScreenStatus _currentScreenStatus = ScreenStatus.Portrait;
        /// <summary>
        /// Three states for the per-permission requests: null while waiting or when the handle was
        /// released by a result for another code, true when every entry was granted, false when any
        /// was denied.
        /// </summary>
        private bool? _isHavePermissions = null;
        /// <summary>
        /// An AutoResetEvent, so each Set wakes a single waiting request task and then resets by
        /// itself.
        /// </summary>
        private EventWaitHandle _waitPermissionsHandle = new AutoResetEvent(false);
        /// <summary>
        /// A ManualResetEvent that OnCreate sets once, in its try or catch; it stays set, so every
        /// later WaitOne in RequestPermissionsSuccess passes at once.
        /// </summary>
        private ManualResetEvent _appCreateResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Captured in OnCreate before any request is made, and decides whether CreateApp runs in
        /// OnCreate or later in RequestPermissionsSuccess.
        /// </summary>
        private bool _hasPermissionBefore = false;
        private IPlatformManager _platformManager;

        public bool IsRunning { get; private set; }

        public bool IsForground { get; private set; }

        public bool IsStatusBarVisible { get; private set; } = true;

        private IvCloudClientManager _vCloudClientManager;
        private IUpgrader _upgrader;

        /// <summary>
        /// Invoked with every activity result before this class handles codes 100, 200 and 300, so
        /// other code can react to results it started itself.
        /// </summary>
        public Action<int, Result, Intent> OnCRMActivityResult;

        /// <summary>
        /// Storage folders and logging are prepared before base.OnCreate, because the permission
        /// check and the Forms setup that follow both rely on them.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            // Registered before the media helper exists, so the receiver holds the value
            // _mediaHelper has at this moment.
            HomeBtnReceiver recevier = new HomeBtnReceiver(_mediaHelper);
            IntentFilter filter = new IntentFilter("android.intent.action.CLOSE_SYSTEM_DIALOGS");
            RegisterReceiver(recevier, filter);
            SetDefaultFont();

            // Casts the SystemUiFlags value to StatusBarVisibility, the type this property takes
            // in the Android binding.
            Window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.HideNavigation;
            // The field is still empty here, so this call fetches and creates the external
            // Documents files folder.
            _privateFileStoragePath = GetPrivateFileStoragePath();

            AppManager.FenritorFolder = Path.Combine(_privateFileStoragePath, AppManager.FenritorFolderName);

            // Index 0 of GetExternalFilesDirs is the primary external storage; DirectoryDcimFolder
            // is set to its DCIM folder after it is created if missing.
            var directoryCollection = GetExternalFilesDirs(Environment.DirectoryDcim);

            if (!System.IO.Directory.Exists(directoryCollection.FirstOrDefault().Path))
            {
                //create original save image path  
                System.IO.Directory.CreateDirectory(directoryCollection.FirstOrDefault().Path);
            }

            var dcimFolder = directoryCollection.FirstOrDefault()?.Path;
            if (!System.IO.Directory.Exists(dcimFolder))
            {
                System.IO.Directory.CreateDirectory(dcimFolder);
            }
            AppManager.DirectoryDcimFolder = dcimFolder;

            CommonParameters.DataFolder = AppManager.FenritorFolder;

            _permissionHelper = new PermissionHelper(this, this);
            // No denied permission at startup means the app can be built in OnCreate below instead
            // of waiting for the request result.
            _hasPermissionBefore = !_permissionHelper.HasDenniedPermission;

            // The log engine and AppManager.Start get the same flag, so they know from the start
            // whether storage access was already granted.
            var engine = new MobileLogEngine(!_permissionHelper.HasDenniedPermission);
            Logger.RegisterEngine(engine);
            AppManager.Instance.Start(!_permissionHelper.HasDenniedPermission, true);

            // Runs before base.OnCreate; its result is ignored, as it always returns true.
            CheckPermission();

            Logger.WriteLineInfo("MainActivity OnCreate begin");
            // FormsAppCompatActivity reads TabLayoutResource during base.OnCreate, so it has to be
            // assigned first.
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            try
            {
                // Everything from here to the Set is wrapped so that an exception still reaches
                // the Set in the catch and releases RequestPermissionsSuccess.
                base.OnCreate(bundle);
                Logger.WriteLineDebug("MainActivity base.OnCreate(bundle)");


                IsForground = false;
                MainService.MainActivity = this;

                AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledExceptionRaiser;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

                Logger.WriteLineDebug("MainActivity register unhandled exception");

                Popup.Init(this, bundle);

                Logger.WriteLineDebug("MainActivity Rg.Plugins.Popup.Popup.Init");

                // Forms.SetFlags has to be called before Forms.Init for the flag to take effect.
                Forms.SetFlags("UseLegacyRenderers");
                Forms.Init(this, bundle);
                Logger.WriteLineDebug("MainActivity Forms.Init");

                Syncfusion.XForms.Android.PopupLayout.SfPopupLayoutRenderer.Init();
                FormsVideoPlayer.Init();

                // With a permission still denied, language resources are loaded here so the texts
                // used during the permission flow are available.
                if (_permissionHelper.HasDenniedPermission)
                {
                    AppManager.Instance.LoadLanguageResource();
                }

                // Building the app needs Forms.Init to have run, which is why this comes after it
                // and not earlier in OnCreate.
                if (_hasPermissionBefore)
                {
                    CreateApp();
                }

                // This releases RequestPermissionsSuccess, which may be waiting for Forms to be
                // ready. If an exception is thrown earlier in the try block, the catch below
                // releases it instead, so the waits do not block forever.
                _appCreateResetEvent.Set();
                Logger.WriteLineInfo("MainActivity OnCreate end");
            }
            catch (Exception ex)
            {
                // The exception is only logged; the activity stays open and the Set below unblocks
                // any thread waiting for OnCreate.
                Logger.WriteLineInfo($"MainActivity OnCreate ex: {ex}");
                _appCreateResetEvent.Set();
            }
        }

        /// <summary>
        /// Returns the cached path when one is set. Otherwise it uses the first external files
        /// folder for Documents and creates it if absent. On any exception, such as an empty folder
        /// list, it returns the field value unchanged, which can be null.
        /// </summary>
        private string GetPrivateFileStoragePath()
        {
            string privatePath = _privateFileStoragePath;
            try
            {
                if (string.IsNullOrEmpty(_privateFileStoragePath))
                {
                    var directoryCollection = GetExternalFilesDirs(Environment.DirectoryDocuments);
                    var appFolder = directoryCollection.FirstOrDefault().Path;

                    if (!System.IO.Directory.Exists(appFolder))
                    {
                        System.IO.Directory.CreateDirectory(appFolder);
                    }

                    privatePath = appFolder;
                }

                return privatePath;
            }
            catch (Exception)
            {
                // A failure here leaves the caller with whatever the field held, so later
                // Path.Combine calls receive that same value.
                return privatePath;
            }
        }

        /// <summary>
        /// Builds the App and its MainPage without loading it; LoadApplication is called later by
        /// StartXamarinApp once AppManager is ready.
        /// </summary>
        private void CreateApp()
        {
            _app = new App();
            Logger.WriteLineDebug("new app");

            LoadResourceColor();

            // LoadResourceColor runs before the page is created, so colour resources are already
            // set on the App when MainPage builds its views.
            var mainPage = new MainPage();
            Logger.WriteLineDebug("new MainPage");

            _app.MainPage = mainPage;

            // Pages are cached after MainPage is assigned, so the cached pages are created with
            // the App's main page in place.
            mainPage.CachePages();
        }

        /// <summary>
        /// Opens the all-files-access settings screen for this package with request code 400;
        /// OnActivityResult has no branch of its own for 400, so only OnCRMActivityResult sees that
        /// result.
        /// </summary>
        public static void ToPermissionStorageSetting(Context context)
        {
            var intent = new Intent();
            intent.SetAction("android.settings.MANAGE_APP_ALL_FILES_ACCESS_PERMISSION");
            intent.SetData(global::Android.Net.Uri.FromParts("package", context.PackageName, null));
            ((global::Android.App.Activity)context).StartActivityForResult(intent, 400);
        }

        /// <summary>
        /// Picks the colour set from UserCommonSetting.conf under the app folder. When the file
        /// exists, the first value in section 8 of the saved user setting is compared with the
        /// default value of the first parameter of the file's first section. A match applies the
        /// status bar colour (0, 129, 164) and SetVelrilorColorResource. A missing file or no match
        /// applies (122, 196, 239) on API 21 and later, and SetColorResource.
        /// </summary>
        private void LoadResourceColor()
        {
            string velrilorFilePath = Path.Combine(_privateFileStoragePath, AppManager.FenritorFolderName,
                "UserCommonSetting.conf");
            if (System.IO.File.Exists(velrilorFilePath))
            {
                using (StreamReader re = new StreamReader(velrilorFilePath))
                {
                    string content = re.ReadToEnd();

                    List<ISerializableParameterSection> parameterSection =
                        SerializableParameterStruct.AnalysisUserCommonSettingInfo(content);
                    // The file is parsed twice: once as text here and once through
                    // SettingFileHelper.Read, which supplies the user setting whose value is
                    // looked up.
                    var settingFileHelper = new SettingFileHelper();
                    var userSetting = (SectionParameters)settingFileHelper.Read();
                    // The cast and index assume the user setting has at least nine sections and
                    // that the ninth is a SerializableParameterSection; a different layout throws
                    // out of this method and out of CreateApp.
                    var moderns = (SerializableParameterSection)userSetting.Sections[8];

                    var privateFolderLatestTime = moderns.Parameters[0].Value.ToString();
                    var sourceValue = (SourceValue)parameterSection[0].Parameters[0].Value;

                    var appFilePathTimeList = sourceValue.DefaultValue.ToString();
                    // A substring test: the stored value counts as matched when it appears
                    // anywhere in the default value text.
                    if (appFilePathTimeList.Contains(privateFolderLatestTime))
                    {

                        global::Android.Graphics.Color color = new global::Android.Graphics.Color(0, 129, 164);

                        Window.SetStatusBarColor(color);

                        _app.SetVelrilorColorResource();
                    }
                    else
                    {
                        if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
                            //21 means: Android 5
                        {
                            global::Android.Graphics.Color color = new global::Android.Graphics.Color(122, 196, 239);
                            Window.SetStatusBarColor(color);
                        }

                        _app.SetColorResource();
                    }
                }
            }
            else
            {
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= 21)
                    //21 means: Android 5
                {
                    global::Android.Graphics.Color color = new global::Android.Graphics.Color(122, 196, 239);
                    Window.SetStatusBarColor(color);
                }

                _app.SetColorResource();
            }
        }

        /// <summary>
        /// Runs the AppManager setup on a thread-pool task, so RequestPermissionsSuccess returns
        /// without waiting for it. Any exception is logged at info level and the rest of the steps
        /// are skipped, including the service start and the upgrade subscription.
        /// </summary>
        private void StrartTaskToInitialAppManager()
        {
            Task.Run(() =>
            {
                try
                {
                    Logger.WriteLineInfo("Stat task to intialize app manager");

                    // These delegates let shared code ask for single permissions; each one
                    // resolves through the blocking request methods and
                    // OnRequestPermissionsResult.
                    var permissionsHelper = new PermissionsHelper
                    {
                        RequestPermissionsRecordAudio = RequestPermissionsRecordAudio,
                        RequestPermissionsCamera = RequestPermissionsCamera,
                        RequestPermissionsReadContacts = RequestPermissionsReadContacts,
                        RequestPermissionsReadPhoto = RequestPermissionsPhoto,
                        HasPermission = HasPermission,
                    };

                    Logger.WriteLineDebug("MainActivity permissionsHelper");

                    _keyboardHelper = new KeyboardHelper();
                    _mediaHelper = new MediaHelper(this);

                    // The PlatformManager receives this activity's methods as callbacks
                    // (ShutdownApp, MoveToBackground, UIInvoke, RestartApp, KeepScreenWake,
                    // StatusBarChanged, Share and IsInstalledApp), which is how shared code
                    // reaches the platform.
                    _platformManager = new PlatformManager(ShutdownApp, _privateFileStoragePath, new DbHelper(),
                        new ImageHelper(this),
                        () => new HintMessageIndicator(), new ContactsHelper(), _keyboardHelper, new PushHelper(), _mediaHelper,
                        new AudioPlayHelper(this), new CameraHelper(this), new LivePlayerManager(),
                        AudioPlayer.Instance, OSType.Android, new QrCodeImageCreator(), MoveToBackground, UIInvoke,
                        GetFontFolder, Resources.DisplayMetrics.Density, RestartApp, KeepScreenWake, StatusBarChanged,
                        permissionsHelper,
                        Share,
                        IsInstalledApp);

                    // Initialize is called before any GetManager call in this task, as the
                    // managers requested below come from AppManager.
                    AppManager.Instance.Initialize(_platformManager);

                    // Set after Initialize, so any root path AppManager sets during initialization
                    // is replaced with the external storage root.
                    _platformManager.AppRootFolderPath = Environment.ExternalStorageDirectory.AbsolutePath;

                    var loginManager = AppManager.Instance.GetManager<ILoginManager>();

                    InitializeImageLoader();

                    Logger.WriteLineDebug("MainActivity InitializeImageLoader");

                    _keyboardHeightProvider = new KeyboardHeightProvider(this);
                    // Start is posted to the decor view, so it runs on the UI thread after the
                    // view is attached, not on this pool thread.
                    Window.DecorView.RootView.Post(() => { _keyboardHeightProvider.Start(); });

                    _keyboardHeightProvider?.SetKeyboardHeightObserver(this);

                    // Stored on App for shared code; App.Density is also the divisor used by
                    // OnKeyboardHeightChanged.
                    float density = Resources.DisplayMetrics.Density;
                    App.ScreenWidth = Resources.DisplayMetrics.WidthPixels;
                    App.ScreenHeight = Resources.DisplayMetrics.HeightPixels;
                    App.Density = density;

                    // Reads a private field of FormsAppCompatActivity by name; the
                    // null-conditional below skips the write when no field of that name exists.
                    var field = typeof(FormsAppCompatActivity).GetField("_statusBarHeight", BindingFlags.Instance |
                                                                                            BindingFlags
                                                                                                .NonPublic);

                    field?.SetValue(this, 0);

                    var serviceIntent = new Intent(this, typeof(MainService));
                    var innerServiceIntent = new Intent(this, typeof(InnerService));
                    MainService.ServiceIntent = serviceIntent;
                    MainService.InnerServiceIntent = innerServiceIntent;
                    // Both services start only when MainService reports it is not started, so a
                    // second pass does not start them again.
                    if (!MainService.ServiceStarted)
                    {
                        StartService(serviceIntent);
                        StartService(innerServiceIntent);
                    }

                    _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
                    // From here on, every version check result from the upgrader reaches
                    // OnUpgradePackageFound.
                    _vCloudClientManager.Upgrader.NewVersionFound += OnUpgradePackageFound;

                    _upgrader = _vCloudClientManager.Upgrader;

                    var screenStatueManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                    // Gives the screen status manager a way to rotate this activity;
                    // AndroidChangeOrientation applies the change on the UI thread.
                    screenStatueManager.SetPlatFormAction(AndroidChangeOrientation);

                    Logger.WriteLineInfo("Stat task to intialize app manager done!");
                }
                catch (Exception e)
                {
                    // Logged at info level only, so a failed setup leaves no earlier manager calls
                    // undone.
                    Logger.WriteLineInfo($"Task to intialize app manager {e}");
                }
            });
        }

        /// <summary>
        /// Runs through UIInvoke, so the caller blocks until the orientation and flags are applied.
        /// Portrait clears Fullscreen and Landscape adds it, but either flag change happens only
        /// when the platform manager reports the status bar as visible.
        /// </summary>
        private void AndroidChangeOrientation(ScreenStatus screenStatue)
        {
            UIInvoke(() =>
            {
                if (screenStatue == ScreenStatus.Portrait)
                {
                    RequestedOrientation = ScreenOrientation.Portrait;
                    if (_platformManager.StatusBarVisible)
                    {
                        Window.ClearFlags(WindowManagerFlags.Fullscreen);
                    }
                }

                if (screenStatue == ScreenStatus.Landscape)
                {
                    RequestedOrientation = ScreenOrientation.Landscape;
                    if (_platformManager.StatusBarVisible)
                    {
                        Window.AddFlags(WindowManagerFlags.Fullscreen);
                    }
                }
            });
        }

        /// <summary>
        /// Always returns true. Old packages take priority: when any are installed the uninstall
        /// chain runs, and the permission request is made only after that chain ends or is
        /// cancelled.
        /// </summary>
        private bool CheckPermission()
        {
            if (!_permissionHelper.HasDenniedPermission)
            {
                Logger.WriteLineInfo("MainActivity HasPermission");
            }

            // The reflection in CloseAndroidDialog is attempted only above API level 27.
            if ((int)global::Android.OS.Build.VERSION.SdkInt > 27)
            {
                CloseAndroidDialog();
            }

            // OldVersionsExist fills _oldVersions as a side effect, which UnInstallOldVersion then
            // consumes.
            if (!OldVersionsExist())
            {
                _permissionHelper.RequestPermissions();
            }
            else
            {
                UnInstallOldVersion();
                Logger.WriteLineInfo("MainActivity UnInstallOldVersion");
            }

            return true;
        }

        /// <summary>
        /// Probes four fixed package names, in a fixed order, and enqueues each one that is
        /// installed. GetPackageInfo throws NameNotFoundException for a missing package, which is
        /// logged at info level. Other errors are logged as errors and that name is skipped. For
        /// example, with only vCloud.Droid and com.fenritor.vcloud installed, the queue holds those
        /// two in that order and the method returns true.
        /// </summary>
        private bool OldVersionsExist()
        {
            try
            {
                global::Android.Content.PM.PackageInfo pkgInfo = PackageManager.GetPackageInfo("vCloud.Droid", 0);
                if (pkgInfo != null)
                {
                    _oldVersions.Enqueue("vCloud.Droid");
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
                Logger.WriteLineInfo("vCloud.Droid name not found");
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"OldVersionsExist e: {e}");
            }

            try
            {
                global::Android.Content.PM.PackageInfo pkgInfo = PackageManager.GetPackageInfo("FENRITOR.Droid", 0);
                if (pkgInfo != null)
                {
                    _oldVersions.Enqueue("FENRITOR.Droid");
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
                Logger.WriteLineInfo("FENRITOR.Droid name not found");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OldVersionsExist ex: {ex}");
            }

            try
            {
                global::Android.Content.PM.PackageInfo pkgInfo = PackageManager.GetPackageInfo("com.fenritor.vcloud", 0);
                if (pkgInfo != null)
                {
                    _oldVersions.Enqueue("com.fenritor.vcloud");
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
                Logger.WriteLineInfo("com.fenritor.vcloud name not found");
            }
            catch (Exception exc)
            {
                Logger.WriteLineError($"OldVersionsExist ex: {exc}");
            }

            try
            {
                global::Android.Content.PM.PackageInfo pkgInfo =
                    PackageManager.GetPackageInfo("com.fenritor.vcloud.ForceUpgrade", 0);
                if (pkgInfo != null)
                {
                    _oldVersions.Enqueue("com.fenritor.vcloud.ForceUpgrade");
                }
            }
            catch (PackageManager.NameNotFoundException)
            {
                Logger.WriteLineInfo("com.fenritor.vcloud.ForceUpgrade not found");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"OldVersionsExist e: {ex}");
            }

            // True when at least one probed package was found.
            return _oldVersions.Any();
        }

        /// <summary>
        /// Takes the next queued package and shows a dialog that cannot be dismissed without a
        /// choice. OK starts the system uninstall with code 300 when more packages remain, or 100
        /// when this was the last. OnActivityResult then calls this method again, or requests
        /// permissions. With two queued packages, the first uninstall uses 300, the second 100, and
        /// then permissions are requested.
        /// </summary>
        private void UnInstallOldVersion()
        {
            try
            {
                if (_oldVersions.Any())
                {
                    string oldVersion = _oldVersions.Dequeue();
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle(Resource.String.warning);
                    alert.SetMessage(Resource.String.UninstallOldApp);
                    alert.SetPositiveButton(Resource.String.ok, (sender, args) =>
                    {
                        Uri uri = Uri.FromParts("package", oldVersion, null);
                        Intent intent = new Intent("android.intent.action.DELETE", uri);
                        // The count is read when OK is pressed, after Dequeue, so it counts only
                        // the packages still waiting.
                        StartActivityForResult(intent, _oldVersions.Count == 0 ? 100 : 300);
                    });
                    // Cancel abandons the remaining uninstalls and goes straight to the permission
                    // request.
                    alert.SetNegativeButton(Resource.String.cancel, (sender, args) => { _permissionHelper.RequestPermissions(); });
                    alert.SetCancelable(false);
                    alert.Show();
                }
                else
                {
                    _permissionHelper.RequestPermissions();
                }
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"UnInstallOldVersion ex: {e}");
            }
        }

        /// <summary>
        /// Two independent reflection steps on platform classes, each in its own empty catch, so a
        /// member missing on some Android versions leaves startup unaffected.
        /// </summary>
        private void CloseAndroidDialog()
        {
            try
            {
                //从 android.content.pm.PackageParser$Package 类中获取 Constructor 对象
                Java.Lang.Class aClass = Java.Lang.Class.ForName("android.content.pm.PackageParser$Package");
                // Only the constructor taking a single String is looked up and marked accessible;
                // nothing is constructed here.
                Java.Lang.Reflect.Constructor declaredConstructor = aClass.GetDeclaredConstructor(Java.Lang.Class.FromType(typeof(Java.Lang.String)));
                //设置构造方法可访问
                declaredConstructor.Accessible = true;
            }
            catch (Exception)
            {
            }

            try
            {
                //从 android.app.ActivityThread 类中获取 currentActivityThread 方法
                Java.Lang.Class cls = Java.Lang.Class.ForName("android.app.ActivityThread");
                // The static currentActivityThread method is invoked with a null target to get
                // this process's ActivityThread, and the flag is then set on that object.
                Java.Lang.Reflect.Method declaredMethod =
                    cls.GetDeclaredMethod("currentActivityThread");
                //设置方法可以访问
                declaredMethod.Accessible = true;
                //执行 currentActivityThread 方法
                Java.Lang.Object invoke = declaredMethod.Invoke(null);
                //从 android.app.ActivityThread 中获取 mHiddenApiWarningShown 属性
                Java.Lang.Reflect.Field declaredField = cls.GetDeclaredField("mHiddenApiWarningShown");
                //设置 mHiddenApiWarningShown 属性可以访问
                declaredField.Accessible = (true);
                //将 mHiddenApiWarningShown 属性值设置为 true （这样底层代码不往windowManager添加system Ui）
                declaredField.SetBoolean(invoke, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Must run on the UI thread; RequestPermissionsSuccess schedules it with RunOnUiThread
        /// after AppManager and OnCreate have both signalled.
        /// </summary>
        public void StartXamarinApp()
        {
            LoadApplication(_app);
            Logger.WriteLineInfo("MainActivity LoadApplication(_app)");

            // Set only after LoadApplication succeeds; if it throws, OnResume and OnDestroy keep
            // treating the app as not started.
            IsRunning = true;
            _initFinished = true;
        }

        /// <summary>
        /// Clearing Fullscreen shows the status bar and adding it hides it; the flag recorded
        /// afterwards is exposed through IsStatusBarVisible.
        /// </summary>
        private void StatusBarChanged(bool statusBarVisible)
        {
            if (statusBarVisible)
            {
                Window.ClearFlags(WindowManagerFlags.Fullscreen);
            }
            else
            {
                Window.AddFlags(WindowManagerFlags.Fullscreen);
            }

            IsStatusBarVisible = statusBarVisible;
        }

        /// <summary>
        /// Restarting is done by logging off through the login manager with all three flags set to
        /// true.
        /// </summary>
        private async Task RestartApp()
        {
            var loginManager = AppManager.Instance.GetManager<ILoginManager>();
            await loginManager.LogOffAsync(true, true, true);
        }

        /// <summary>
        /// Runs an action on the UI thread and blocks the caller until it finishes. On the main
        /// looper the action runs inline, because waiting there for a posted action would block the
        /// thread that has to run it. An exception thrown by the action is caught and rethrown on
        /// the caller's thread after the wait.
        /// </summary>
        private void UIInvoke(Action action)
        {
            Exception invokeError = null;
            // Created signalled and then reset, so it starts unsignalled and WaitOne returns only
            // after the action's Set.
            var evt = new ManualResetEvent(true);
            evt.Reset();
            Action execAction = () =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    invokeError = e;
                }

                evt.Set();
            };

            if (Looper.MyLooper() == Looper.MainLooper)
            {
                execAction();
            }
            else
            {
                RunOnUiThread(execAction);
            }

            // The event is closed right after the wait, as it is never used again.
            evt.WaitOne();
            evt.Close();

            if (invokeError != null)
            {
                throw invokeError;
            }
        }

        /// <summary>
        /// An async void method, so callers cannot await it; failures are only logged. On API 26
        /// and later without install permission, the user is sent to the unknown-sources screen
        /// with code 200 and the install stops here. OnActivityResult calls this again with the
        /// upgrader's package when that screen returns. Otherwise a view intent for the APK is
        /// started.
        /// </summary>
        private async void InstallNewPackage(string upgradePackage)
        {
            try
            {
                Java.IO.File upgradeFile = new Java.IO.File(upgradePackage);
                Intent intent = new Intent(Intent.ActionView);

                //华为android8.0下跳转系统app来安装apk时活动到了后台，暂时没有找到原因，暂时暴力获得此权限
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= (int)BuildVersionCodes.O)
                {
                    if (!PackageManager.CanRequestPackageInstalls())
                    {
                        // With a forced upgrade only OK is offered; otherwise the user may cancel,
                        // and no install happens.
                        MessageBoxButtonEnum buttonType =
                            _isForceUpdate ? MessageBoxButtonEnum.OK : MessageBoxButtonEnum.OKCancel;

                        Logger.WriteLineInfo($"Force Upgrade:{_isForceUpdate}");

                        IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                        var result = await uiManager.ShowMessageBoxAsync(TranslateHelper.Translate("UpgradeTitle"),
                            TranslateHelper.Translate("UnknownAppSources"), buttonType, null, "", "");
                        // Any other result leaves the package uninstalled until the next upgrade
                        // prompt.
                        if (result == MessageBoxResult.OK || result == MessageBoxResult.Yes)
                        {
                            Intent unKnowintent = new Intent();
                            unKnowintent.SetAction("android.settings.MANAGE_UNKNOWN_APP_SOURCES");
                            unKnowintent.SetData(global::Android.Net.Uri.FromParts("package", PackageName, null));
                            StartActivityForResult(unKnowintent, 200);
                        }

                        return;
                    }
                }

                // On API 24 and later the file is shared through the FileProvider with authority
                // PackageName plus ".fileProvider" and a read grant; older versions use a plain
                // file URI with NewTask.
                if ((int)global::Android.OS.Build.VERSION.SdkInt >= (int)BuildVersionCodes.N)
                {
                    intent.SetFlags(ActivityFlags.GrantReadUriPermission);
                    // The authority has to match a provider declared for this package, or
                    // GetUriForFile throws and the error is only logged.
                    global::Android.Net.Uri contentUri = global::Android.Support.V4.Content.FileProvider.GetUriForFile(ApplicationContext, PackageName + ".fileProvider", upgradeFile);
                    intent.SetDataAndType(contentUri, "application/vnd.android.package-archive");
                }
                else
                {
                    intent.SetDataAndType(Uri.FromFile(upgradeFile), "application/vnd.android.package-archive");
                    intent.SetFlags(ActivityFlags.NewTask);
                }

                StartActivity(intent);
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"InstallNewPackage error:{e}");
            }
        }

        /// <summary>
        /// Dispatches on the check status: found leads to the download offer, downloaded leads to
        /// the install offer. No newer version or a failed check produce a hint only for manual
        /// checks, so automatic checks stay silent.
        /// </summary>
        private void OnUpgradePackageFound(object sender, NewVersionFoundEventArgs e)
        {
            Logger.WriteLineInfo($"OnUpgradePackageFound checkStatus:{e.VersionCheckStatus},IsManualCheck:{e.IsManualCheck}");
            {
                VersionCheckStatus checkStatus = e.VersionCheckStatus;
                //new version checking
                if (checkStatus == VersionCheckStatus.NewVersionFounded)
                {
                    PopupFoundNewVersion(e);
                }
                else if (checkStatus == VersionCheckStatus.NewVersionDownloaded)
                {
                    PopupNewVersionDownloaded(e);
                }
                else if (checkStatus == VersionCheckStatus.NoNewerVersionFound && e.IsManualCheck)
                {
                    //loading页面关闭
                    PopupCurrentIsLatestVersion();
                }
                else if (checkStatus == VersionCheckStatus.CheckFailed && e.IsManualCheck)
                {
                    CloseCurrentPopup();
                }
            }
        }

        /// <summary>
        /// Used for a failed manual check: closes the loading popup, then shows the
        /// CheckVersionFailed hint.
        /// </summary>
        private void CloseCurrentPopup()
        {
            try
            {
                CloseLoadingPopPage();
                IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage("CheckVersionFailed");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"CloseCurrentPopup exception:{ex}");
            }
        }

        /// <summary>
        /// Used when a manual check finds nothing newer: closes the loading popup, then shows the
        /// CurrentIsLatestVersion hint.
        /// </summary>
        private void PopupCurrentIsLatestVersion()
        {
            try
            {
                CloseLoadingPopPage();
                IUIManager uiManager = AppManager.Instance.GetManager<IUIManager>();
                uiManager.ShowHintMessage("CurrentIsLatestVersion");
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"PopupCurrentIsLatestVersion exception:{ex}");
            }
        }

        /// <summary>
        /// Shows the note page for a package that is already downloaded; its action installs it
        /// through InstallLatestPackage. The message is the translated FoundNewVersion text with
        /// the version, then the description when present. A null PackageInfo is logged and nothing
        /// is shown.
        /// </summary>
        private void PopupNewVersionDownloaded(NewVersionFoundEventArgs e)
        {
            try
            {
                var packageInfo = e.PackageInfo;

                if (packageInfo == null)
                {
                    Logger.WriteLineError("PopupNewVersionDownloaded error:packageInfo is null");
                    return;
                }

                var version = packageInfo.Version;

                StringBuilder content = new StringBuilder();
                content.AppendLine($"{TranslateHelper.Translate("FoundNewVersion")} {version}");
                string details = e.PackageInfo.Description;
                if (!string.IsNullOrEmpty(details))
                {
                    content.AppendLine(details);
                }

                // Only a manual check opened the loading popup, so only then is it closed.
                if (e.IsManualCheck)
                {
                    CloseLoadingPopPage();
                }

                Logger.WriteLineInfo($"UpgadeType Type:{e.PackageInfo.UpgadeType}");
                // Stored so that a later InstallNewPackage offers OK alone for a forced upgrade.
                this._isForceUpdate = e.PackageInfo.UpgadeType == UpgradeTypeEnum.Forced;
                RunOnUiThread(async () => 
                {
                    // The delegate returns true when the upgrade is forced; PopupFoundNewVersion
                    // passes the opposite test for the same page type.
                    var page = new NewVersionNotePage(content.ToString(), () => packageInfo.UpgadeType == UpgradeTypeEnum.Forced,
                        InstallLatestPackage);
                    await PopupNavigation.Instance.PushAsync(page, true);
                    page.Focus();
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"PopupNewVersionDownloaded exception:{ex}");
            }
        }

        /// <summary>
        /// Installs only when the upgrader reports a non-empty path to a file that exists;
        /// otherwise it does nothing.
        /// </summary>
        private void InstallLatestPackage()
        {
            string package = _upgrader.GetUpgradePackage();
            if (!string.IsNullOrEmpty(package) && System.IO.File.Exists(package))
            {
                InstallNewPackage(package);
            }
        }

        /// <summary>
        /// Offers a found but not yet downloaded version. Confirming resets system settings, shows
        /// a DownloadNewVersionPage wired to InstallLatestPackage and starts the download through
        /// the upgrader. A null PackageInfo is logged and nothing is shown.
        /// </summary>
        private void PopupFoundNewVersion(NewVersionFoundEventArgs e)
        {
            try
            {
                var packageInfo = e.PackageInfo;

                if (packageInfo == null)
                {
                    Logger.WriteLineError("PopupFoundNewVersion error:packageInfo is null");
                    return;
                }

                Version version = packageInfo.Version;

                StringBuilder content = new StringBuilder();
                content.AppendLine($"{TranslateHelper.Translate("FoundNewVersion")} {version}");
                string details = packageInfo.Description;
                if (!string.IsNullOrEmpty(details))
                {
                    content.AppendLine(details);
                }

                if (e.IsManualCheck)
                {
                    CloseLoadingPopPage();
                }

                Logger.WriteLineInfo($"UpgadeType Type:{e.PackageInfo.UpgadeType}");
                this._isForceUpdate = e.PackageInfo.UpgadeType == UpgradeTypeEnum.Forced;
                RunOnUiThread(async () =>
                {

                    // Here the delegate returns true when the upgrade is not forced, the opposite
                    // of the downloaded case.
                    var page = new NewVersionNotePage(content.ToString(), () => packageInfo.UpgadeType != UpgradeTypeEnum.Forced,
                        () =>
                        {
                            var homeManager = AppManager.Instance.GetManager<ISystemManager>();
                            homeManager.ResetSystemSetting();

                            // The download page is pushed before the download starts and is given
                            // InstallLatestPackage as its install action.
                            var downloadingPage = new DownloadNewVersionPage(version.ToString(), InstallLatestPackage, null);
                            PopupNavigation.Instance.PushAsync(downloadingPage, true);

                            // The download call is not awaited, so the popup stays up while the
                            // upgrader works.
                            _upgrader.Download(packageInfo);
                        });
                    await PopupNavigation.Instance.PushAsync(page, true);
                    page.Focus();
                });
            }
            catch (Exception ex)
            {
                Logger.WriteLineError($"PopupFoundNewVersion exception:{ex}");
            }
        }

        /// <summary>
        /// Once the app has started, destroying the activity also kills the process, so no managers
        /// or services keep running on a dead activity. Before that, the process is left alive.
        /// </summary>
        protected override void OnDestroy()
        {
            Logger.WriteLineInfo("MainActivity OnDestroy begin");
            IsRunning = false;
            base.OnDestroy();
            _keyboardHeightProvider?.Close();
            // The keyboard provider is closed before the process is killed, so it is released in
            // both cases.
            if (_initFinished)
            {
                global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
            }
            Logger.WriteLineInfo("MainActivity OnDestroy end");
        }

        /// <summary>
        /// Checks for the Alsaren.VCloud folder under the platform root path. When it is missing,
        /// the activity relaunches through the package's launch intent and then shuts the process
        /// down. Before the init task has assigned _platformManager, the access throws and the
        /// empty catch lets resume continue.
        /// </summary>
        protected override void OnResume()
        {
            Logger.WriteLineInfo("MainActivity OnResume begin");
            base.OnResume();
            try
            {
                if (!System.IO.Directory.Exists($"{_platformManager.RootFolderPath}/Alsaren.VCloud"))
                {
                    Finish();
                    // ClearTop makes the launch intent start a fresh task instead of returning to
                    // the activities already in the task.
                    Intent intent = PackageManager.GetLaunchIntentForPackage(PackageName);
                    intent.AddFlags(ActivityFlags.ClearTop);
                    StartActivity(intent);
                    // The new launch is requested before the current process is killed.
                    ShutdownApp();
                }
                else
                {
                    // Orientation and keyboard hooks only apply after the Forms app has loaded.
                    if (_initFinished)
                    {
                        var screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                        // Reapplies the orientation recorded by OnConfigurationChanged, so the
                        // screen status manager agrees with the device after returning to the
                        // foreground.
                        screenStatusManager?.ChangeScreenStatus(this._currentScreenStatus);
                        IsForground = true;
                        _keyboardHeightProvider?.SetKeyboardHeightObserver(this);
                    }
                }
            }
            catch (Exception)
            {

            }

            Logger.WriteLineInfo("MainActivity OnResume end");

        }

        /// <summary>
        /// Detaches the keyboard observer while paused; OnResume attaches it again after startup.
        /// </summary>
        protected override void OnPause()
        {
            Logger.WriteLineInfo("MainActivity OnPause begin");
            IsForground = false;
            base.OnPause();
            _keyboardHeightProvider?.SetKeyboardHeightObserver(null);
            Logger.WriteLineInfo("MainActivity OnPause end");
        }

        /// <summary>
        /// Only records the orientation, because ConfigurationChanges keeps the activity alive on
        /// rotation; OnResume passes the value on. Any orientation other than Portrait, such as
        /// Square or Undefined, is stored as Landscape.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            _currentScreenStatus = newConfig.Orientation == Orientation.Portrait
                ? ScreenStatus.Portrait
                : ScreenStatus.Landscape;
        }

        /// <summary>
        /// Configures the shared ImageLoader once, during startup.
        /// </summary>
        private void InitializeImageLoader()
        {
            // InSampleInt subsamples by whole factors when decoding, and Rgb565 uses two bytes per
            // pixel instead of four, which lowers memory use per bitmap.
            var defaultOptions = new DisplayImageOptions.Builder()
                .ImageScaleType(ImageScaleType.InSampleInt)
                .BitmapConfig(Bitmap.Config.Rgb565)
                .ResetViewBeforeLoading(true)
                .ConsiderExifParams(false)
                .Displayer(new SimpleBitmapDisplayer())
                .Build();

            var builder = new ImageLoaderConfiguration.Builder(this);
            // Images written to the disk cache are limited to 480 by 320 pixels; null means no
            // bitmap processor before saving.
            builder.DiskCacheExtraOptions(480, 320, null);
            builder.DefaultDisplayImageOptions(defaultOptions);
            // WeakMemoryCache holds weak references, so cached bitmaps can be reclaimed under
            // memory pressure.
            builder.MemoryCache(new WeakMemoryCache());
            var config = builder.Build();

            ImageLoader.Instance.Init(config);
        }

        /// <summary>
        /// Uses the static activity set in OnCreate; MoveTaskToBack(true) sends the whole task to
        /// the back without finishing it.
        /// </summary>
        private void MoveToBackground()
        {
            MainService.MainActivity.MoveTaskToBack(true);
        }

        /// <summary>
        /// Passes the wake state straight to KeepScreenLongLight, which adds or clears KeepScreenOn
        /// on this window.
        /// </summary>
        private void KeepScreenWake(bool wakeState)
        {
            if (wakeState)
            {
                KeepScreenLongLight(true);
            }
            else
            {
                KeepScreenLongLight(false);
            }
        }

        // setting whether the screen could long light or not
        private void KeepScreenLongLight(bool isOpenLight)
        {
            if (isOpenLight)
            {
                Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
            else
            {
                Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }

        /// <summary>
        /// Mute, Home and volume-down presses stop both the audio player and the media helper sound
        /// before the key goes on to the base handler. Home presses usually do not reach
        /// activities, which is why HomeBtnReceiver covers that case.
        /// </summary>
        public override bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (e.KeyCode == Keycode.VolumeMute || e.KeyCode == Keycode.Home || e.KeyCode == Keycode.VolumeDown)
            {
                if (AudioPlayer.Instance != null && AudioPlayer.Instance.IsPlaying)
                {
                    AudioPlayer.Instance.StopPlayAudio();
                }

                if (_mediaHelper != null && _mediaHelper.Playing)
                {
                    _mediaHelper.StopSound();
                }
            }

            return base.OnKeyDown(keyCode, e);
        }

        /// <summary>
        /// The main service is stopped before the process is killed, so the service is not left
        /// running after the process ends.
        /// </summary>
        private void ShutdownApp()
        {
            MainService.Stop();
            global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
        }


        /// <summary>
        /// Returns true at once when the permission is already held. Otherwise it asks the system
        /// with code 76 and waits on a pool thread until OnRequestPermissionsResult releases the
        /// shared handle. The result is true only when an answer was recorded and no entry was
        /// denied. A release without an answer returns false.
        /// </summary>
        private async Task<bool> RequestPermissionsRecordAudio()
        {

            if (!PermissionUtil.HasPermission(this, Manifest.Permission.RecordAudio))
            {
                _isHavePermissions = null;
                RequestPermissions(new string[] { Manifest.Permission.RecordAudio }, _permissionsRequestCodeRecordAudio);
                // The wait happens inside Task.Run, so the awaiting caller blocks a pool thread
                // instead of the UI thread, which still has to deliver the result.
                return await Task.Run<bool>(() =>
                {
                    _isHavePermissions = null;
                    // Reset clears any Set left over from an earlier result, so only a Set after
                    // this point wakes the wait.
                    _waitPermissionsHandle.Reset();
                    _waitPermissionsHandle.WaitOne();
                    // No value means the handle was released by PermissionHelper's branch, not by
                    // a result for this code.
                    if (_isHavePermissions.HasValue)
                    {
                        //没有权限并且提示不再需要权限时弹出提示到设置界面
                        if (!_isHavePermissions.Value && !this.ShouldShowRequestPermissionRationale(Manifest.Permission.RecordAudio))
                        {
                            RequestPermissionsFail();
                        }
                        return _isHavePermissions.Value;
                    }
                    return false;
                });
            }

            return true;
        }

        /// <summary>
        /// Same flow as RequestPermissionsRecordAudio, for the Camera permission with code 381.
        /// </summary>
        private async Task<bool> RequestPermissionsCamera()
        {
            if (!PermissionUtil.HasPermission(this, Manifest.Permission.Camera))
            {
                _isHavePermissions = null;
                RequestPermissions(new string[] { Manifest.Permission.Camera },
                    _permissionsRequestCodeCamera);
                return await Task.Run<bool>(() =>
                {
                    _isHavePermissions = null;
                    _waitPermissionsHandle.Reset();
                    _waitPermissionsHandle.WaitOne();
                    if (_isHavePermissions.HasValue)
                    {
                        //没有权限并且提示不再需要权限时弹出提示到设置界面
                        if (!_isHavePermissions.Value && !this.ShouldShowRequestPermissionRationale(Manifest.Permission.Camera))
                        {
                            RequestPermissionsFail();
                        }

                        return _isHavePermissions.Value;
                    }

                    return false;
                });
            }

            return true;
        }

        /// <summary>
        /// Passed to PermissionsHelper as HasPermission, so shared code can check a single
        /// permission without asking the user.
        /// </summary>
        private bool HasPermission(string permission)
        {
            return PermissionUtil.HasPermission(this, permission);
        }

        /// <summary>
        /// Same flow as RequestPermissionsRecordAudio, for ManageExternalStorage with code 251.
        /// </summary>
        private async Task<bool> RequestPermissionsPhoto()
        {
            if (!PermissionUtil.HasPermission(this, Manifest.Permission.ManageExternalStorage))
            {
                _isHavePermissions = null;
                // The request uses its own code, so the result is handled by the per-permission
                // branch of OnRequestPermissionsResult, which sets _isHavePermissions.
                RequestPermissions(new[] { Manifest.Permission.ManageExternalStorage },
                    _permissionsRequestCodeReadPhoto);
                return await Task.Run<bool>(() =>
                {
                    _isHavePermissions = null;
                    _waitPermissionsHandle.Reset();
                    _waitPermissionsHandle.WaitOne();
                    if (_isHavePermissions.HasValue)
                    {
                        //没有权限并且提示不再需要权限时弹出提示到设置界面
                        if (!_isHavePermissions.Value && !this.ShouldShowRequestPermissionRationale(Manifest.Permission.ManageExternalStorage))
                        {
                            RequestPermissionsFail();
                        }

                        return _isHavePermissions.Value;
                    }

                    return false;
                });
            }

            return true;
        }

        /// <summary>
        /// Same flow as RequestPermissionsRecordAudio, for ReadContacts with code 126.
        /// </summary>
        private async Task<bool> RequestPermissionsReadContacts()
        {
            if (!PermissionUtil.HasPermission(this, Manifest.Permission.ReadContacts))
            {
                _isHavePermissions = null;
                RequestPermissions(new[] { Manifest.Permission.ReadContacts },
                    _permissionsRequestCodeReadContacts);
                return await Task.Run<bool>(() =>
                {
                    _isHavePermissions = null;
                    _waitPermissionsHandle.Reset();
                    _waitPermissionsHandle.WaitOne();
                    if (_isHavePermissions.HasValue)
                    {
                        //没有权限并且提示不再需要权限时弹出提示到设置界面
                        if (!_isHavePermissions.Value && !this.ShouldShowRequestPermissionRationale(Manifest.Permission.ReadContacts))
                        {
                            RequestPermissionsFail();
                        }

                        return _isHavePermissions.Value;
                    }

                    return false;
                });
            }

            return true;
        }

        /// <summary>
        /// The shared wait handle is released either by PermissionHelper, when it reports the
        /// result as its own, or by the four per-permission request codes below. Exactly one
        /// waiting Task.Run in the RequestPermissions* methods wakes per Set, because it is an
        /// AutoResetEvent.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (_permissionHelper.RequestPermissionsResult(requestCode, permissions, grantResults))
            {
                _waitPermissionsHandle.Set();
            }

            // Only these four codes record a granted or denied answer for the waiting request
            // tasks. Any single Denied entry makes the whole request count as denied, and an empty
            // grantResults counts as granted.
            if (requestCode == _permissionsRequestCodeRecordAudio || requestCode == _permissionsRequestCodeCamera ||
                requestCode == _permissionsRequestCodeReadContacts || requestCode == _permissionsRequestCodeReadPhoto)
            {
                // Starts at true, so an empty grantResults is recorded as granted.
                bool hasPermission = true;
                foreach (Permission pms in grantResults)
                {
                    if (pms == Permission.Denied)
                    {
                        hasPermission = false;
                        break;
                    }
                }

                _isHavePermissions = hasPermission;
                _waitPermissionsHandle.Set();
            }

            // Base is called last, after both handlers above have recorded and released their
            // result.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// This must differ from 76, 126, 251 and 381. Otherwise a result would be handled by both
        /// PermissionHelper and the per-permission branch.
        /// </summary>
        public int GetPermissionsRequestCode()
        {
            return 10000;
        }

        /// <summary>
        /// The only permission listed is ManageExternalStorage.
        /// </summary>
        public string[] GetPermissions()
        {
            return new[] { Manifest.Permission.ManageExternalStorage };
        }


        /// <summary>
        /// Starts the init task, builds the app here if OnCreate did not, and schedules
        /// LoadApplication on the UI thread. Because _appCreateResetEvent is never reset, the waits
        /// below return at once once OnCreate has finished.
        /// </summary>
        public void RequestPermissionsSuccess()
        {
            Logger.WriteLineInfo("MainActivity RequestPermissionsSuccess");
            StrartTaskToInitialAppManager();

            // When permission was already held at startup, OnCreate has built the app, so this
            // branch avoids a second App.
            if (!_hasPermissionBefore)
            {
                if (_appCreateResetEvent.WaitOne())
                {
                    CreateApp();
                }
            }

            // Waiting on a pool thread keeps the calling thread free; the load starts only after
            // AppManager initialization and OnCreate have both signalled.
            Task.Run(() =>
            {
                AppManager.Instance.WaitIntialized();
                Logger.WriteLineInfo("MainActivity _appCreateResetEvent begin");
                _appCreateResetEvent.WaitOne();
                Logger.WriteLineInfo("MainActivity _appCreateResetEvent end");

                // LoadApplication needs the UI thread, so StartXamarinApp is posted there.
                RunOnUiThread(() => { StartXamarinApp(); });
            });
        }

        /// <summary>
        /// Shown on the UI thread whatever thread calls it, because the per-permission requests
        /// call it from a pool thread. The dialog cannot be dismissed by tapping outside it.
        /// </summary>
        public void RequestPermissionsFail()
        {
            RunOnUiThread(() =>
            {
                global::Android.App.AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetTitle(Resource.String.warning);
                alert.SetMessage(Resource.String.disabledPermissionDesc);
                alert.SetPositiveButton(Resource.String.go_to_setting, (sender, args) => { ToPermissionSetting(this); });
                // Cancel only closes the dialog; nothing is retried.
                alert.SetNegativeButton(Resource.String.cancel, (sender, args) => { });
                alert.SetCancelable(false);
                alert.Show();
            });
        }

        /// <summary>
        /// Opens this package's app details settings with code 100. When the user comes back,
        /// OnActivityResult asks for permissions again.
        /// </summary>
        public static void ToPermissionSetting(Context context)
        {
            var intent = new Intent();
            intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");
            intent.SetData(global::Android.Net.Uri.FromParts("package", context.PackageName, null));
            ((global::Android.App.Activity)context).StartActivityForResult(intent, 100);
        }

        /// <summary>
        /// Returns a file path, not a folder: Yahei.ttf in the cache directory, copied from the app
        /// assets the first time. Later calls reuse the existing copy, and a cleared cache causes a
        /// new copy.
        /// </summary>
        private string GetFontFolder()
        {
            string folderPath = System.IO.Path.Combine(CacheDir.AbsolutePath, "Yahei.ttf");
            bool isExist = System.IO.File.Exists(folderPath);
            // FileMode.Create overwrites anything at the path, so a file left by an interrupted
            // copy is replaced on the next call.
            if (!isExist)
            {
                using (var stream = Assets.Open("Yahei.ttf"))
                {
                    using (var stream2 = System.IO.File.Open(folderPath, System.IO.FileMode.Create))
                    {
                        stream.CopyTo(stream2);
                    }
                }
            }

            return folderPath;
        }

        /// <summary>
        /// Handles the request codes started elsewhere in this class. 100 comes from the last
        /// uninstall or from the settings screen and asks for permissions again. 300 continues the
        /// uninstall chain with the next package. 200 comes back from the unknown-sources screen
        /// and retries the install.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            Logger.WriteLineInfo("start OnActivityResult");

            // Called for every result, before base and before the code checks below.
            OnCRMActivityResult?.Invoke(requestCode, resultCode, data);

            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 100)
            {
                _permissionHelper.RequestPermissions();
            }
            if (requestCode == 300)
            {
                UnInstallOldVersion();
            }

            // The package is looked up again from the upgrader, not stored from the earlier
            // attempt; no package means no install.
            if (requestCode == 200)
            {
                Logger.WriteLineInfo("start get UpgradePackage for local");
                var upgradePackage = _upgrader?.GetUpgradePackage();
                if (!string.IsNullOrEmpty(upgradePackage))
                {
                    Logger.WriteLineInfo("UpgradePackage result:" + upgradePackage);
                    InstallNewPackage(upgradePackage);
                }
            }
        }

        /// <summary>
        /// Only writes the exception to the console.
        /// </summary>
        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            System.Console.WriteLine($"AppDomain unhandled exception:{System.Environment.NewLine}{e.ExceptionObject}");
        }

        /// <summary>
        /// Writes the exception to the console and marks it handled, so the Android runtime does
        /// not end the process for this exception.
        /// </summary>
        private void AndroidEnvironmentOnUnhandledExceptionRaiser(object sender, RaiseThrowableEventArgs e)
        {
            System.Console.WriteLine($"Android unhandled exception:{System.Environment.NewLine}{e.Exception}");
            e.Handled = true;
        }

        /// <summary>
        /// Converts the pixel height to device-independent units using the density stored during
        /// startup. For example, 840 pixels at density 2.625 gives 320.
        /// </summary>
        public void OnKeyboardHeightChanged(int height, Orientation orientation)
        {
            _keyboardHelper?.NotifyKeyBoardHeightChanged(height / App.Density);
        }

        /// <summary>
        /// Fills ShareSDK parameters from ShareInfo and sends them to the platform matching the
        /// target. WhatsApp replaces the text with the title in brackets, a colon and the URL, so
        /// Title "News" and Url "u" give "[News]:u". Any other target returns without sharing.
        /// </summary>
        public void Share(ShareInfo shareInfo)
        {
            CN.Sharesdk.Framework.Platform.ShareParams sp = new CN.Sharesdk.Framework.Platform.ShareParams();
            sp.Title = shareInfo.Title;
            sp.Text = shareInfo.Text;
            sp.Url = shareInfo.Url;
            sp.ImageUrl = shareInfo.ImageUrl;
            sp.ShareType = 4;
            //执行图文分享
            CN.Sharesdk.Framework.Platform weChat;
            switch (shareInfo.Target)
            {
                case AppEnum.Wechat:
                    weChat = ShareSDK.GetPlatform(new Wechat().Name);
                    break;
                case AppEnum.WechatMoments:
                    weChat = ShareSDK.GetPlatform(new WechatMoments().Name);
                    break;
                case AppEnum.Facebook:
                    weChat = ShareSDK.GetPlatform(new Facebook().Name);
                    break;
                case AppEnum.WhatsApp:
                    sp.Text = "[" + sp.Title + "]:" + shareInfo.Url;
                    weChat = ShareSDK.GetPlatform(new CN.Sharesdk.Whatsapp.WhatsApp().Name);
                    break;
                default:
                    return;
            }

            weChat.Share(sp);
        }

        /// <summary>
        /// Reports whether the package for the given app is installed. WeChat and WeChat Moments
        /// share one package. Facebook and any value not listed return false. A missing package
        /// makes GetPackageInfo throw, and the catch returns false.
        /// </summary>
        public bool IsInstalledApp(AppEnum app)
        {
            try
            {
                switch (app)
                {
                    case AppEnum.Wechat:
                    case AppEnum.WechatMoments:
                        var wechatInfo = this.PackageManager.GetPackageInfo("com.tencent.mm", 0);
                        return wechatInfo != null;
                    case AppEnum.WhatsApp:
                        var whatsAppInfo = this.PackageManager.GetPackageInfo("com.whatsapp", 0);
                        return whatsAppInfo != null;
                    case AppEnum.AliPay:
                        var aliPayInfo = this.PackageManager.GetPackageInfo("com.eg.android.AlipayGphone", 0);
                        return aliPayInfo != null;
                    default:
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// SetToDefaults resets every field of a new Configuration, including font scale to 1, and
        /// applies it to the app resources. This undoes the system font size setting for this app.
        /// </summary>
        private void SetDefaultFont()
        {
            global::Android.Content.Res.Resources res = Resources;
            global::Android.Content.Res.Configuration configuration = new global::Android.Content.Res.Configuration();
            configuration.SetToDefaults();
            res.UpdateConfiguration(configuration, res.DisplayMetrics);
        }

        /// <summary>
        /// Sends custom message 2 with GettingNewVersionInfo through the registered
        /// IHandlerService; with no service registered, nothing happens.
        /// </summary>
        private void CloseLoadingPopPage()
        {
            var messageService = DependencyService.Get<IHandlerService>();
            if (messageService != null)
            {
                messageService.SendCustomMessage(2,
                    "GettingNewVersionInfo");
            }
        }

        /// <summary>
        /// Listens for CLOSE_SYSTEM_DIALOGS, which Android broadcasts when system dialogs are to
        /// close, such as on a Home press, and then stops any playing audio.
        /// </summary>
        private class HomeBtnReceiver : BroadcastReceiver
        {
            IMediaHelper _mediaHelper = null;
            public HomeBtnReceiver(IMediaHelper mediaHelper)
            {
                _mediaHelper = mediaHelper;
            }
            public override void OnReceive(Context context, Intent intent)
            {
                // The action is checked again inside OnReceive, so the receiver ignores any other
                // intent delivered to it.
                if (intent.Action == "android.intent.action.CLOSE_SYSTEM_DIALOGS")
                {
                    if (AudioPlayer.Instance != null && AudioPlayer.Instance.IsPlaying)
                    {
                        AudioPlayer.Instance.StopPlayAudio();
                    }

                    if (_mediaHelper != null && _mediaHelper.Playing)
                    {
                        _mediaHelper.StopSound();
                    }
                }

            }
        }
    }
}
