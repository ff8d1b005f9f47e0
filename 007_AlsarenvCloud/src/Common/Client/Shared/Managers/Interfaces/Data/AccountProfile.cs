/*
 * Stores one account's login settings for local persistence through data-contract serialization.
 * The password is held only in encoded form in a private serialized member, and the public
 * AccountPassord property encodes on set and decodes on get through EncryptHelper, so callers only
 * ever see plain text.
 */
using System;
using System.Runtime.Serialization;
using Alsaren.vCloud.Common.Client.Shared.Common.Utilities;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    /// <summary>
    /// 账号本地文件
    /// </summary>
    [DataContract]
    public class AccountProfile
    {
        #region properties

        [DataMember]
        public string AccountId { get; private set; }

        [DataMember]
        public string AccountName { get; private set; }

        /// <summary>
        /// Private but still a DataMember, so the encoded value is written and read during
        /// serialization while staying hidden from callers.
        /// </summary>
        [DataMember]
        private string Password { get; set; }

        [IgnoreDataMember]
        public string AccountPassord
        {
            get => EncryptHelper.Decode(Password);
            set
            {
                var str = EncryptHelper.Encode(value);
                Password = str;
            }
        }

        [DataMember]
        public bool IsRememberPassword { get; set; }

        [DataMember]
        public bool AutoLogin { get; set; }

        [DataMember]
        public int ProcessId { get; set; }

        [DataMember]
        public DateTime LoginTime { get; set; }

        #endregion

        #region ctors

        /// <summary>
        /// The password goes through the encoding setter, and the login time is stamped as local
        /// time at construction.
        /// </summary>
        public AccountProfile(int processId, string accountId, string accountName, string password, bool isRememberPassword,
            bool autoLogin)
        {
            ProcessId = processId;
            AccountId = accountId;
            AccountName = accountName;
            AccountPassord = password;
            IsRememberPassword = isRememberPassword;
            AutoLogin = autoLogin;
            LoginTime = DateTime.Now;
        }

        #endregion
    }
}
