/*
 * Holds the accounts used against one server key: the list of profiles, the client id and the
 * profile of the most recent login attempt. AddOrUpate matches profiles by AccountName and keeps a
 * failure counter, while Remove matches by AccountId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alsaren.IUS.Common.Log;
using Alsaren.vCloud.Common.Client.Managers.Interfaces.Data;

namespace Alsaren.vCloud.Common.Client.Managers.Local
{
    [DataContract]
    public class AccountProfileItem
    {
        public AccountProfileItem(string serverAddress, AccountProfile profileOfLastLogin, string clientId)
        {
            ServerAddress = serverAddress;
            ProfileOfLastLogin = profileOfLastLogin;

            // A null profile gives an empty list; otherwise the list starts with that profile,
            // which is also the last-login one.
            if (profileOfLastLogin == null)
            {
                Profiles = new List<AccountProfile>();
            }
            else
            {
                Profiles = new List<AccountProfile> { ProfileOfLastLogin };
            }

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

        public void AddOrUpate(int processId, string accountId, string accountName, string password, bool rememberPassword, bool autoLogin, bool isLoginFail = false)
        {
            // Lookup is by AccountName, so an account that keeps its name but has a new id updates
            // the existing profile.
            var accoundProfile = Profiles.FirstOrDefault(x => x.AccountName == accountName);

            if (accoundProfile == null)
            {
                accoundProfile = new AccountProfile(
                    processId,
                    accountId,
                    accountName,
                    rememberPassword ? password : string.Empty, rememberPassword,
                    autoLogin);
                Profiles.Add(accoundProfile);
            }
            else
            {
                // For an existing profile the id, process id, password rule and auto-login are
                // overwritten and LoginTime is stamped with local time.
                accoundProfile.AccountPassord = rememberPassword ? password : string.Empty;

                accoundProfile.AccountId = accountId;
                accoundProfile.ProcessId = processId;
                accoundProfile.IsRememberPassword = rememberPassword;
                accoundProfile.AutoLogin = autoLogin;
                accoundProfile.LoginTime = DateTime.Now;
            }

            // The counter grows by one per failure and any success resets it, e.g. fail, fail,
            // succeed gives 1, 2, 0.
            if (isLoginFail)
            {
                accoundProfile.NumberOfLoginFailures++;
            }
            else
            {
                accoundProfile.NumberOfLoginFailures = 0;
            }

            // Set even after a failed attempt, so it names the last account tried, not the last
            // successful one.
            ProfileOfLastLogin = accoundProfile;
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

            // Cleared whenever the ids match, even if no profile in the list had that id.
            if (accountId == ProfileOfLastLogin?.AccountId)
            {
                ProfileOfLastLogin = null;
            }
        }
    }
}
