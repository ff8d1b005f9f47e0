/*
 * Maps each portal operation to one HTTP call under BaseUrl followed by "/api/". The calls use the
 * GET, POST and DELETE helpers of BaseServiceClient. POST bodies are name/value dictionaries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using vCloud.Utils.Results;

namespace vCloud.Utils
{
    /// <summary>
    /// The portal's HTTP API. BaseUrl is the portal's address (the stand-in portal on this machine by default).
    /// </summary>
    public class ServiceClient : BaseServiceClient
    {
        /// <summary>
        /// Static, so changing it redirects every ServiceClient instance, including ones already
        /// created.
        /// </summary>
        public static string BaseUrl = "http://127.0.0.1:9102/";

        /// <summary>
        /// The trailing slash is trimmed first, so BaseUrl gives the same path with or without one.
        /// For example, Api("user") always ends in "/api/user".
        /// </summary>
        static string Api(string path) => BaseUrl.TrimEnd('/') + "/api/" + path;

        public Task<AuthInfoResult> Login(string userName, string password)
        {
            return POST<AuthInfoResult>(Api("login"), new Dictionary<string, string> { { "username", userName }, { "password", password } });
        }

        public Task<BaseResult> CheckSession() => GET<BaseResult>(Api("session"));

        public Task<UserResult> GetAuthUserInfo() => GET<UserResult>(Api("user"));

        public Task<NotificationResult> GetNotifications() => GET<NotificationResult>(Api("notifications"));

        /// <summary>
        /// The product name is appended to the query string as it is.
        /// </summary>
        public Task<VersionResult> GetApplicationVersion() => GET<VersionResult>(Api("version?product=" + App.AppName));

        public Task<RedirectSmartClassResult> RedirectSmartClass() => GET<RedirectSmartClassResult>(Api("smartclass"));

        public Task<AccessTokenResult> SetAccessToken(string token)
        {
            return POST<AccessTokenResult>(Api("accesstoken"), new Dictionary<string, string> { { "token", token }, { "product", App.AppName } });
        }

        public Task<BaseResult> InvalidateAccessToken() => DELETE<BaseResult>(Api("accesstoken"));

        public Task<BaseResult> KillSession() => DELETE<BaseResult>(Api("session"));

        public async Task<bool> AuthenticatePCByQRCode(string code)
        {
            var result = await POST<BaseResult>(Api("qrlogin"), new Dictionary<string, string> { { "code", code } });
            // Reduces the reply to a flag: a null result and an unsuccessful one both give false.
            return result != null && result.success;
        }
    }
}
