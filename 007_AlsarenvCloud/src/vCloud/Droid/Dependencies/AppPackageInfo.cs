/*
 * Reads this app's version name and version code from the package manager for its own package.
 * Each lookup catches the package-not-found error, prints the stack trace and returns a sentinel:
 * an empty string for the name and -1 for the code.
 */
using Xamarin.Forms;
using vCloud.Utils.Dependencies;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware;

namespace vCloud.Droid.Dependencies
{
    public class AppPackageInfo : IAppPackageInfo
    {
        public string GetAppVersion()
        {
            try
            {
                return Forms.Context.PackageManager.GetPackageInfo(Forms.Context.PackageName, 0).VersionName;
            }
            catch (PackageManager.NameNotFoundException e)
            {
                e.PrintStackTrace();
                return "";
            }
        }

        public int GetVersionCode()
        {
            try
            {
                return Forms.Context.PackageManager.GetPackageInfo(Forms.Context.PackageName, 0).VersionCode;
            }
            catch (PackageManager.NameNotFoundException e)
            {
                e.PrintStackTrace();
                return -1;
            }
        }
    }
}
