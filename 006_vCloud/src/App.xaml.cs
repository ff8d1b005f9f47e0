/*
 * Sets up the application before any page is shown: it fills in default persisted properties,
 * applies the stored language to the resource and multilingual cultures, makes sure a Session
 * exists, registers for push notifications on iOS and opens the login page for the current
 * package. Lifecycle callbacks then pass start, sleep and resume to Session, and resume also asks
 * the client to check the session.
 */
using System.Globalization;
using PushNotification.Plugin;
using vCloud.Pages;
using vCloud.Resources;
using vCloud.Utils;
using vCloud.Utils.Dependencies;
using vCloud.Utils.Types;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace vCloud
{
	public partial class App : Application
	{
        /// <summary>
        /// Gives a fixed name for each of the two known packages and an empty string for any other
        /// package.
        /// </summary>
        public static string AppName
        {
            get
            {
                if(VCloudPackageInfo.PackageName == VCloudPackageInfo.VCLOUD)
                {
                    return "sebitvcloudmobile2017";
                }
                else if(VCloudPackageInfo.PackageName == VCloudPackageInfo.IXLANIX)
                {
                    return "ixlanix2017";
                }
                return "";
            }
        }
		public App ()
		{
			InitializeComponent ();
			// SetProperties writes all its defaults before its first await, so the "language" key
			// is sure to exist when the next line reads it, even though the save itself is not
			// awaited.
			SetProperties ();
			var culture = new CultureInfo(Application.Current.Properties["language"].ToString());
			AppResources.Culture = culture;
			Plugin.Multilingual.CrossMultilingual.Current.CurrentCultureInfo = culture;

            // A new Session is constructed only when no client exists yet, so recreating App does
            // not replace a live one.
            if(Session.Client == null)
            {
                new Session();
            }
            if (Device.OS == TargetPlatform.iOS)
            {
                CrossPushNotification.Current.Register();
            }
            // If the package matches neither value, MainPage is left unset here.
            if (VCloudPackageInfo.PackageName == VCloudPackageInfo.VCLOUD)
            {
                MainPage = new VCloudLoginPage(LoginPageOpeningMode.Normal);
            }
            else if(VCloudPackageInfo.PackageName == VCloudPackageInfo.IXLANIX)
            {
                MainPage = new IxlaNixLoginPage(LoginPageOpeningMode.Normal);
            }
		}

        public void CancelServiceCall()
        {
        }
        public void OpenQrScanner()
        {
        }

        /// <summary>
        /// Adds only the keys that are missing and saves just when something was added; "isfirst"
        /// becomes "1" on the first run and "0" afterwards, but that later "0" does not trigger a
        /// save by itself.
        /// </summary>
        public async void SetProperties()
        {
            bool savePropsNow = false;
            if (!Properties.ContainsKey("forgetuser"))
            {
                savePropsNow = true;
                Properties["forgetuser"] = true;
            }
            if (!Properties.ContainsKey("language"))
            {
                savePropsNow = true;
                Properties["language"] = "tr";
            }
            if (!Properties.ContainsKey("username"))
            {
                savePropsNow = true;
                Properties["username"] = "";
            }
            if (!Properties.ContainsKey("password"))
            {
                savePropsNow = true;
                Properties["password"] = "";
            }
            if (!Properties.ContainsKey("isfirst"))
            {
                savePropsNow = true;
                Properties["isfirst"] = "1";
            }
            else
                Properties["isfirst"] = "0";
            if(savePropsNow)
            {
                await SavePropertiesAsync();
            }
        }
		protected override void OnStart ()
		{
            Session.ActivityResumed();
		}

		protected override void OnSleep ()
		{
            Session.ActivityPaused();
		}

		protected override void OnResume ()
		{
            Session.ActivityResumed();
            // Relies on Session.Client having been set before the app is resumed.
            Session.Client.CheckSession();
		}
	}
}
