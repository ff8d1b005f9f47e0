/*
 * Serializable login profile that keeps the password only in encoded form. The private Password
 * member is the serialized data, and the public AccountPassord property encodes on set and decodes
 * on get through EncryptHelper. The constructor routes its password through that property, so the
 * stored value is already encoded.
 */
using System;
using System.Runtime.Serialization;
using Alsaren.vCloud.Common.Client.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Managers.Interfaces.Data
{
    [DataContract]
    public class AccountProfile
    {
        [DataMember]
        public string  AccountId { get; set; }

        [DataMember]
        public string  AccountName { get; private set; }

        [DataMember]
        private string Password { get; set; }

        [IgnoreDataMember]
        public string  AccountPassord
        {
            get { return EncryptHelper.Decode(Password); }
            set
            {
                var  password = EncryptHelper.Encode(value);
                Password = password;
            }
        }

        [DataMember]
        public  bool   IsRememberPassword { get; set; }

        [DataMember]
        public  bool   AutoLogin { get; set; }

        [DataMember]
        public  int    ProcessId { get; set; }

        /// <summary>
        /// The constructor sets this to local DateTime.Now, not UTC.
        /// </summary>
        [DataMember]
        public  DateTime LoginTime { get; set; }

        /// <summary>
        /// The constructor leaves this at 0; updating it is left to callers.
        /// </summary>
        [DataMember]
        public  int    NumberOfLoginFailures { get; set; }

        public AccountProfile(int processId, string accountId,string accountName, string password,bool isRememberPassword, bool autoLogin)
        {
            ProcessId = processId;
            AccountId = accountId;
            AccountName = accountName;
            AccountPassord = password;
            IsRememberPassword = isRememberPassword;
            AutoLogin = autoLogin;
            LoginTime = DateTime.Now;
        }
    }
}
