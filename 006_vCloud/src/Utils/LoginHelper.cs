/*
 * Wraps the ServiceClient login and session check. A successful login is copied into Session and
 * VCloudHelper so later calls can use it.
 */
using System.Threading.Tasks;

namespace vCloud.Utils
{
    public class LoginHelper
    {
        /// <summary>
        /// Logs in to the portal; on success keeps the session id and the account's service URLs.
        /// </summary>
        public async Task<bool> GetSID(string userName, string password)
        {
            using (var client = new ServiceClient())
            {
                var result = await client.Login(userName, password);
                // A null result, an unsuccessful reply or missing auth info all count as failure,
                // and then no session state is changed.
                if (result == null || !result.success || result.authInfo == null)
                    return false;
                // The same user cookie goes into both session id fields.
                Session.SID = Session.SessionID = result.authInfo.userCookie;
                Session.ServiceUrl = result;
                VCloudHelper.Instance.AuthInfo = result;
                return true;
            }
        }

        public async Task<bool> CheckSession()
        {
            using (var client = new ServiceClient())
            {
                var result = await client.CheckSession();
                return result != null && result.success;
            }
        }
    }
}
