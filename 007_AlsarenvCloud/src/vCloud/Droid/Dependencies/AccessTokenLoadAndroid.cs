/*
 * Supplies the access token from Global.Token and returns an empty string instead of null when no
 * token is set, so callers always get a non-null string.
 */
using Xamarin.Forms;
using vCloud.Utils.Dependencies;
using vCloud.Utils;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;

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
