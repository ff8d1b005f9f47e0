/*
 * Abstract base for account records kept in the local database, holding contact and profile fields
 * and deriving one display name from them.
 */
using Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data.Attribute;
using Alsaren.vCloud.Protocol.Infrastructures;

namespace Alsaren.vCloud.Common.Client.Shared.Managers.Interfaces.Data
{
    public abstract class AccountModelBase : LocalDbModelBase
    {
        #region properties

        public byte[] SmallAvatar { get; set; }

        /// <summary>
        /// 用于记录最新的头像图片token（只用于客户端）
        /// </summary>
        public string AvatarImageToken { get; set; }

        /// <summary>
        /// 用户姓名
        /// </summary>
        public string FullName { get; set; }

        public string Phone { get; set; }

        public string Email { get; set; }

        public string NickName { get; set; }

        public GenderType GenderType { get; set; }

        public string Region { get; set; }

        public string Hospital { get; set; }

        public string Department { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Returns the first of FullName or NickName that is not null, empty or whitespace,
        /// otherwise Name as it is, even if blank or null; FullName " " with NickName "Li" gives
        /// "Li".
        /// </summary>
        [CustomIgnore]
        public virtual string DisplayName
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(FullName))
                {
                    return FullName;
                }
                else if (!string.IsNullOrWhiteSpace(NickName))
                {
                    return NickName;
                }
                return Name;
            }
        }
        #endregion
    }
}
