/*
 * Keeps the saved login profiles, one AccountProfileItem per server key, and is stored by the
 * account storage under the file name that Id returns. Every member first works out the server key
 * from the client server-config manager: it takes the current ServerAddress, or the literal
 * "FenritorServer" when that address is in FenritorServerUrls, so all those urls share one entry.
 * Reads, updates and removals then act only on the item whose ServerAddress equals that key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Interfaces;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    [DataContract]
    public class AccountProfileConfig : IFileStorage
    {
        [DataMember]
        public List<AccountProfileItem> AccountProfileItems { get; set; }

        [IgnoreDataMember]
        public AccountProfileItem AccountProfileItem
        {
            get
            {
                var serverConfigManager = AppManager.Instance
                    .GetManager<IClientServerConfigManager>();
                var serverAddress = serverConfigManager.ServerAddress;
                var fenritorServerUrls = serverConfigManager.FenritorServerUrls;
                if (fenritorServerUrls != null && fenritorServerUrls.Contains(serverAddress))
                    serverAddress = "FenritorServer";

                // Returns null when no item matches the current key, for example on the first
                // login to a new server.
                return AccountProfileItems.FirstOrDefault(m => m.ServerAddress == serverAddress);
            }
        }

        [IgnoreDataMember]
        public string Id => "LoginProfile.prof";

        public AccountProfileConfig()
        {
            // Starts empty so a fresh config can be looked up and added to at once.
            AccountProfileItems = new List<AccountProfileItem>();
        }

        public void AddOrUpate(int processId, string accountId, string accountName, string password, bool rememberPassword, bool autoLogin, string clientId, bool isLoginFail = false)
        {
            var serverConfigManager = AppManager.Instance
                .GetManager<IClientServerConfigManager>();
            var fenritorServerUrls = serverConfigManager.FenritorServerUrls;
            var serverAddress = serverConfigManager.ServerAddress;
            if (fenritorServerUrls != null && fenritorServerUrls.Contains(serverAddress))
                serverAddress = "FenritorServer";

            var item = AccountProfileItems?.FirstOrDefault(m => m.ServerAddress == serverAddress);

            if (item == null)
            {
                // The password is kept only when rememberPassword is set, otherwise an empty
                // string is stored; a failed login makes the new profile start with one failure.
                var profile = new AccountProfile(processId, accountId, accountName, rememberPassword ? password : string.Empty, rememberPassword, autoLogin);

                if (isLoginFail) profile.NumberOfLoginFailures++;

                var profileItem = new AccountProfileItem(serverAddress, profile, clientId);
                AccountProfileItems?.Add(profileItem);
            }
            else
            {
                // An existing entry takes the latest clientId and hands the profile update to the
                // item, which matches accounts by name.
                item.UpdateClientId(clientId);
                item.AddOrUpate(processId, accountId, accountName, rememberPassword ? password : string.Empty, rememberPassword, autoLogin, isLoginFail);
            }
        }

        public void Remove(string accountId)
        {
            var serverConfigManager = AppManager.Instance
                .GetManager<IClientServerConfigManager>();
            var serverAddress = serverConfigManager.ServerAddress;
            var fenritorServerUrls = serverConfigManager.FenritorServerUrls;
            if (fenritorServerUrls != null && fenritorServerUrls.Contains(serverAddress))
                serverAddress = "FenritorServer";

            // Does nothing when the current server has no entry.
            AccountProfileItems.FirstOrDefault(m => m.ServerAddress == serverAddress)?.Remove(accountId);
        }
    }
}
