/*
 * Sets up the Xamarin.Forms application object. It registers the Syncfusion license, loads the
 * XAML resources, and offers two colour palettes and a static lifecycle event. Either
 * SetColorResource or SetVelrilorColorResource fills the same "MainColor" and "Blue1" to "Blue17"
 * keys and sets AppManager.IsVelrilorService to match. The second method also recolours several
 * XAML styles. On start, sleep and resume the app first raises LifeCycleChanged; on sleep and
 * resume it then looks only at the topmost modal page to close, pause or resume live and video
 * content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alsaren.vCloud.Mobile.View.Pages;
using Alsaren.vCloud.Mobile.View.Pages.Training;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.Utilities.Converts;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers;
using System.Linq;
using Alsaren.IUS.Common.Log;
using System;
using Alsaren.vCloud.Common.Client.Managers.LiveUS;
using Alsaren.vCloud.Common.Client.Plugins.Community.ViewModels;
using Alsaren.vCloud.Common.Client.Plugins.Training.ViewModels;
using Alsaren.vCloud.Mobile.View.Pages.Chat;
using Alsaren.vCloud.Mobile.View.Pages.Training.Video;
using Alsaren.vCloud.Mobile.View.Pages.Live;

namespace Alsaren.vCloud.Mobile
{	
	public partial class App : Application
	{
        /// <summary>
        /// Static screen metrics shared across pages, readable without holding the App instance;
        /// nothing in this class assigns them.
        /// </summary>
        public static int ScreenWidth;
        public static int ScreenHeight;
        public static float Density;

        /// <summary>
        /// Raised at the start of each lifecycle override, before any page handling, so subscribers
        /// see OnSleep before a live page is closed or a video paused.
        /// </summary>
        public static event EventHandler<LifeCycle> LifeCycleChanged;

		public App ()
		{
            Logger.WriteLineInfo("App Construct begin");

            // Registration happens before InitializeComponent so it is in place when the XAML,
            // which declares Syncfusion button styles, is loaded.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            Logger.WriteLineDebug("MainActivity Syncfusion RegisterLicense");
            InitializeComponent();

            Logger.WriteLineInfo("App Construct end");
        }

        /// <summary>
        /// Writes the multi-shade palette under the same keys the alternate palette uses.
        /// ResourceDictionary.Add throws on an existing key, so only one of the two palette methods
        /// can run, and only once.
        /// </summary>
        public void SetColorResource() 
        {
            // Records which palette is active; the alternate method sets the same flag to true.
            AppManager.IsVelrilorService = false;
            var mainColor = Color.FromHex("#7BC3FF");
            Resources.Add("MainColor", mainColor);
            var blue1 = Color.FromHex("#4DA9FE");
            Resources.Add("Blue1", blue1);
            var blue2 = Color.FromHex("#7AC4EF");
            Resources.Add("Blue2", blue2);
            var blue3 = Color.FromHex("#3DC6D0");
            Resources.Add("Blue3", blue3);
            var blue4 = Color.FromHex("#9ED3FF");
            Resources.Add("Blue4", blue4);
            var blue5 = Color.FromHex("#3EC7D1");
            Resources.Add("Blue5", blue5);
            var blue6 = Color.FromHex("#3EC6D0");
            Resources.Add("Blue6", blue6);
            var blue7 = Color.FromHex("#26a0da");
            Resources.Add("Blue7", blue7);
            var blue8 = Color.FromHex("#036EB8");
            Resources.Add("Blue8", blue8);
            var blue9 = Color.FromHex("#9CCFF9");
            Resources.Add("Blue9", blue9);
            var blue10 = Color.FromHex("#9CD1FD");
            Resources.Add("Blue10", blue10);
            var blue11 = Color.FromHex("#9CD1FD");
            Resources.Add("Blue11", blue11);
            var blue12 = Color.FromHex("#9ED1FE");
            Resources.Add("Blue12", blue12);
            var blue13 = Color.FromHex("#8BC9FF");
            Resources.Add("Blue13", blue13);
            var blue14 = Color.FromHex("#C6E5FE");
            Resources.Add("Blue14", blue14);
            var blue15 = Color.FromHex("#26a0da");
            Resources.Add("Blue15", blue15);
            var blue16 = Color.FromHex("#3BC7CD");
            Resources.Add("Blue16", blue16);
            var blue17 = Color.FromHex("#2095f1");
            Resources.Add("Blue17", blue17);
        }

        public void SetVelrilorColorResource()
        {
            AppManager.IsVelrilorService = true;
            // Every palette key gets this single colour, so pages bound to any of the keys render
            // alike.
            var blue = Color.FromHex("#0081A4");
            Resources.Add("MainColor", blue);
            Resources.Add("Blue1", blue);
            Resources.Add("Blue2", blue);
            Resources.Add("Blue3",blue);
            Resources.Add("Blue4", blue);
            Resources.Add("Blue5",blue);
            Resources.Add("Blue6", blue);
            Resources.Add("Blue7", blue);
            Resources.Add("Blue8", blue);
            Resources.Add("Blue9", blue);
            Resources.Add("Blue10", blue);
            Resources.Add("Blue11", blue);
            Resources.Add("Blue12", blue);
            Resources.Add("Blue13", blue);
            Resources.Add("Blue14", blue);
            Resources.Add("Blue15", blue);
            Resources.Add("Blue16", blue);
            Resources.Add("Blue17", blue);

            // These styles come from XAML and are patched by setter index, so each index depends
            // on the order of setters in that style's XAML definition. A missing key or a style
            // with too few setters throws here.
            var style = (Style)Resources["TitleLabel"];
            style.Setters[0].Value = blue;

            style = (Style)Resources["LabelButtonStyle"];
            style.Setters[1].Value = blue;

            style = (Style)Resources["TipLabel"];
            style.Setters[0].Value = blue;

            style = (Style)Resources["PrimaryButtonStyle"];
            style.Setters[3].Value = blue;

            style = (Style)Resources["SfButtonStyle"];
            style.Setters[1].Value = blue;

            style = (Style)Resources["SfBorderButtonStyle"];
            style.Setters[0].Value = blue;
            style.Setters[3].Value = blue;

            style = (Style)Resources["SfLabelButtonStyle"];
            style.Setters[0].Value = blue;

            style = (Style)Resources["SfButtonStyle"];
            style.Setters[1].Value = blue;

            style = (Style)Resources["SfButtonStyle"];
            style.Setters[1].Value = blue;
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            LifeCycleChanged?.Invoke(this, LifeCycle.OnStart);
        }

        protected override void OnSleep()
        {
            Logger.WriteLineInfo("Enter app onSleep");
            // Handle when your app sleeps
            LifeCycleChanged?.Invoke(this, LifeCycle.OnSleep);

            // Only the topmost modal page is examined. With a modal stack of [ChatTablePage,
            // VideoLivePage], the video is paused and the chat branch does not run. With no modal
            // pages the method ends right after raising the event.
            var page = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();
            if (page == null)
                return;

            //检查是是否在直连刷期间，是则返回上一级，退出直连台
            if (page is TerminalVideoPage)
            {
                ((TerminalVideoPage)page).SendBackButtonPressed();
                // Each branch returns, so the first matching page type decides the only action
                // taken.
                return;
            }

            //检查是否在培训课程直播，是则关闭直播
            if (page is CourseLivePage)
            {
                // If the binding context is another type or null, the as-cast yields null and
                // nothing is closed, yet the method still returns.
                var context = (((CourseLivePage)page).BindingContext as StudentCourseLivePageViewModel);
                context?.CloseCommand.Execute(null);
                return;
            }

            //检查是否在培训课程视频直播，是则暂停视频
            if (page is VideoLivePage)
            {
                var context = (((VideoLivePage)page).BindingContext as VideoPlayerPageViewModel);
                context?.PauseVideo();
                return;
            }

            //检查是否在聊天且聊天包含超声直播
            if (page.GetType()== typeof(ChatTablePage))
            {
                // This branch uses an exact type comparison, unlike the is checks above, so a page
                // derived from ChatTablePage does not reach it.
                Logger.WriteLineInfo("Ready to close chat and live ");
                try
                {
                    var screenManager = AppManager.Instance.GetManager<IScreenStatusManager>();
                    // Portrait orientation is restored before the chat and live session are torn
                    // down.
                    if (screenManager.CurrentScreenStatus != ScreenStatus.Portrait)
                    {
                        screenManager.ChangeScreenStatus(ScreenStatus.Portrait);
                    }
                    // 关闭超声直播
                    var liveUSManager = AppManager.Instance.GetManager<ILiveUSManager>();
                    var chatLiveManager = AppManager.Instance.GetManager<IChatLiveManager>();
                    // The chat room is closed only while a chat is active. The live player is
                    // closed separately, whenever the live object is the mobile implementation.
                    if (chatLiveManager.IsChatting)
                    {
                        ChatTablePageViewModel.ChatRoomViewModel?.CloseCommand.Execute(true);
                    }
                    if (liveUSManager.UltrasonicMachineLive is MobileUltrasonicMachineLive liveMobilePlayer)
                    {
                        liveMobilePlayer.CloseLive();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure here is logged and swallowed so sleep handling finishes. Steps
                    // after the failing one are skipped.
                    Logger.WriteLineInfo($"Close ultrasonic live cause exception: {ex}");
                }
            }
        }

        protected override void OnResume()
        {
            Logger.WriteLineInfo("Enter app OnResume");
            // Handle when your app resumes
            LifeCycleChanged?.Invoke(this, LifeCycle.OnResume);

            // Mirrors OnSleep, but only a VideoLivePage on top is acted on. Course lives closed
            // and terminal video pages left during sleep are not reopened.
            var page = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();
            if (page == null)
                return;
            
            if (page is VideoLivePage)
            {
                var context = (((VideoLivePage)page).BindingContext as VideoPlayerPageViewModel);
                context?.ResumeVideo();
            }
        }
    }

    /// <summary>
    /// Phase passed through LifeCycleChanged, with one value for each lifecycle override.
    /// </summary>
    public enum LifeCycle
    {
        OnStart,
        OnSleep,
        OnResume
    }
}
