/*
 * Login screen that acts as its own binding context, so its XAML can read localized text through
 * Resources, Locale and the string indexer. The constructor fills in a stored user name and
 * subscribes to Session.Client.OnLogon. A login starts either from the button or automatically on
 * appearing when stored credentials exist, and its result comes back only through Client_OnLogon.
 * That handler either shows the form again with an alert, or unsubscribes, requests notifications
 * and replaces the app's MainPage. A language toggle switches between "tr" and "en", rebuilds
 * Resources so bindings refresh, and saves the choice in the application properties.
 */
using vCloud.Resources;
using vCloud.Utils;
using System;
using Xamarin.Forms;
using vCloud.Utils.Results;
using vCloud.Utils.CustomControls;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Types;
using Plugin.Connectivity;
using System.Linq;
using System.Collections.Generic;
using Plugin.Multilingual;
using System.Globalization;
using vCloud.ViewModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace vCloud.Pages
{
	public partial class IxlaNixLoginPage : ContentPage, INotifyPropertyChanged
    {
		public IxlaNixLoginPage (string openingMode = LoginPageOpeningMode.Normal)
		{
			InitializeComponent ();
			this.BindingContext = this;
			// The culture's parent name is used, so "tr-TR" yields "tr".
			Resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
			Locale = CrossMultilingual.Current.CurrentCultureInfo.Name;
			if (Application.Current.Properties.ContainsKey("UserName")) { 
				usernameEntry.Text = Application.Current.Properties["UserName"].ToString();
			} else {
				usernameEntry.Text = "";
			}
			passwordEntry.Text = "";

			// This stays subscribed after a failed login, so a retry reuses the same handler; only
			// a successful logon removes it.
			Session.Client.OnLogon += Client_OnLogon;
			labelVersion.Text = Resources["VersionString"] + " " + DependencyService.Get<IAppPackageInfo>().GetAppVersion();
		}

        private LocalizedResources localizedResources;
        public LocalizedResources Resources
        {
            get
            {
                return localizedResources;
            }
            set
            {
                localizedResources = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Resources)));
            }
        }


        private string locale;

        public string Locale
        {
            get
            {
                return locale;
            }
            set
            {
                locale = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Locale)));
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string property = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        async void OnLoginButtonClicked (object sender, EventArgs e)
		{
			// On iOS, when a forced update is flagged, the versioning flow runs instead of the
			// login.
			if (Device.RuntimePlatform == Device.iOS && VCloudHelper.Instance.RemoteVersion != null && VCloudHelper.Instance.RemoteVersion.mobileVersionInfo.ForcedUpdateAwailable){
				await VCloudHelper.Instance.HandleVersioning();
				return;
			}
			// Only an exact empty string is rejected; whitespace-only input still goes on to the
			// server.
			if (usernameEntry.Text == string.Empty || passwordEntry.Text == string.Empty)
			{
				await DisplayAlert("", AppResources.UsernamePasswordFieldsCantBeBlank, AppResources.OKButtonText);
				return;
			}
			login(usernameEntry.Text, passwordEntry.Text);
	    }
	
		/// <summary>
		/// Hides the form and starts the login; the outcome arrives later through the OnLogon
		/// event, not through this method.
		/// </summary>
		public async void login(string userName, string password)
		{

			mainContainer.IsVisible = false;

			Session.Client.Login(userName, password, false);

			await Task.Delay (100);
		}

		protected async override void OnAppearing ()
		{
           
            base.OnAppearing ();
            VCloudHelper.Instance.HasSiteLoaded = false;
            VCloudHelper.Instance.VersionCkecked = false;
			// The remote version is fetched only while it is still null, and the progress HUD is
			// shown only for that fetch. Dismiss below runs either way.
			if (VCloudHelper.Instance.RemoteVersion == null) {
	            DependencyService.Get<IProgressHUD>().ShowMessage();

	            ServiceClient client = new ServiceClient ();
	            VCloudHelper.Instance.RemoteVersion = await client.GetApplicationVersion ();
			}
			DependencyService.Get<IProgressHUD>().Dismiss();

			// The flag is reset just above, so this block runs on every appearance.
			if (!VCloudHelper.Instance.VersionCkecked)
			{
				VCloudHelper.Instance.VersionCkecked = true;
				if (VCloudHelper.Instance.RemoteVersion != null)
				{
					await VCloudHelper.Instance.HandleVersioning();
				}
				// Auto-login with saved credentials. On the failure paths, Client_OnLogon
				// dismisses the HUD shown here.
				if (VCloudHelper.Instance.Credentials.DoCredentialsExist())
				{
					DependencyService.Get<IProgressHUD>().ShowMessage();
					login(VCloudHelper.Instance.Credentials.UserName, VCloudHelper.Instance.Credentials.Password);
				}
			}
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
			GC.Collect ();
		}

		async void Client_OnLogon(object sender, LoginEventArgs e)
		{
			IsBusy = false;

			// Connectivity is checked before the login result, so an offline device gets the
			// connectivity warning rather than a login failure.
			if (!CrossConnectivity.Current.IsConnected)
			{
				mainContainer.IsVisible = true;
				DependencyService.Get<IProgressHUD>().Dismiss();
				await Application.Current.MainPage.DisplayAlert(AppResources.WarningString, AppResources.CheckConnectivityString, AppResources.OKButtonText);
				return;
			}

			if (!e.LoginCompleted)
			{
				mainContainer.IsVisible = true;
				DependencyService.Get<IProgressHUD>().Dismiss();
				await DisplayAlert(AppResources.LoginFailedHeader, AppResources.LoginFailedMessage, AppResources.OKButtonText);

				return;
			}
					
			// Unsubscribing here keeps this handler from firing again once the page has been
			// replaced.
			Session.Client.OnLogon -= Client_OnLogon;

			// The handler is attached before GetNotifications is called, so the result event
			// cannot arrive before there is a listener.
			Session.Client.OnNotificationLoaded += Client_OnNotificationLoaded;
			Session.Client.GetNotifications();

			#region navigationpage
			Application.Current.MainPage = new NavigationPage(new MainPage());
			NavigationPage.SetHasNavigationBar(this, false);
            #endregion

		}

		void Client_OnNotificationLoaded(object sender, NotificationLoadEventArgs e)
		{
			if (!e.HasError)
			{
				var notifications = new List<NotificationModel>();
				Session.HasNotification = notifications.Any(x => x.IsSeen == false);
			}
			else
			{
				Session.HasNotification = false;
			}
		}

		void LabelResetPassword_TappedHandler(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Sends a CultureChangedMessage with an empty message key, then rebuilds Resources so
		/// bound labels refresh. It also saves the language under the "language" property.
		/// </summary>
		private void SetLanguage(string langName)
		{
			MessagingCenter.Send<object, CultureChangedMessage>(this, string.Empty, new CultureChangedMessage(langName));
			Resources = new LocalizedResources(typeof(AppResources), AppResources.Culture.Parent.Name);
			labelVersion.Text = Resources["VersionString"] + " " + DependencyService.Get<IAppPackageInfo>().GetAppVersion();
            Application.Current.Properties["language"] = langName;
            Application.Current.SavePropertiesAsync();
        }

		/// <summary>
		/// Looks up a resource string in the current AppResources.Culture; ResourceManager returns
		/// null for an unknown key.
		/// </summary>
		public string this[string key] => AppResources.ResourceManager.GetString(key, AppResources.Culture);

		public void LanguageButton_Clicked (object sender, EventArgs e){
			// A culture named exactly "tr" becomes "en"; any other name, such as "tr-TR" or "en",
			// becomes "tr".
			Locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "tr" ? "en" : "tr";
			CultureInfo culture = new CultureInfo(Locale);
            AppResources.Culture = culture;
            CrossMultilingual.Current.CurrentCultureInfo = culture;
            SetLanguage(Locale);
		}

		private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			// Same toggle as LanguageButton_Clicked, fired from a tap gesture.
			Locale = CrossMultilingual.Current.CurrentCultureInfo.Name == "tr" ? "en" : "tr";
			CultureInfo culture = new CultureInfo(Locale);
            AppResources.Culture = culture;
            CrossMultilingual.Current.CurrentCultureInfo = culture;
            SetLanguage(Locale);
			
		}

    }
}
