using Xamarin.Forms;
using vCloud.Utils.Dependencies;
using vCloud.Utils;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Java.Util;
using Android.Provider;

namespace vCloud.Droid.Dependencies
{
    /// <summary>
    /// Access token load.
    /// </summary>
    public class AccessTokenLoadAndroid : IAccesTokenLoad
    {
        public string GetAccessToken()
        {
            if (!(string.IsNullOrEmpty(Global.Token)))
                return Global.Token;

            return "";
        }
    }
}
