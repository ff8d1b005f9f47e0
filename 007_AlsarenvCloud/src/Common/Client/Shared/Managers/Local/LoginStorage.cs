/*
 * Models the saved login profile: one AccountProfileItem per server address, each holding the
 * accounts used there and the one that logged in last. AccountProfileConfig reads the current
 * ServerAddress from ISystemManager on every lookup, so results follow whichever server is active.
 * It forwards updates and removals to that server's item. Passwords are kept only when
 * remember-password is set.
 */
namespace Alsaren.vCloud.Common.Client.Shared.Managers.Local
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Alsaren.IUS.Common.Interfaces;
    using Alsaren.IUS.Common.Log;
    using Alsaren.IUS.Common.Utilities;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces;
    using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data;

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
                ISystemManager systemManager = AppManager.Instance.GetManager<ISystemManager>();
                // Returns null when no item exists for the current server, and the first match if
                // several share an address.
                return AccountProfileItems.FirstOrDefault(m => m.ServerAddress == systemManager.ServerAddress);
            }
        }

        [IgnoreDataMember]
        public string Id => "LoginProfile.prof";

        public AccountProfileConfig()
        {
            // Starts with an empty list so that AddOrUpate and Remove can search a new config
            // without a null check.
            AccountProfileItems = new List<AccountProfileItem>();
        }

        public void AddOrUpate(int processId, string accountId, string accountName, string password, bool rememberPassword, bool autoLogin, string clientId)
        {
            ISystemManager systemManager = AppManager.Instance.GetManager<ISystemManager>();
            AccountProfileItem? accountProfileItem = AccountProfileItems?.FirstOrDefault((AccountProfileItem m) => m.ServerAddress == systemManager.ServerAddress);
            // Example: with no item yet for the current server, a new item is created whose only
            // profile is this login, which also becomes its last login.
            if (accountProfileItem == null)
            {
                // An unremembered password is stored as an empty string.
                AccountProfile profileOfLastLogin = new AccountProfile(processId, accountId, accountName, rememberPassword ? password : string.Empty, rememberPassword, autoLogin);
                AccountProfileItem profileItem = new AccountProfileItem(systemManager.ServerAddress, profileOfLastLogin, clientId);
                AccountProfileItems?.Add(profileItem);
            }
            else
            {
                accountProfileItem.UpdateClientId(clientId);
                accountProfileItem.AddOrUpate(processId, accountId, accountName, rememberPassword ? password : string.Empty, rememberPassword, autoLogin);
            }
        }

        public void Remove(string accountId)
        {
            ISystemManager systemManager = AppManager.Instance.GetManager<ISystemManager>();
            AccountProfileItem? accountProfileItem = AccountProfileItems.FirstOrDefault((AccountProfileItem m) => m.ServerAddress == systemManager.ServerAddress);
            accountProfileItem?.Remove(accountId);
        }
    }

    [DataContract]
    public class AccountProfileItem
    {
        public AccountProfileItem(string serverAddress, AccountProfile profileOfLastLogin, string clientId)
        {
            ServerAddress = serverAddress;
            ProfileOfLastLogin = profileOfLastLogin;
            // The first profile is both the last login and the sole entry in Profiles, and the two
            // share one object.
            Profiles = new List<AccountProfile> { ProfileOfLastLogin };
            ClientId = clientId;
        }

        [DataMember]
        public string ClientId { get; private set; }

        [DataMember]
        public string ServerAddress { get; private set; }

        [DataMember]
        public List<AccountProfile> Profiles { get; private set; }

        [DataMember]
        public AccountProfile ProfileOfLastLogin { get; private set; }

        public void AddOrUpate(int processId, string accountId, string accountName, string password, bool rememberPassword, bool autoLogin)
        {
            // Accounts are matched by AccountId. A later call does not change the account name of
            // an existing profile.
            var profile = Profiles.FirstOrDefault(x => x.AccountId == accountId);
            if (profile == null)
            {
                profile = new AccountProfile(processId, accountId, accountName, rememberPassword ? password : string.Empty, rememberPassword, autoLogin);
                Profiles.Add(profile);
            }
            else
            {
                profile.AccountPassord = rememberPassword ? password : string.Empty;

                profile.ProcessId = processId;
                profile.IsRememberPassword = rememberPassword;
                profile.AutoLogin = autoLogin;
                // LoginTime uses local time.
                profile.LoginTime = DateTime.Now;
            }

            // Example: with Profiles [u1], a call for u2 with rememberPassword false gives
            // Profiles [u1, u2], an empty password for u2 and ProfileOfLastLogin u2.
            ProfileOfLastLogin = profile;
        }

        public void UpdateClientId(string clientId)
        {
            ClientId = clientId;
        }

        public void Remove(string accountId)
        {
            var profile = Profiles.FirstOrDefault(x => x.AccountId == accountId);
            if (profile != null)
            {
                Profiles.Remove(profile);
            }

            // The last-login pointer is cleared when it names the removed account, even if that
            // account was not found in Profiles.
            if (accountId == ProfileOfLastLogin?.AccountId)
            {
                ProfileOfLastLogin = null;
            }
        }
    }
}
