/*
 * The app's main tabbed page. On each appearance it runs Init. The first time, Init resolves
 * managers from AppManager, subscribes to logoff, connection, guide and plugin events, and sets a
 * MainPageViewModel. Each time the guard passes, it runs LoadData on a pool thread. LoadData
 * either continues an online login, shows the privacy or login page, or auto-logs in with the last
 * saved profile. Tabs come from TabItemView instances cached by PluginType and are added or
 * removed when the plugin container reports changes. Logging off clears tabs, the plugin cache and
 * modal pages, then shows the login page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.XForms.TabView;
using Alsaren.IUS.Common.Args;
using Alsaren.IUS.Common.Client.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.IUS.Common.Utilities;
using Alsaren.vCloud.Common.Client.Common.Interfaces;
using Alsaren.vCloud.Common.Client.Common.ViewModels;
using Alsaren.vCloud.Common.Client.Managers;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data.Global;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Page;
using Alsaren.vCloud.Common.Client.Managers.Local;
using Alsaren.vCloud.Common.Client.Plugins;
using Alsaren.vCloud.Mobile.View.Controls.Common;
using Alsaren.vCloud.Mobile.View.Pages.Account;
using Alsaren.vCloud.Mobile.View.Pages.Chat;
using Alsaren.vCloud.Mobile.View.Pages.FrontPage;
using Alsaren.vCloud.Mobile.View.Pages.Remedical;
using Alsaren.vCloud.Mobile.View.Pages.Training;
using Alsaren.vCloud.Mobile.View.Pages;
using Alsaren.vCloud.Mobile.ViewModel;
using Alsaren.vCloud.Protocol.Infrastructures;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Page = Xamarin.Forms.Page;

namespace Alsaren.vCloud.Mobile
{
            /// <summary>
            /// Plugin of type MobileCommunity whose ViewModel is a ChatPageMobileViewModel; a tab
            /// for this type binds to plugin.ViewModel when plugins are added.
            /// </summary>
            internal class MobileCommunityPlugin : ClientPlugin
    {
        public MobileCommunityPlugin() : base(PluginType.MobileCommunity)
        {
            ViewModel = new ChatPageMobileViewModel();
        }
    }
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : PrimaryContentPage
    {
        private ILoginManager _loginManager;
        private ITerminalGuideManager _terminalGuideManager;
        private IPlatformManager _platformManager;
        private IUIManager _uiManager;
        private IvCloudClientManager _vCloudClientManager;
        /// <summary>
        /// Only plugin types present here can become tabs or count toward the visible header count,
        /// so CachePages must have filled it before plugin events arrive.
        /// </summary>
        private readonly Dictionary<PluginType, TabItemView> _pageCreators = new Dictionary<PluginType, TabItemView>();
        private readonly AutoResetEvent _loadAutoResetEvent = new AutoResetEvent(false);
        /// <summary>
        /// Tab selected last; LeaveTabItem is called on it when the selection moves to another tab.
        /// </summary>
        private TabItemView _currenTabItem;
        /// <summary>
        /// Set once LoadData starts an online or auto login and cleared in OnLoginOff; Init checks
        /// it so data is not loaded twice.
        /// </summary>
        private bool _dataLaoded;
        /// <summary>
        /// Managers are not resolved here; Init resolves them on first appearance.
        /// </summary>
        public MainPage()
        {
            Logger.WriteLineDebug("MainPage Construct begin");
            InitializeComponent();

            Logger.WriteLineDebug("MainPage Construct end");
        }

        /// <summary>
        /// QrCodePage maps to the account page; FrontPage and QrCodePage entries are replaced by
        /// fresh instances when their tabs are built.
        /// </summary>
        public void CachePages()
        {
            CachePage(PluginType.FrontPage, new FrontPage());
            CachePage(PluginType.MobileCommunity, new ChatPage());
            CachePage(PluginType.Remedical, new RemedicalPage());
            CachePage(PluginType.Training, new TrainingPage());
            CachePage(PluginType.QrCodePage, new MyAccountPage());
        }

        /// <summary>
        /// An existing key is kept, so calling CachePages again leaves the first instances in
        /// place.
        /// </summary>
        private void CachePage(PluginType pluginType,TabItemView tabItem)
        {
            if (!_pageCreators.ContainsKey(pluginType))
            {
                _pageCreators.Add(pluginType, tabItem);
            }
        }

        /// <summary>
        /// When the guide ends, the second tab is selected, but only if at least two tabs exist.
        /// </summary>
        private void OnGuideFinished(object sender, EventArgs e)
        {
            if (CustomTabView.Items.Count > 1)
            {
                CustomTabView.SelectedIndex = 1;
            }
        }
        /// <summary>
        /// Shows the login status text as a hint, then runs the same logoff path as a user logoff,
        /// all on the main dispatcher.
        /// </summary>
        private void OnVisitorReloginFail(object sender, LoginStatus loginStatus)
        {
            _platformManager.MainDispatcher.Invoke(() =>
                                                   {
                                                       _uiManager.ShowHintMessage(loginStatus.ToString());
                                                       OnLoginOff(this, EventArgs.Empty);
                                                   });
        }

        /// <summary>
        /// Another connection took over this session, so the page shows a hint and logs off on the
        /// main dispatcher.
        /// </summary>
        private void OnConnectionReplaced(object sender, EventArgs e)
        {
            _platformManager.MainDispatcher.Invoke(() =>
                                                   {
                                                       _uiManager.ShowHintMessage("AppLogOff");
                                                       OnLoginOff(this, EventArgs.Empty);
                                                   });
        }

        protected override void OnAppearing()
        {
            Logger.WriteLineInfo($"MainPage OnAppearing begin IsVisible:{IsVisible}");
            // Init runs before base.OnAppearing on every appearance; its guard keeps repeat
            // appearances from reloading.
            Init();
            base.OnAppearing();
            Logger.WriteLineInfo($"MainPage OnAppearing end IsVisible:{IsVisible}");
        }

        public void Init()
        {
            // Passes when nothing is loaded and either the login manager has not been resolved yet
            // (first appearance) or it already holds LoginArgs. After a logoff with null
            // LoginArgs, appearing again does not reload.
            if ((!_dataLaoded && _loginManager?.LoginArgs !=null) || (_loginManager==null && !_dataLaoded ))
            {
                // A null BindingContext marks the first pass, so event handlers are attached only
                // once per page instance; later passes only rerun LoadData.
                if (BindingContext == null)
                {
                    _loginManager = AppManager.Instance.GetManager<ILoginManager>();
                    _loginManager.Logoff += OnLoginOff;
                    _vCloudClientManager = AppManager.Instance.GetManager<IvCloudClientManager>();
                    _terminalGuideManager = AppManager.Instance.GetManager<ITerminalGuideManager>();
                    _platformManager = AppManager.Instance.GetManager<IPlatformManager>();
                    _uiManager = AppManager.Instance.GetManager<IUIManager>();
                    _terminalGuideManager.GuideConfig.OnFinished += OnGuideFinished;
                    _vCloudClientManager.ConnectionReplaced += OnConnectionReplaced;
                    _vCloudClientManager.VisitorReloginFail += OnVisitorReloginFail;
                    Logger.WriteLineDebug("MainPage Construct CustomTabView end");
                    ClientPluginContainer.PluginCollectionChanged += OnPluginCollectionChanged;
                    BindingContext = new MainPageViewModel(LoginSource.CloudReupload);
                }
                // LoadData runs on a thread-pool thread, which is why UI changes elsewhere go
                // through the main dispatcher.
                Task.Run(LoadData);
            }
        }

        private async void CheckShowGuide()
        {
            try
            {
            }
            catch (Exception e)
            {
                Logger.WriteLineError($"CheckShowGuide error:{e}");
            }
        }

        private void LoadData()
        {
            try
            {
                // Returns quietly if Init has not yet set the view model.
                if (!(BindingContext is MainPageViewModel model))
                {
                    return;
                }
                // Online LoginArgs mean a manual login just happened; missing or offline args fall
                // through to the privacy check and the saved profile.
                if (_loginManager.LoginArgs != null && _loginManager.LoginArgs.IsOffLine == false)
                {
                    model.LoadDataAfterManualLogin(CheckShowGuide);
                    _dataLaoded = true;
                }
                else
                {
                    if (!CheckPrivacyAgreed())
                    {
                        // The flag stays false here, so a later Init can try loading again after
                        // consent.
                        model.ShowPrivacyAgreePage();
                        return;
                    }

                    AccountProfile accountProfile = GetLastLoginProfile();
                    // With no saved profile or with AutoLogin off, the user gets the login page
                    // and the flag stays false.
                    if (accountProfile == null || accountProfile.AutoLogin == false)
                    {
                        model.ShowLoginPage();
                    }
                    else
                    {
                        model.LoadData(accountProfile, CheckShowGuide);
                        _dataLaoded = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and _dataLaoded keeps whatever value it had before the
                // failure.
                Logger.WriteLineError($"LoadData error, ex: {ex}");
            }
        }

        /// <summary>
        /// Consent is required only when the current language is "Chinese". It counts as given
        /// through the static AppManager flag or a stored PrivacyInfo, and a missing record counts
        /// as not agreed.
        /// </summary>
        private bool CheckPrivacyAgreed()
        {
            if (TranslateHelper.CurrentLanguage != "Chinese")
            {
                return true;
            }
            else if (AppManager.AgreedPrivacyPolicy)
                return true;
            else
            {
                var localManager = AppManager.Instance.GetManager<ILocalDataManager>();
                var privacyInfo = localManager.Get<PrivacyInfo>();
                return privacyInfo?.AgreePrivacyPolicy ?? false;
            }
        }
        /// <summary>
        /// Returns the profile of the last login, or null when the config item or its profile is
        /// missing.
        /// </summary>
        private AccountProfile GetLastLoginProfile()
        {
            var localManager = AppManager.Instance.GetManager<ILocalDataManager>();
            AccountProfileItem accountProfileItem = localManager.AccountProfileConfig.AccountProfileItem;
            if (accountProfileItem?.ProfileOfLastLogin != null)
            {
                return accountProfileItem.ProfileOfLastLogin;
            }

            return null;
        }

        /// <summary>
        /// Removals are handled first, then additions, then the header count and selection are
        /// reset.
        /// </summary>
        private void OnPluginCollectionChanged(object sender, CollectionChangedArgs<IClientPlugin> e)
        {
            foreach (IClientPlugin removedItem in e.RemovedItems)
            {
                Logger.WriteLineDebug($"remove page item {removedItem.Type}");
                SfTabItem item = CustomTabView.Items.FirstOrDefault(t => ((IMainTabItem) t).PluginType == removedItem.Type);
                if (item != null)
                {
                    _platformManager.MainDispatcher.Invoke(() => CustomTabView.Items.Remove(item));
                    Logger.WriteLineDebug($"remove page item {removedItem.Type} end");
                }
            }

            if (e.AddedItems.Any())
            {
                // The account tab is the anchor: other new tabs are inserted before it so it stays
                // last. Its index is read again for each insert, so [Front, Account] plus Chat
                // gives [Front, Chat, Account], and then Remedical goes in at index 2.
                var position = CustomTabView.Items.FirstOrDefault(t => t is MyAccountPage);
                Logger.WriteLineDebug($"e.AddedItems.Any() ");
                foreach (PluginType item in _pageCreators.Keys)
                {
                    try
                    {
                        Logger.WriteLineDebug($"Add page item {item}");
                        SfTabItem page = CustomTabView.Items.FirstOrDefault(n => ((IMainTabItem) n).PluginType == item);
                        Logger.WriteLineDebug($"oldPages.FirstOrDefault {item}");
                        // Types already shown are skipped, so repeated events do not duplicate
                        // tabs.
                        if (page != null)
                        {
                            continue;
                        }

                        IClientPlugin plugin = null;
                        // The account plugin is taken from all available plugins, not just the
                        // added ones, so its tab appears whenever any tab-backed plugin is added.
                        // First throws if there is none; the catch below logs it and moves on.
                        if (item == PluginType.QrCodePage)
                        {
                            plugin = ClientPluginContainer.AvailablePlugins.First(m => m.Type == item);
                        }
                        else
                        {
                            plugin = e.AddedItems.FirstOrDefault(t => t.Type == item);
                        }
                        Logger.WriteLineDebug($"e.AddedItems.FirstOrDefault {item}");
                        if (plugin == null)
                        {
                            // A cached type with no matching added plugin gets no tab in this
                            // pass.
                            continue;
                        }

                        Logger.WriteLineDebug($"new page {item}");
                        TabItemView tabItem = _pageCreators[item];
                        // The reset applies to the cached instance; for QrCodePage and FrontPage a
                        // new instance replaces it just below.
                        tabItem.ResetFirstClick();
                        page = tabItem;
                        if (item == PluginType.QrCodePage)
                        {
                            page = new MyAccountPage();
                        }
                        else if (item == PluginType.FrontPage)
                        {
                            page = new FrontPage();
                        }

                        Logger.WriteLineDebug($"set pluin {item}'s viewmodel");
                        _platformManager.MainDispatcher.Invoke(() =>
                                                               {
                                                                   // Both the page and its Content are bound to the
                                                                   // plugin's view model.
                                                                   page.BindingContext = plugin.ViewModel;
                                                                   page.Content.BindingContext = plugin.ViewModel;
                                                               });
                        Logger.WriteLineDebug($"set pluin {item}'s viewmodel done");
                        if (item == PluginType.FrontPage)
                        {
                            // The front page always goes first, whatever tabs already exist.
                            _platformManager.MainDispatcher.Invoke(() => CustomTabView.Items.Insert(0, page));
                        }
                        else
                        {
                            if (position == null)
                            {
                                _platformManager.MainDispatcher.Invoke(() => CustomTabView.Items.Add(page));
                            }
                            else
                            {
                                int index = CustomTabView.Items.IndexOf(position);
                                _platformManager.MainDispatcher.Invoke(() => CustomTabView.Items.Insert(index, page));
                            }
                        }
                        Logger.WriteLineDebug($"Add page item {item} end");
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteLineError($"Add Tab Item error:{ex}");
                    }
                }
            }

            if (e.AddedItems.Any() || e.RemovedItems.Any())
            {
                // Only tab-backed plugins count, so a plugin without a cached page (Live) adds no
                // header.
                var count = ClientPluginContainer.AvailablePlugins.Count(c => _pageCreators.ContainsKey(c.Type));
                // Example: available FrontPage, Training and QrCodePage, all cached, give a count
                // of 3; selection then returns to the first tab.
                _platformManager.MainDispatcher.Invoke(() =>
                                                       {
                                                           CustomTabView.VisibleHeaderCount = count;
                                                           CustomTabView.SelectedIndex = 0;
                                                       });
                // Read after the dispatched update. Only a FrontPage in first place is reset,
                // clicked and refreshed; any other first tab is left as it is.
                _currenTabItem = CustomTabView.Items.FirstOrDefault() as TabItemView;
                if (_currenTabItem is FrontPage homePage)
                {
                    homePage.Reset();
                    homePage.ClickTabItem();
                    homePage.RefreshPublicity();
                }
            }
            Logger.WriteLineDebug("End add new page");
        }

        /// <summary>
        /// Runs in a fixed order: drop the saved account profile, clear cached managers, empty the
        /// tabs, clear the plugin cache, then pop the modals.
        /// </summary>
        private async void OnLoginOff(object sender, EventArgs e)
        {
            var localDataManager = AppManager.Instance.GetManager<ILocalDataManager>();
            _loginManager.RemoveAccountProfile(localDataManager.AccountId);
            AppManager.Instance.ClearCacheManager();
            _platformManager.MainDispatcher.Invoke(() => CustomTabView.Items.Clear());
            ClientPluginContainer.ClearCache();
            // Pops modals one at a time without animation until none remain, disposing each page's
            // view model before the page itself.
            while (Application.Current.MainPage.Navigation.ModalStack.Any())
            {
                Page page = await Application.Current.MainPage.Navigation.PopModalAsync(false);
                if (page is PrimaryContentPage primaryContentPage)
                {
                    object bindingContext = primaryContentPage.BindingContext;
                    if (bindingContext is IPageViewModel viewModel)
                    {
                        viewModel.Dispose();
                    }
                    primaryContentPage.Dispose();
                }
            }

            // Cleared so the next Init can load again once the login manager holds LoginArgs.
            _dataLaoded = false;
            if (e is LogOffArgs logOffArgs)
            {
                // A server address change also resets system settings and the client leaf before
                // the login page is shown.
                if (logOffArgs.ChangeSeverAddress)
                {
                    var systemManager = AppManager.Instance.GetManager<ISystemManager>();
                    systemManager.ResetSystemSetting();
                    _vCloudClientManager.ResetClientLeafWithLock();
                }
            }

            IScreenStatusManager screenStatusManager = AppManager.Instance.GetManager<IScreenStatusManager>();
            if (screenStatusManager.CurrentScreenStatus == ScreenStatus.ShareScreen)
            {
                // Screen sharing is switched to the zoomed-out remote view before the app returns
                // to the login page.
                screenStatusManager.ChangeScreenStatus(ScreenStatus.ZoomOutScreenWithRemoteScreen);
            }
            // The login page is shown with IsAutoLogin set to true.
            await _uiManager.ShowPageAsync<ILoginPageViewModel>(new LoginPageViewModel() { IsAutoLogin = true }, false, true);
        }

        protected override bool OnBackButtonPressed()
        {
            // Back sends the app to the background; returning true stops the default back
            // navigation.
            _platformManager.ApplicationMoveToBackground();
            return true;
        }

        private void OnSelectedChanged(object sender, Syncfusion.XForms.TabView.SelectionChangedEventArgs e)
        {
            // The tab is matched by its Title against the event's Name, taking the first match.
            // Choosing the current tab again calls ClickTabItem without LeaveTabItem.
            TabItemView item = CustomTabView.Items.FirstOrDefault(c => c.Title == e.Name) as TabItemView;
            if (item != null)
            {
                item.ClickTabItem();
                if (_currenTabItem != item)
                {
                    _currenTabItem?.LeaveTabItem();
                    _currenTabItem = item;
                }
            }
        }
    }
}
