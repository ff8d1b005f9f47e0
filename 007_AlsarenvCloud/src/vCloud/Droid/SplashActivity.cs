/*
 * Acts as the launcher screen: it shows the splash theme, copies notification data from its start
 * intent into an intent for MainActivity, and starts that activity. NoHistory drops the splash
 * from the back stack once MainActivity is shown, so Back never returns to it.
 */
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using vCloud.Component;
using Xamarin.Forms;
using vCloud.Utils;
using vCloud.Models.Entities;
using vCloud.Utils.Dependencies;

namespace vCloud.Droid
{
    [Activity(Theme = "@style/MainTheme.Splash", MainLauncher = true, NoHistory = true,ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        protected async override void OnCreate(Bundle bundle)
        {

            base.OnCreate(bundle);

            // Extras that were not sent, as on a normal launcher start, come back as null and are
            // forwarded as null.
            var msg = Intent.GetStringExtra("message");
            var notificationType = Intent.GetStringExtra("notificationType");
            var resourceId = Intent.GetStringExtra("resourceId");
            var userId = Intent.GetStringExtra("other-parameter");
            var link = Intent.GetStringExtra("link");

            var mainActivityIntent = new Intent(this, typeof(MainActivity));
            // Each value is re-keyed with a notification_ prefix, and "other-parameter" becomes
            // notification_userId.
            mainActivityIntent.PutExtra("notification_message", msg);
            mainActivityIntent.PutExtra("notification_notificationType", notificationType);
            mainActivityIntent.PutExtra("notification_resourceId", resourceId);
            mainActivityIntent.PutExtra("notification_userId", userId);
            mainActivityIntent.PutExtra("notification_link", link);

            StartActivity(mainActivityIntent);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
      
    
        public bool IsPlayServicesAvailable()
        {
            // Only ConnectionResult.Success counts as available. Every other result code, whether
            // recoverable or not, returns false.
            int resultCode = GooglePlayServicesUtil.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (GooglePlayServicesUtil.IsUserRecoverableError(resultCode))
                {

                }
                return false;
            }
            return true;
        }
    }
}
