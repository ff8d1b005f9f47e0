/*
 * Login screen that restores a saved user name, signs in through the shared Session.Client, and
 * switches the UI language between Turkish and English. Sign-in is event-driven: login hides the
 * form and calls Session.Client.Login, and the result arrives later in Client_OnLogon. That
 * handler either shows the form again with an alert or replaces the app's main page. On each
 * appearance the page fetches the remote version if it has none yet, runs the version handling,
 * and logs in automatically when stored credentials exist. The page is its own binding context and
 * raises its own PropertyChanged for Resources and Locale, so localized bindings refresh after a
 * language change.
 */
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using vCloud.Utils;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Plugin.Connectivity;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Types;
using vCloud.Resources;
using System.Globalization;
using Plugin.Multilingual;

namespace vCloud.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VCloudLoginPage : ContentPage, INotifyPropertyChanged
    {
        public VCloudLoginPage(string openingMode = LoginPageOpeningMode.Normal)
        {
            InitializeComponent();
            this.BindingContext = this;
            // Built from the parent of the resource culture, so a culture such as "tr-TR" gives
            // "tr".
            Resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
            Locale = CrossMultilingual.Current.CurrentCultureInfo.Name;
            if (Application.Current.Properties.ContainsKey("UserName"))
            {
                // Only the user name is restored from app properties; the password field always
                // starts blank.
                usernameEntry.Text = Application.Current.Properties["UserName"].ToString();
            }
            else
            {
                usernameEntry.Text = "";
            }
            passwordEntry.Text = "";
            // Subscribed for the life of the page until a login succeeds, so failed attempts and
            // retries all reach Client_OnLogon.
            Session.Client.OnLogon += Client_OnLogon;
            // Set in code rather than bound, so SetLanguage has to rebuild this text after a
            // language change.
            labelVersion.Text = Resources["VersionString"] + " " + DependencyService.Get<IAppPackageInfo>().GetAppVersion();

        }
        public LocalizedResources Resources
        {
            get { return _resources; }
            set
            {
                _resources = value;
                // Raising the change for Resources makes bindings that read Resources[...] look up
                // their strings again in the new culture.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Resources"));
            }
        }
        LocalizedResources _resources; string _locale;
        public string Locale
        {
            get { return _locale; }
            set
            {
                _locale = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Locale"));
            }
        }
        public void OnPropertyChanged([CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this,
              new PropertyChangedEventArgs(property));
        }
        /// <summary>
        /// Hides the event inherited from ContentPage. Because the class lists
        /// INotifyPropertyChanged itself, listeners that go through that interface get this event,
        /// and the setters above raise it.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        async void OnLoginButtonClicked(object sender, System.EventArgs e)
        {
            // On iOS, when the remote version reports a forced update, sign-in is blocked and only
            // the version handling runs.
            if (Device.RuntimePlatform == Device.iOS && VCloudHelper.Instance.RemoteVersion != null && VCloudHelper.Instance.RemoteVersion.mobileVersionInfo.ForcedUpdateAwailable)
            {
                await VCloudHelper.Instance.HandleVersioning();
            }
            else
            {
                if (usernameEntry.Text != string.Empty && passwordEntry.Text != string.Empty)
                {
                    // Not awaited; the outcome is reported later through the OnLogon event.
                    login(usernameEntry.Text, passwordEntry.Text);
                }
                else
                {
                    await DisplayAlert("", AppResources.UsernamePasswordFieldsCantBeBlank, AppResources.OKButtonText);
                }
            }
        }

        public async void login(string userName, string password)
        {
            // The form stays hidden until Client_OnLogon shows it again on a failed login.
            mainContainer.IsVisible = false;
            Session.Client.Login(userName, password, false);
            await Task.Delay(100);
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Both flags are cleared on every appearance, so the version check and auto-login
            // below run each time the page is shown.
            VCloudHelper.Instance.HasSiteLoaded = false;
            VCloudHelper.Instance.VersionCkecked = false;
            // The remote version is fetched only while none is cached, so later appearances reuse
            // the stored value.
            if (VCloudHelper.Instance.RemoteVersion == null)
            {
                DependencyService.Get<IProgressHUD>().ShowMessage();
                ServiceClient client = new ServiceClient();
                VCloudHelper.Instance.RemoteVersion = await client.GetApplicationVersion();

            }
            DependencyService.Get<IProgressHUD>().Dismiss();
            if (!VCloudHelper.Instance.VersionCkecked)
            {
                VCloudHelper.Instance.VersionCkecked = true;
                if (VCloudHelper.Instance.RemoteVersion != null)
                {
                    await VCloudHelper.Instance.HandleVersioning();
                }
                if (VCloudHelper.Instance.Credentials.DoCredentialsExist())
                {
                    // The HUD stays up during auto-login; Client_OnLogon dismisses it when the
                    // login fails.
                    DependencyService.Get<IProgressHUD>().ShowMessage();
                    login(VCloudHelper.Instance.Credentials.UserName, VCloudHelper.Instance.Credentials.Password);
                }
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            System.GC.Collect();
        }

        private async void Client_OnLogon(object sender, LoginEventArgs e)
        {
            IsBusy = false;
            // Connectivity is checked first, so an offline failure shows the connectivity warning
            // instead of the login-failed message.
            if (CrossConnectivity.Current.IsConnected == false)
            {
                mainContainer.IsVisible = true;
                DependencyService.Get<IProgressHUD>().Dismiss();
                await Application.Current.MainPage.DisplayAlert(AppResources.WarningString, AppResources.CheckConnectivityString, AppResources.OKButtonText);
                return;
            }
            else if (!e.LoginCompleted)
            {
                mainContainer.IsVisible = true;
                DependencyService.Get<IProgressHUD>().Dismiss();
                await DisplayAlert(AppResources.LoginFailedHeader, AppResources.LoginFailedMessage, AppResources.OKButtonText);
                return;
            }
            else
            {
                // Unsubscribes before the page is replaced, so later logons are not handled by
                // this page.
                Session.Client.OnLogon -= Client_OnLogon;
                // Subscribes before requesting notifications so the loaded event is not missed.
                Session.Client.OnNotificationLoaded += Client_OnNotificationLoaded;
                Session.Client.GetNotifications();
                Application.Current.MainPage = new NavigationPage(new MainPage());
                NavigationPage.SetHasNavigationBar(this, false);

            }
        }
        private void Client_OnNotificationLoaded(object sender, NotificationLoadEventArgs e)
        {
            if (e.HasError == false)
            {
                Session.HasNotification = new System.Collections.Generic.List<ViewModel.NotificationModel>().Any(x=>x.IsSeen == false);
            }
            else
            {
                // On a load error the notification flag is cleared.
                Session.HasNotification = false;
            }
        }
        private void LabelResetPassword_TappedHandler(object sender, System.EventArgs e)
        {

        }
        void SetLanguage(string langName)
        {
            // Broadcasts the new language under an empty message key to any MessagingCenter
            // subscribers.
            Xamarin.Forms.MessagingCenter.Send<object, CultureChangedMessage>(this, "", new CultureChangedMessage(langName));
            // Reads AppResources.Culture, so callers must set that culture before calling this
            // method.
            Resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
            labelVersion.Text = Resources["VersionString"] + " " + DependencyService.Get<IAppPackageInfo>().GetAppVersion();
            // Stores the chosen language in app properties; SavePropertiesAsync is not awaited.
            Application.Current.Properties["language"] = langName;
            Application.Current.SavePropertiesAsync();
        }

        public string this[string key]
        {
            // Uses AppResources.Culture, whereas i18n.Translate uses the thread's current culture.
            get { return AppResources.ResourceManager.GetString(key, AppResources.Culture); }
        }
        public void LanguageButton_Clicked(object sender, System.EventArgs e)
        {
            // Only an exact "tr" switches to "en"; any other name, such as "tr-TR" or "de",
            // switches to "tr".
            Locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "tr" ? "en" : "tr";
            CultureInfo cultureInfo = new CultureInfo(Locale);
            AppResources.Culture = cultureInfo;
            CrossMultilingual.Current.CurrentCultureInfo = cultureInfo;
            SetLanguage(Locale);
        }
        private void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // Same toggle as LanguageButton_Clicked, triggered by a tap gesture.
            Locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "tr" ? "en" : "tr";
            CultureInfo cultureInfo = new CultureInfo(Locale);
            AppResources.Culture = cultureInfo;
            CrossMultilingual.Current.CurrentCultureInfo = cultureInfo;
            SetLanguage(Locale);
        }
    }
}
