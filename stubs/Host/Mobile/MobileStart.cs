// Stands in for the Android head's MainActivity (vCloud/Android/MainActivity.cs): its start sequence with the
// program's own classes — folders under this machine's data folder, the log engine, AppManager.Start, App with its
// colours, MainPage and its cached tab pages, the Mobile PlatformManager with this machine's helpers,
// AppManager.Initialize, then WaitIntialized before the app is loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alsaren.IUS.Common;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Plugins.Community.Utilities;
using Alsaren.vCloud.Mobile;
using Alsaren.vCloud.Mobile.Interface;
using Alsaren.vCloud.Mobile.Utilities;
using Xamarin.Forms;

namespace Stubs.Host.Mobile
{
    public static class MobileStart
    {
        public static PlatformManager PlatformManager { get; private set; }

        /// <summary>
        /// `-- mobile`: the platform on the UI loop, the start on a worker (it waits for AppManager, which dispatches to
        /// the loop), then LoadApplication's part: the app starts and its MainPage shows on the text screen.
        /// </summary>
        public static void Launch(UiLoop loop, string dataFolder, Action loaded)
        {
            loop.Post(() => FormsPlatform.Init(loop, Device.Android, dataFolder));
            Task.Run(() =>
            {
                try
                {
                    var app = Run(dataFolder, loop.Invoke, loop.Stop);
                    loop.Invoke(() =>
                    {
                        app.SendStart();
                        loaded();
                    });
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"The app failed to start: {e}");
                    loop.Stop();
                }
            });
        }

        /// <summary>
        /// `camera FILE`: the device camera takes the picture in FILE, and a QR scanner on the page sees it.
        /// </summary>
        public static void Camera(string file)
        {
            if (!File.Exists(file))
            {
                Console.WriteLine("(no picture at " + file + ")");
                return;
            }

            CameraHelper.Current?.Capture(file);
            var page = Application.Current?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? Application.Current?.MainPage;
            foreach (var scanner in Descendants(page).OfType<ZXing.Net.Mobile.Forms.ZXingScannerView>())
            {
                if (scanner.ScanImage(File.ReadAllBytes(file)) == null)
                {
                    Console.WriteLine("(the camera finds no code)");
                }
            }
        }

        /// <summary>
        /// `gallery FILE`: the phone's gallery gets the picture in FILE (copied into its picture folder, where the
        /// gallery page lists it).
        /// </summary>
        public static void Gallery(string file)
        {
            if (!File.Exists(file))
            {
                Console.WriteLine("(no picture at " + file + ")");
                return;
            }

            File.Copy(file, Path.Combine(AppManager.DirectoryDcimFolder, Path.GetFileName(file)), true);
        }

        internal static IEnumerable<Element> Descendants(Element element)
        {
            if (element == null) yield break;
            yield return element;
            foreach (var child in element.LogicalChildren.SelectMany(Descendants))
            {
                yield return child;
            }
        }

        /// <summary>
        /// Runs the sequence; uiInvoke runs an action on the UI loop and waits for it. Returns the App to load.
        /// </summary>
        public static App Run(string dataFolder, Action<Action> uiInvoke, Action shutdown)
        {
            HintMessageIndicator.Shown += message => TextScreen.Status = message;
            // Check boxes (SfCheckBox is a button without text) show their state.
            TextScreen.Views[typeof(Syncfusion.XForms.Buttons.SfCheckBox)] = view => new[]
            {
                new ScreenItem
                {
                    Text = "check box: " + (((Syncfusion.XForms.Buttons.SfCheckBox)view).IsChecked == true ? "[x]" : "[ ]"),
                    Tap = ((Button)view).SendClicked,
                },
            };
            // The hold-to-talk button gets the recorder stand-in (HoldToTalkButtonRenderer's part).
            TextScreen.Views[typeof(Alsaren.vCloud.Mobile.View.Controls.Chat.HoldToTalkButton)] = HoldToTalk.Render;
            TextScreen.Views[typeof(SkiaSharp.Views.Forms.SKCanvasView)] = CanvasTouch.Render;
            TextScreen.Views[typeof(Alsaren.vCloud.Mobile.View.Controls.Common.PaymentWebView)] = PaymentWebViews.Render;
            dataFolder = Path.GetFullPath(dataFolder);
            AppManager.FenritorFolder = Path.Combine(dataFolder, AppManager.FenritorFolderName);
            AppManager.DirectoryDcimFolder = Path.Combine(dataFolder, "DCIM");
            Directory.CreateDirectory(AppManager.FenritorFolder);
            Directory.CreateDirectory(AppManager.DirectoryDcimFolder);
            CommonParameters.DataFolder = AppManager.FenritorFolder;

            Logger.RegisterEngine(new MobileLogEngine(true));
            AppManager.Instance.Start(true, true);

            DependencyService.Register<IHandlerService, HandlerService>();
            DependencyService.Register<IImageSizeHelper, ImageSizeHelper>();

            // MainActivity starts this task (CheckPermission → RequestPermissionsSuccess) before it builds the App; the
            // pages MainPage caches take the managers, so the App is built once they are registered.
            Task.Run(() =>
            {
                try
                {
                    // This machine grants every permission.
                    var permissionsHelper = new PermissionsHelper
                    {
                        RequestPermissionsRecordAudio = () => Task.FromResult(true),
                        RequestPermissionsCamera = () => Task.FromResult(true),
                        RequestPermissionsReadContacts = () => Task.FromResult(true),
                        RequestPermissionsReadPhoto = () => Task.FromResult(true),
                        HasPermission = permission => true,
                    };
                    PlatformManager = new PlatformManager(shutdown, dataFolder, new DbHelper(), new ImageHelper(),
                        () => new HintMessageIndicator(), new ContactsHelper(), new KeyboardHelper(), new PushHelper(),
                        new MediaHelper(), new AudioPlayHelper(), new CameraHelper(), new LivePlayManager(),
                        new AudioPlayer(), OSType.Android, new QrCodeImageCreator(), () => { }, uiInvoke,
                        () => Path.Combine(dataFolder, "Fonts"), 1f,
                        () => AppManager.Instance.GetManager<ILoginManager>().LogOffAsync(true, true, true),
                        keepWake => { }, statusBarVisible => { }, permissionsHelper, shareInfo => { }, appName => false);
                    // A phone screen of 1080 x 1920 at density 1 (set before WaitIntialized releases the App's build).
                    App.ScreenWidth = 1080;
                    App.ScreenHeight = 1920;
                    App.Density = 1;
                    AppManager.Instance.Initialize(PlatformManager);
                    NewVersion.Attach();
                    MeasureImages.Attach(); // the measure image's renderer
                    PlatformManager.AppRootFolderPath = dataFolder;
                }
                catch (Exception e)
                {
                    Logger.WriteLineInfo($"Task to intialize app manager {e}");
                }
            });

            AppManager.Instance.WaitIntialized();
            App app = null;
            uiInvoke(() =>
            {
                app = new App();
                // MainActivity.LoadResourceColor picks the alternate colours only when section 8 of Setting.conf
                // names a time found in UserCommonSetting.conf; the plain Setting.conf has no such section.
                app.SetColorResource();
                var mainPage = new MainPage();
                app.MainPage = mainPage;
                app.PageAppearing += (sender, page) => PaymentWebViews.Attach(page); // the payment web view's renderer
                mainPage.CachePages();
            });

            return app;
        }
    }
}
